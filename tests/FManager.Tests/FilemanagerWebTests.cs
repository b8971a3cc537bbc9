/*
 * Drives the file-manager pages in the shared web host with the query-string commands and
 * multipart uploads its links and form send. Each test then checks the site's folders on disk.
 * IClassFixture gives every test one host and one site folder, so each test uses file and folder
 * names of its own.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Http;
using Xunit;

namespace FManager.Tests
{
    /// <summary>
    /// The file-manager web control in its host, driven by the requests its own links and upload
    /// form send.
    /// </summary>
    public class FilemanagerWebTests : IClassFixture<WebHostFixture>
    {
        /// <summary>
        /// This fixture is shared by every test in the class, so files written by one test stay in
        /// place for the others.
        /// </summary>
        private readonly WebHostFixture m_Web;

        public FilemanagerWebTests(WebHostFixture web)
        {
            m_Web = web;
        }

        /// <summary>
        /// Resolves a name under the site's UserFolder. An empty name gives the folder itself.
        /// </summary>
        private string UserPath(string name)
        {
            return Path.Combine(m_Web.Site, "UserFolder", name);
        }

        /// <summary>
        /// Builds a real 60x40 PNG so the upload counts as an image and gets a thumbnail.
        /// </summary>
        private static byte[] Png()
        {
            using (var bitmap = new Bitmap(60, 40))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        [Fact]
        public void ListingShowsFilesAndFoldersButHidesBlockedExtensions()
        {
            File.WriteAllText(UserPath("list.txt"), "x");
            File.WriteAllText(UserPath("hidden.aspx"), "x");
            Directory.CreateDirectory(UserPath("listdir"));

            string page = m_Web.Get("Default.aspx");

            // Matching the link text ">name</a>" checks for an actual entry, not just any mention
            // of the name.
            Assert.Contains(">list.txt</a>", page);
            Assert.Contains(">listdir</a>", page);
            Assert.DoesNotContain("hidden.aspx", page);
        }

        [Fact]
        public void EnteringASubFolderListsItsFiles()
        {
            Directory.CreateDirectory(UserPath("enter"));
            File.WriteAllText(Path.Combine(UserPath("enter"), "inner.txt"), "x");

            // The fdname value is relative to UserFolder and starts with "/".
            string page = m_Web.Get("Default.aspx?fdname=/enter");

            Assert.Contains(">inner.txt</a>", page);
            Assert.Contains("UserFolder/enter", page);

            // A folder name with an apostrophe is escaped in the menu scripts and the path shown.
            Directory.CreateDirectory(UserPath("Tom's"));
            File.WriteAllText(Path.Combine(UserPath("Tom's"), "f.txt"), "x");

            string quoted = m_Web.Get("Default.aspx?fdname=/Tom%27s");

            Assert.Contains("makemenu('','/Tom\\u0027s','','','1')", quoted);
            Assert.Contains("makemenua('/Tom\\u0027s/f.txt','/Tom\\u0027s','f.txt','UserFolder/Tom\\u0027s/f.txt')", quoted);
            Assert.Contains("UserFolder/Tom&#39;s", quoted);
            Assert.DoesNotContain("Tom's", quoted);
        }

        [Fact]
        public void UploadedImageIsSavedWithItsThumbnail()
        {
            m_Web.Upload("Default.aspx", "up.png", Png());

            Assert.True(File.Exists(UserPath("up.png")));
            using (Image thumb = Image.FromFile(Path.Combine(m_Web.Site, "thumbnails", "up.png")))
            {
                // Scaling 60x40 to width 100 gives a height of 40 × 100 / 60 = 66.7, which is
                // expected as 67.
                Assert.Equal(new Size(100, 67), thumb.Size);
            }
        }

        [Fact]
        public void UploadOfAnExistingNameIsSavedUnderANewName()
        {
            m_Web.Upload("Default.aspx", "dup.png", Png());
            string page = m_Web.Upload("Default.aspx", "dup.png", Png());

            Assert.DoesNotContain("上传文件错误", page);
            // The second upload is saved under another name that still ends in dup.png, so the
            // pattern finds both files.
            Assert.Equal(2, Directory.GetFiles(UserPath(""), "*dup.png").Length);
        }

        [Fact]
        public void NonImageUploadGetsNoThumbnailAndTheNextFileIsStillSaved()
        {
            // The form is built by hand so two files go in one post. The text field
            // thefile_update_ok is posted along with them.
            var form = new MultipartFormDataContent();
            form.Add(new ByteArrayContent(new byte[] { 1, 2, 3 }), "file", "notes.txt");
            form.Add(new ByteArrayContent(Png()), "file2", "after.png");
            form.Add(new StringContent("ok"), "thefile_update_ok");

            // .Result waits for the response, and EnsureSuccessStatusCode throws on a non-success
            // status.
            m_Web.Client.PostAsync("Default.aspx", form).Result.EnsureSuccessStatusCode();

            Assert.True(File.Exists(UserPath("notes.txt")));
            // notes.txt gets no thumbnail, yet after.png, posted after it, still gets one.
            Assert.False(File.Exists(Path.Combine(m_Web.Site, "thumbnails", "notes.txt")));
            Assert.True(File.Exists(Path.Combine(m_Web.Site, "thumbnails", "after.png")));
        }

        [Theory]
        [InlineData("bad.aspx")]
        [InlineData("bad.aspx.")]
        public void UploadOfBlockedExtensionIsRefused(string name)
        {
            string page = m_Web.Upload("Default.aspx", name, new byte[] { 1, 2, 3 });

            Assert.Contains("至少有一个文件被限制上传", page);
            Assert.False(File.Exists(UserPath(name)));
            Assert.False(File.Exists(UserPath("bad.aspx")));
        }

        [Fact]
        public void UploadOverTheFileCountLimitIsRefused()
        {
            // Limited.aspx saves to LimitFolder, where the expected message says the file count is
            // already at or above the limit.
            string page = m_Web.Upload("Limited.aspx", "two.txt", new byte[] { 1, 2, 3 });

            Assert.Contains("当前目录的文件总数已经达到或超过限制的数量", page);
            Assert.False(File.Exists(Path.Combine(m_Web.Site, "LimitFolder", "two.txt")));
        }

        [Fact]
        public void RenamingAFileMovesItUnlessTheNewNameIsBlocked()
        {
            File.WriteAllText(UserPath("ren.txt"), "x");
            File.WriteAllText(UserPath("keep.txt"), "x");

            // refilename is the file's path under UserFolder with a leading "/", newname is a bare
            // name, and an empty fdname means the top folder.
            m_Web.Get("Default.aspx?refilename=/ren.txt&newname=renamed.txt&fdname=");
            string refused = m_Web.Get("Default.aspx?refilename=/keep.txt&newname=keep.aspx&fdname=");
            // The trailing-dot name is refused the same way, and keep.txt remains unchanged.
            string refusedWithDot = m_Web.Get("Default.aspx?refilename=/keep.txt&newname=keep.aspx.&fdname=");

            Assert.False(File.Exists(UserPath("ren.txt")));
            Assert.True(File.Exists(UserPath("renamed.txt")));
            Assert.Contains("您更改的文件名被限制", refused);
            Assert.Contains("您更改的文件名被限制", refusedWithDot);
            Assert.False(File.Exists(UserPath("keep.aspx.")));
            Assert.True(File.Exists(UserPath("keep.txt")));
            Assert.False(File.Exists(UserPath("keep.aspx")));
        }

        [Fact]
        public void DeletingAFileRemovesIt()
        {
            File.WriteAllText(UserPath("del.txt"), "x");

            m_Web.Get("Default.aspx?delfilename=/del.txt");

            Assert.False(File.Exists(UserPath("del.txt")));
        }

        [Fact]
        public void CreatingAFolderMakesIt()
        {
            m_Web.Get("Default.aspx?mdname=made");

            Assert.True(Directory.Exists(UserPath("made")));
        }

        [Fact]
        public void RenamingAFolderMovesIt()
        {
            Directory.CreateDirectory(UserPath("rdir"));

            // ReFdName takes the folder path with a leading "/", and NewFd takes only the new
            // name.
            m_Web.Get("Default.aspx?ReFdName=/rdir&NewFd=rdir2");

            Assert.False(Directory.Exists(UserPath("rdir")));
            Assert.True(Directory.Exists(UserPath("rdir2")));
        }

        [Fact]
        public void DeletingAFolderRemovesItWithItsFiles()
        {
            Directory.CreateDirectory(UserPath("ddir"));
            File.WriteAllText(Path.Combine(UserPath("ddir"), "f.txt"), "x");

            // delfdname is given without a leading "/". The folder is removed even though it still
            // contains a file.
            m_Web.Get("Default.aspx?delfdname=ddir");

            Assert.False(Directory.Exists(UserPath("ddir")));
        }
    }
}
