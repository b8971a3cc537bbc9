/*
 * Static helpers used across the program. They cover synchronous execution on a dispatcher thread,
 * lenient string-to-number parsing, and the per-user Phoebe data folder that the log and the
 * thumbnail cache build on. They also ensure a directory path exists with a trailing backslash and
 * send files to the recycle bin.
 */
using System;
using System.IO;
using System.Windows.Threading;
using Microsoft.VisualBasic.FileIO;

namespace Com.Zenvalor.Phoebe.PhoebeGlobal
{
    /// <summary>
    /// 全局工具方法
    /// </summary>
    public static class PhoebeGlobalUtil
    {
        /// <summary>
        /// 在调度器线程上同步执行委托：已在该线程上时直接执行，否则通过Dispatcher.Invoke执行
        /// </summary>
        public static void Invoke_s(Dispatcher dispatcher, DispatcherPriority priority, Delegate method)
        {
            // On the dispatcher's own thread, the delegate runs at once through DynamicInvoke, and
            // the priority is ignored. From other threads, Invoke blocks until the dispatcher has
            // run it.
            if (dispatcher.CheckAccess())
            {
                method.DynamicInvoke();
            }
            else
            {
                dispatcher.Invoke(priority, method);
            }
        }

        /// <summary>
        /// 字符串转为long，空或非法时为0
        /// </summary>
        public static long StringToLong(string value)
        {
            long result;
            // TryParse never throws. For example, "12" gives 12, while null, "abc" or an
            // out-of-range value all give 0, so 0 cannot be told apart from a parse failure.
            return long.TryParse(value, out result) ? result : 0;
        }

        /// <summary>
        /// 字符串转为int，空或非法时为0
        /// </summary>
        public static int StringToInt(string value)
        {
            int result;
            // Same rule for int: "3000000000" overflows int and becomes 0.
            return int.TryParse(value, out result) ? result : 0;
        }

        /// <summary>
        /// 用户本地程序数据目录（不存在时创建）
        /// </summary>
        public static string GetAppDataPath()
        {
            // Built from the local application data folder plus "\\Phoebe" and created on first
            // use, so every caller can write into it directly.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Phoebe";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        /// <summary>
        /// 以“\\”结尾的目录路径（不存在时创建）
        /// </summary>
        public static string GetExtractDirPath(string dirPath)
        {
            if (!dirPath.EndsWith("\\"))
            {
                // For example, "C:\\pics" becomes "C:\\pics\\", while a path already ending in a
                // backslash is left as is.
                dirPath += "\\";
            }
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            return dirPath;
        }

        /// <summary>
        /// 将文件删除到回收站
        /// </summary>
        public static void SendToRecycleBin(string filePath)
        {
            // OnlyErrorDialogs shows no confirmation, only dialogs for errors. The file goes to
            // the recycle bin instead of being permanently deleted.
            FileSystem.DeleteFile(filePath, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
        }
    }
}
