using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace FManager.Tests
{
    /// <summary>
    /// The repository root and fresh temporary folders for the tests.
    /// </summary>
    public static class TestPaths
    {
        public static string RepoRoot
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "FManager.sln")))
                {
                    dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
                }
                return dir;
            }
        }

        public static string NewTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "fmtest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Writes a blank PNG of the given size and returns its path.
        /// </summary>
        public static string Picture(string dir, string name, int width, int height)
        {
            string path = Path.Combine(dir, name);
            using (var bitmap = new Bitmap(width, height))
            {
                bitmap.Save(path, ImageFormat.Png);
            }
            return path;
        }
    }
}
