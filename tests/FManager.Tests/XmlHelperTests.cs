/*
 * Checks XmlHelper's node operations on small in-memory documents, along with saving a document to
 * disk. The tests cover duplicate detection when adding a keyed node, and deleting or finding a
 * node only under the parent passed in when two albums hold the same file path. They also check
 * that a save replaces an existing file and that saving into a folder that does not exist throws
 * an IOException. AddAlbum and AddFile come from ChoseAlbumXml through the static using.
 */
using System.IO;
using System.Xml;
using Com.Zenvalor.Phoebe.FManager;
using Xunit;
using static FManager.Tests.ChoseAlbumXml;

namespace FManager.Tests
{
    public class XmlHelperTests
    {
        /// <summary>
        /// Runs once with a plain key and once with a key that contains an apostrophe.
        /// </summary>
        [Theory]
        [InlineData("a")]
        [InlineData("/p/Tom's.jpg")]
        public void AddNodeReportsADuplicate(string key)
        {
            XmlNode root = XmlHelper.CreateXmlDocument("Root").DocumentElement;
            XmlNode first, second;

            Assert.Equal(XmlOperationResults.s_Success, XmlHelper.AddNode(root, "Item", "Key", key, out first));
            // The key attribute is set by the test after the first add, and the second add finds
            // the node by it.
            XmlHelper.SetAttributeValue(first, "Key", key);

            // A duplicate reports Repeat, hands back the node that already exists and adds
            // nothing, so the root keeps one child.
            Assert.Equal(XmlOperationResults.s_Repeat, XmlHelper.AddNode(root, "Item", "Key", key, out second));
            Assert.Same(first, second);
            Assert.Equal(1, root.ChildNodes.Count);
        }

        [Fact]
        public void DeleteNodeRemovesTheMatchingChildOfThatParent()
        {
            XmlNode root = XmlHelper.CreateXmlDocument("Root").DocumentElement;
            XmlNode album1 = AddAlbum(root, "g1", "one", "0", "0");
            XmlNode album2 = AddAlbum(root, "g2", "two", "0", "0");
            AddFile(album1, "/p/a.jpg", "1", "0", "s");
            AddFile(album2, "/p/a.jpg", "2", "0", "s");

            // Both albums hold a file with the same path; only the child of the parent passed in
            // is removed.
            Assert.True(XmlHelper.DeleteNode(album2, XmlConstStringDefine.sChose_FileElement, XmlConstStringDefine.sChose_FileElement_FullPathAttribute, "/p/a.jpg"));

            Assert.Equal(1, album1.ChildNodes.Count);
            Assert.Equal(0, album2.ChildNodes.Count);
        }

        [Fact]
        public void ParentScopedGetNodeFindsTheFileOfThatAlbum()
        {
            XmlNode root = XmlHelper.CreateXmlDocument("Root").DocumentElement;
            XmlNode album1 = AddAlbum(root, "g1", "one", "0", "0");
            XmlNode album2 = AddAlbum(root, "g2", "two", "0", "0");
            AddFile(album1, "/p/a.jpg", "1", "0", "s");
            XmlNode inAlbum2 = AddFile(album2, "/p/a.jpg", "2", "0", "s");

            // Search starts at album2, so album1's node with the same path is not returned.
            XmlNode found = XmlHelper.GetNode(album2, XmlConstStringDefine.sChose_AlbumElement_GuidAttribute,
                XmlConstStringDefine.sChose_FileElement, XmlConstStringDefine.sChose_FileElement_FullPathAttribute, "/p/a.jpg");

            Assert.Same(inAlbum2, found);
        }

        [Fact]
        public void SaveXmlDocumentReplacesTheTarget()
        {
            string target = Path.Combine(TestPaths.NewTempDir(), "doc.xml");
            // Non-XML content that the save must fully replace, or the load below would fail.
            File.WriteAllText(target, "old content");

            XmlHelper.SaveXmlDocument(XmlHelper.CreateXmlDocument("NewRoot"), target);

            var doc = new XmlDocument();
            doc.Load(target);
            Assert.Equal("NewRoot", doc.DocumentElement.Name);
        }

        [Fact]
        public void SaveXmlDocumentReportsAFailedSave()
        {
            // The folder "missing" is never created; ThrowsAny also accepts subclasses of
            // IOException such as DirectoryNotFoundException.
            string target = Path.Combine(TestPaths.NewTempDir(), "missing", "doc.xml");

            Assert.ThrowsAny<IOException>(() => XmlHelper.SaveXmlDocument(XmlHelper.CreateXmlDocument("NewRoot"), target));
        }
    }
}
