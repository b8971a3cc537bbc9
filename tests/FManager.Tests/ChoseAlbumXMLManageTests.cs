/*
 * Tests for the chosen-album XML store. Each test gets a new store in its own temp directory,
 * seeded with album "g1" (album ID 7) holding files a, b and c with photo IDs 11, 12 and 13, all
 * CompletedSyn. The tests call the store's sync, listing and delete methods, then read attributes
 * straight off the same in-memory nodes the store changed. The store's path is a static field, so
 * it must be assigned before the store is constructed.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Com.Zenvalor.Phoebe.FManager;
using Xunit;
using static FManager.Tests.ChoseAlbumXml;

namespace FManager.Tests
{
    public class ChoseAlbumXMLManageTests
    {
        /// <summary>
        /// Sync states are compared as the integer text that Syn produces, which is the form the
        /// attributes hold.
        /// </summary>
        private static readonly string FinSynToNet = Syn(SyncStatesEnum.FinSynToNet), CompletedSyn = Syn(SyncStatesEnum.CompletedSyn), NeverSyn = Syn(SyncStatesEnum.NeverSyn);
        /// <summary>
        /// xUnit constructs this class again for every test, so each test gets a fresh directory
        /// and its own XML file.
        /// </summary>
        private readonly string m_Dir = TestPaths.NewTempDir();
        private readonly ChoseAlbumXMLManage m_Store;
        private readonly XmlNode m_Album;

        public ChoseAlbumXMLManageTests()
        {
            // This must come before the constructor below: the first test expects the file to
            // exist at this path right after construction, without a save.
            XmlFilePathes.s_ChoseAlbumXmlPath = Path.Combine(m_Dir, XmlFileNames.m_sChoseAlbumFileName);
            m_Store = new ChoseAlbumXMLManage();
            // The seed nodes go onto the live RootNode, so they exist only in memory until
            // SaveChoseAlbumXML writes them.
            m_Album = AddAlbum(m_Store.RootNode, "g1", "album", "7", CompletedSyn);
            AddFile(m_Album, "/p/a.jpg", "11", CompletedSyn, "sum-a");
            AddFile(m_Album, "/p/b.jpg", "12", CompletedSyn, "sum-b");
            AddFile(m_Album, "/p/c.jpg", "13", CompletedSyn, "sum-c");
        }

        /// <summary>
        /// Looks the node up by album guid "g1" and full path. The delete test expects null once a
        /// node has been removed.
        /// </summary>
        private XmlNode FileNode(string path)
        {
            return m_Store.GetFileNodeByGuidAndFileFullPath("g1", path);
        }

        [Fact]
        public void StoreIsCreatedWithVersionOneThenSavedAndReloaded()
        {
            Assert.True(File.Exists(XmlFilePathes.s_ChoseAlbumXmlPath));
            Assert.Equal(XmlConstStringDefine.sChose_RootElement, m_Store.RootNode.Name);
            Assert.Equal("1", m_Store.GetXmlVersion());

            m_Store.SaveChoseAlbumXML();
            // A second instance reads the saved file from the same static path, which shows that
            // the seeded album and files were written.
            var reloaded = new ChoseAlbumXMLManage();

            Assert.Equal("album", reloaded.GetChoseAlbumNodeAttribute("g1", XmlConstStringDefine.sChose_AlbumElement_NameAttribute));
            Assert.Equal("12", reloaded.GetChoseFileNodeAttribute("/p/b.jpg", XmlConstStringDefine.sChose_FileElement_PhotoIDAttribute));
            Assert.Equal("1", reloaded.GetXmlVersion());
        }

        [Fact]
        public void NeverSynForcesTheAlbumIdToZero()
        {
            // The album ID passed is 99, but NeverSyn makes the stored ID "0". The call returns
            // true because "g1" exists, and the unknown guid "nope" gives false.
            Assert.True(m_Store.ModifyChoseAlbumNodeSyn("g1", 99, SyncStatesEnum.NeverSyn, true));

            Assert.Equal("0", Attr(m_Album, XmlConstStringDefine.sChose_AlbumElement_AlbumIDAttribute));
            Assert.Equal(NeverSyn, Attr(m_Album, XmlConstStringDefine.sChose_AlbumElement_SynStateAttribute));
            Assert.False(m_Store.ModifyChoseAlbumNodeSyn("nope", 1, SyncStatesEnum.NotSyn, true));
        }

        [Fact]
        public void ListFormByPhotoIdsResetsTheChecksumOfFilesSyncedThenModified()
        {
            // The photo ID list "11;13;" is semicolon-terminated and selects a and c. Both become
            // FinSynToNet, and a's checksum is set to "0". File b is not listed and keeps "sum-b".
            // The album takes ID 8.
            m_Store.ModifyChoseAlbumNodeSyn("g1", 8, "11;13;", "", SyncStatesEnum.FinSynToNet, true);

            Assert.Equal(FinSynToNet, Attr(FileNode("/p/a.jpg"), XmlConstStringDefine.sChose_FileElement_SynStateAttribute));
            Assert.Equal("0", Attr(FileNode("/p/a.jpg"), XmlConstStringDefine.sChose_FileElement_SynChecksumAttribute));
            Assert.Equal(FinSynToNet, Attr(FileNode("/p/c.jpg"), XmlConstStringDefine.sChose_FileElement_SynStateAttribute));
            Assert.Equal("sum-b", Attr(FileNode("/p/b.jpg"), XmlConstStringDefine.sChose_FileElement_SynChecksumAttribute));
            Assert.Equal("8", Attr(m_Album, XmlConstStringDefine.sChose_AlbumElement_AlbumIDAttribute));
            Assert.Equal(FinSynToNet, Attr(m_Album, XmlConstStringDefine.sChose_AlbumElement_SynStateAttribute));
        }

        [Fact]
        public void ListFormByPathsWithNeverSynResetsThePhotoId()
        {
            // The photo ID list is empty and the path list names only b. With NeverSyn, b's photo
            // ID drops to "0", while a, which is not listed, keeps "11".
            m_Store.ModifyChoseAlbumNodeSyn("g1", 0, "", "/p/b.jpg", SyncStatesEnum.NeverSyn, false);

            Assert.Equal("0", Attr(FileNode("/p/b.jpg"), XmlConstStringDefine.sChose_FileElement_PhotoIDAttribute));
            Assert.Equal(NeverSyn, Attr(FileNode("/p/b.jpg"), XmlConstStringDefine.sChose_FileElement_SynStateAttribute));
            Assert.Equal("11", Attr(FileNode("/p/a.jpg"), XmlConstStringDefine.sChose_FileElement_PhotoIDAttribute));
        }

        [Fact]
        public void ModifyChoseAndAllFileSynSetsEveryFile()
        {
            // With true and NeverSyn, the album ID and every child file's photo ID become "0".
            m_Store.ModifyChoseAndAllFileSyn("g1", true, SyncStatesEnum.NeverSyn);

            Assert.Equal("0", Attr(m_Album, XmlConstStringDefine.sChose_AlbumElement_AlbumIDAttribute));
            foreach (XmlNode file in m_Album.ChildNodes)
            {
                Assert.Equal(NeverSyn, Attr(file, XmlConstStringDefine.sChose_FileElement_SynStateAttribute));
                Assert.Equal("0", Attr(file, XmlConstStringDefine.sChose_FileElement_PhotoIDAttribute));
            }
        }

        [Fact]
        public void DeleteChoseFilesByPhotoIdsRemovesNodesAndFilesOnDisk()
        {
            string onDisk = Path.Combine(m_Dir, "d.jpg");
            File.WriteAllText(onDisk, "x");
            // This file node points at a real file, so the delete below can be seen on disk as
            // well as in the XML.
            AddFile(m_Album, onDisk, "14", CompletedSyn, "sum-d");

            // The IDs 11 and 14 select a and the on-disk file. The true flag also deletes the file
            // itself. Only b and c remain, so the album has 2 children.
            m_Store.DeleteChoseFilesByPhotoIDs("11;14;", "g1", true);

            Assert.Null(FileNode("/p/a.jpg"));
            Assert.Null(FileNode(onDisk));
            Assert.False(File.Exists(onDisk));
            Assert.Equal(2, m_Album.ChildNodes.Count);
        }

        [Fact]
        public void PathsWithQuotesAreFound()
        {
            // The names contain an apostrophe and a double quote, and lookup by full path must
            // still match them exactly.
            AddFile(m_Album, "/p/O'Neil.jpg", "21", CompletedSyn, "s");
            AddFile(m_Album, "/p/a'b\"c.jpg", "22", CompletedSyn, "s");

            Assert.Equal("21", Attr(m_Store.GetFileNodeByFileFullPath("/p/O'Neil.jpg"), XmlConstStringDefine.sChose_FileElement_PhotoIDAttribute));
            Assert.Equal("22", Attr(m_Store.GetFileNodeByFileFullPath("/p/a'b\"c.jpg"), XmlConstStringDefine.sChose_FileElement_PhotoIDAttribute));
        }

        [Fact]
        public void ModifiedFileListHoldsFilesSyncedThenModified()
        {
            // Only b is marked FinSynToNet. a and c stay CompletedSyn, so the list holds b alone,
            // with photo ID 12.
            XmlHelper.SetAttributeValue(FileNode("/p/b.jpg"), XmlConstStringDefine.sChose_FileElement_SynStateAttribute, FinSynToNet);

            List<long> photoIDs;
            List<string> paths = m_Store.GetModifyFileListChoseSynToNet("g1", out photoIDs);

            Assert.Equal(new[] { "/p/b.jpg" }, paths);
            Assert.Equal(new long[] { 12 }, photoIDs);
            // An unknown guid gives null, not an empty list.
            Assert.Null(m_Store.GetModifyFileListChoseSynToNet("nope", out photoIDs));
        }
    }
}
