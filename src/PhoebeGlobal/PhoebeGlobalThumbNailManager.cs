/*
 * Caches JPEG thumbnails in a ThumbnailCache folder under the app data directory. Each source path
 * maps to a file named by the MD5 hash of the path text. GetThumbnailCachePath only reports an
 * existing cache file, SaveThumbnailData creates or reuses one, and RemoveThumbnailCacheFile
 * deletes one. All three go through CachePathOf, so they agree on the file name for a given path.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Com.Zenvalor.Phoebe.PhoebeGlobal
{
    /// <summary>
    /// 缩略图缓存：程序数据目录下ThumbnailCache中，每张照片一个JPEG文件
    /// </summary>
    public static class PhoebeGlobalThumbNailManager
    {
        /// <summary>
        /// 照片的缓存缩略图路径，没有缓存时为空
        /// </summary>
        public static string GetThumbnailCachePath(string filePath)
        {
            // Returns an empty string rather than a path when nothing is cached, so callers check
            // for empty instead of null.
            string cachePath = CachePathOf(filePath);
            return File.Exists(cachePath) ? cachePath : string.Empty;
        }

        /// <summary>
        /// 生成指定高度的缩略图写入缓存，返回其路径
        /// </summary>
        /// <param name="isKeepRatio">保持宽高比，否则为正方形</param>
        /// <param name="isOverwrite">覆盖已有的缓存，否则直接返回已有的缓存</param>
        /// <param name="isHighQuality">高质量缩放</param>
        public static string SaveThumbnailData(string filePath, int height, bool isKeepRatio, bool isOverwrite, bool isHighQuality)
        {
            string cachePath = CachePathOf(filePath);
            // Unless overwriting, an existing cache file is returned without opening the source
            // image.
            if (!isOverwrite && File.Exists(cachePath))
            {
                return cachePath;
            }
            // CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(CacheDir());
            using (FileStream stream = File.OpenRead(filePath))
            using (Image image = Image.FromStream(stream))
            {
                // Width is scaled from the target height. A 3000 x 2000 image at height 200 gives
                // 3000 × 200 / 2000 = 300. A very tall 10 x 5000 image gives 0, which Math.Max
                // raises to 1; without keeping the ratio the thumbnail is height x height.
                int width = isKeepRatio ? Math.Max(1, image.Width * height / image.Height) : height;
                using (Bitmap thumb = new Bitmap(width, height))
                {
                    using (Graphics graphics = Graphics.FromImage(thumb))
                    {
                        if (isHighQuality)
                        {
                            // Without this flag, the Graphics default interpolation is used.
                            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        }
                        graphics.DrawImage(image, 0, 0, width, height);
                    }
                    // File.Create truncates any existing cache file, which is how an overwrite
                    // replaces the old thumbnail.
                    using (FileStream output = File.Create(cachePath))
                    {
                        thumb.Save(output, ImageFormat.Jpeg);
                    }
                }
            }
            return cachePath;
        }

        /// <summary>
        /// 删除照片的缓存缩略图
        /// </summary>
        public static void RemoveThumbnailCacheFile(string filePath)
        {
            string cachePath = CachePathOf(filePath);
            if (File.Exists(cachePath))
            {
                File.Delete(cachePath);
            }
        }

        private static string CacheDir()
        {
            return PhoebeGlobalUtil.GetAppDataPath() + "\\ThumbnailCache";
        }

        private static string CachePathOf(string filePath)
        {
            // The hash is computed over the path's UTF-8 bytes exactly as given. Two spellings of
            // the same file, such as different letter case, therefore get different cache files.
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(filePath));
                // BitConverter gives dash-separated hex pairs; removing the dashes leaves 32 hex
                // characters plus ".jpg".
                return CacheDir() + "\\" + BitConverter.ToString(hash).Replace("-", "") + ".jpg";
            }
        }
    }
}
