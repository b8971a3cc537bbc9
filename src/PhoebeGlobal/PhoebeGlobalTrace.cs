/*
 * Appends log lines to Phoebe.log in the app data directory, optionally prefixed with a
 * millisecond timestamp. A static lock serializes the appends within this process.
 */
using System;
using System.IO;

namespace Com.Zenvalor.Phoebe.PhoebeGlobal
{
    /// <summary>
    /// 日志：写入程序数据目录下的Phoebe.log
    /// </summary>
    public static class PhoebeGlobalTrace
    {
        private static readonly object s_lockLog = new object();

        /// <summary>
        /// 追加一行日志，withTime为true时行首加时间
        /// </summary>
        public static void WriteMsgLog(string message, bool withTime)
        {
            // Uses local time, for example "2000-01-31 13:05:09.123 " followed by the message.
            string line = withTime ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + message : message;
            // Each append opens and closes the file, and the lock keeps lines from concurrent
            // threads from interleaving.
            lock (s_lockLog)
            {
                File.AppendAllText(PhoebeGlobalUtil.GetAppDataPath() + "\\Phoebe.log", line + Environment.NewLine);
            }
        }
    }
}
