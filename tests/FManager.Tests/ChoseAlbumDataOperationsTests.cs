/*
 * xUnit tests that run ChoseAlbumDataOperations against real XML in a fresh temporary directory.
 * The constructor points the static XML paths there and replaces every FManagerDatas store. It
 * then adds chose album g1 with album ID 7 and g2 with album ID 0, together with matching list
 * rows. Each test adds file nodes, may write a NetAlbum.xml through UseNetAlbum, calls one
 * operation, and checks XML attributes and bound rows. Because these stores are static fields,
 * each test relies on the constructor rebuilding all of them before it runs.
 */
using System.Collections;
using System.Drawing;
using System.IO;
using System.Xml;
using Com.Zenvalor.Phoebe.FManager;
using Com.Zenvalor.Phoebe.PhoebeGlobal;
using Xunit;
using static FManager.Tests.ChoseAlbumXml;

namespace FManager.Tests
{
    public class ChoseAlbumDataOperationsTests
    {
        /// <summary>
        /// Expected SynState attribute texts, one per state, computed once so assertions compare
        /// strings as they are stored in XML.
        /// </summary>
        private static readonly string NotSyn = Syn(SyncStatesEnum.NotSyn), CompletedSyn = Syn(SyncStatesEnum.CompletedSyn),
            NetUnknown = Syn(SyncStatesEnum.NetUnknown), FinSynToNet = Syn(SyncStatesEnum.FinSynToNet);
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own directory.
        /// </summary>
        private readonly string m_Dir = TestPaths.NewTempDir();
        private readonly XmlNode m_Album, m_Unlinked;
        private readonly ChoseAlbumDataInfo m_Info, m_UnlinkedInfo;

        public ChoseAlbumDataOperationsTests()
        {
            // The paths are redirected before the stores are replaced, and every store is rebuilt,
            // so no state from an earlier test carries over.
            XmlFilePathes.s_ChoseAlbumXmlPath = Path.Combine(m_Dir, XmlFileNames.m_sChoseAlbumFileName);
            XmlFilePathes.s_NetAlbumXmlPath = Path.Combine(m_Dir, XmlFileNames.m_sNetAlbumFileName);
            FManagerDatas.m_ChoseAlbumXMLManage = new ChoseAlbumXMLManage();
            FManagerDatas.m_NetAlbumXMLManage = new NetAlbumXMLManage();
            FManagerDatas.s_ChoseAlbumDataSource = new ChoseAlbumDataCollection();
            FManagerDatas.s_NetAlbumDataSource = new NetAlbumDataCollection();
            FManagerDatas.s_lstPhotosShow = new PhotosShowList();

            // g1 starts CompletedSyn with album ID 7; g2 starts NetUnknown with album ID 0.
            m_Album = AddAlbum(FManagerDatas.m_ChoseAlbumXMLManage.RootNode, "g1", "A", "7", CompletedSyn);
            m_Unlinked = AddAlbum(FManagerDatas.m_ChoseAlbumXMLManage.RootNode, "g2", "B", "0", NetUnknown);
            m_Info = new ChoseAlbumDataInfo("A", 0, "g1", 1);
            m_UnlinkedInfo = new ChoseAlbumDataInfo("B", 0, "g2", 3);
            FManagerDatas.s_ChoseAlbumDataSource.Add(m_Info);
            FManagerDatas.s_ChoseAlbumDataSource.Add(m_UnlinkedInfo);
        }

        /// <summary>
        /// Writes NetAlbum.xml with album 7 (linked to g1 when linked) holding the given photo ids,
        /// and loads it as the net-album store.
        /// </summary>
        private XmlNode UseNetAlbum(bool linked, params string[] photoIDs)
        {
            XmlDocument doc = XmlHelper.CreateXmlDocument("NetAlbums");
            XmlNode album = XmlHelper.AddNode(doc.DocumentElement, XmlConstStringDefine.sNet_AlbumElement);
            XmlHelper.SetAttributeValue(album, XmlConstStringDefine.sNet_AlbumElement_AlbumIDAttribute, "7");
            // An empty SynChoseGuid leaves the net album unlinked.
            XmlHelper.SetAttributeValue(album, XmlConstStringDefine.sNet_AlbumElement_SynChoseGuidAttribute, linked ? "g1" : "");
            foreach (string id in photoIDs)
            {
                XmlHelper.SetAttributeValue(XmlHelper.AddNode(album, XmlConstStringDefine.sNet_PhotoElement), XmlConstStringDefine.sNet_PhotoElement_PhotoIDAttribute, id);
            }
            doc.Save(XmlFilePathes.s_NetAlbumXmlPath);
            // Recreated after the save; the node returned below comes from this new store rather
            // than from doc, so edits to it are seen by the operations.
            FManagerDatas.m_NetAlbumXMLManage = new NetAlbumXMLManage();
            return FManagerDatas.m_NetAlbumXMLManage.GetNetAlbumNodeByAlbumID("7");
        }

        private string Picture(string name)
        {
            // Every picture is requested at 40 by 30, and the showing test checks the width of 40.
            return TestPaths.Picture(m_Dir, name, 40, 30);
        }

        private static string FileState(XmlNode file)
        {
            return Attr(file, XmlConstStringDefine.sChose_FileElement_SynStateAttribute);
        }

        [Fact]
        public void RenamingChangesXmlAndListButNotToANameInUse()
        {
            // Renaming g1 returns 1; renaming it to B, the name g2 holds, returns 0 and the name
            // stays Spring.
            Assert.Equal(1, ChoseAlbumDataOperations.ModifyChoseAlbumName("g1", "Spring"));
            Assert.Equal(0, ChoseAlbumDataOperations.ModifyChoseAlbumName("g1", "B"));

            Assert.Equal("Spring", Attr(m_Album, XmlConstStringDefine.sChose_AlbumElement_NameAttribute));
            Assert.Equal("Spring", m_Info.ChoseAlbumNameProperty);
        }

        [Fact]
        public void DeletingAnAlbumUnlinksItsNetAlbumAndEmptiesTheRightList()
        {
            // Net album 7 is linked to g1 and has a row, and g1 is on the right list, so the
            // deletion has three links to undo.
            XmlNode netAlbum = UseNetAlbum(true, "11");
            var netInfo = new NetAlbumDataInfo(7, 1);
            FManagerDatas.s_NetAlbumDataSource.Add(netInfo);
            ShowInRightList("g1");

            Assert.Equal(1, ChoseAlbumDataOperations.DelChoseAlbum("g1"));
            // An unknown guid deletes nothing and returns 0.
            Assert.Equal(0, ChoseAlbumDataOperations.DelChoseAlbum("nope"));

            // The net album falls back to NetUnknown with an empty link, both in XML and in its
            // row, and the right list is emptied with its ID and type reset.
            Assert.Equal(NetUnknown, Attr(netAlbum, XmlConstStringDefine.sNet_AlbumElement_SynStateAttribute));
            Assert.Equal("", Attr(netAlbum, XmlConstStringDefine.sNet_AlbumElement_SynChoseGuidAttribute));
            Assert.Equal((int)SyncStatesEnum.NetUnknown, netInfo.SynStateProperty);
            Assert.Null(FManagerDatas.m_ChoseAlbumXMLManage.GetChoseAlbumNodeByGuid("g1"));
            Assert.DoesNotContain(m_Info, FManagerDatas.s_ChoseAlbumDataSource);
            Assert.Empty(FManagerDatas.s_lstPhotosShow.DataSource);
            Assert.Equal("", FManagerDatas.s_lstPhotosShow.ID);
            Assert.Equal(AlbumType.Invalid, FManagerDatas.s_lstPhotosShow.AlbumType);
        }

        private void ShowInRightList(string guid)
        {
            FManagerDatas.s_lstPhotosShow.ID = guid;
            FManagerDatas.s_lstPhotosShow.AlbumType = AlbumType.Chosee;
            FManagerDatas.s_lstPhotosShow.AddPhoto(new RightShowPhoto(Picture("shown.png"), 0, AlbumType.Chosee));
        }

        [Fact]
        public void ShowingAnAlbumListsEachFileWithAThumbnail()
        {
            // A leftover Local row must not stay in front of the album's files after showing.
            FManagerDatas.s_lstPhotosShow.AddPhoto(new RightShowPhoto(Picture("old.png"), 0, AlbumType.Local));
            AddFile(m_Album, Picture("a.png"), "11", CompletedSyn, "s");
            AddFile(m_Album, Picture("b.png"), "12", NotSyn, "s");

            ChoseAlbumDataOperations.ShowChoseAlbum("g1");

            Assert.Equal(new[] { "a.png", "b.png" }, new[]
            {
                Path.GetFileName(FManagerDatas.s_lstPhotosShow.DataSource[0].PhotoProperty.FilePath),
                Path.GetFileName(FManagerDatas.s_lstPhotosShow.DataSource[1].PhotoProperty.FilePath),
            });
            foreach (RightShowPhoto photo in FManagerDatas.s_lstPhotosShow.DataSource)
            {
                Assert.Equal(AlbumType.Chosee, photo.PhotoProperty.AlbumTypeProperty);
                // Reading the bytes first means Bitmap does not keep the thumbnail file open.
                using (var thumb = new Bitmap(new MemoryStream(File.ReadAllBytes(photo.PhotoProperty.ThumbnailDataFileProperty))))
                {
                    // Thumbnails take the decoder height whatever the source height, which is 30
                    // here.
                    Assert.Equal(FileManager.s_DecoderHeight, thumb.Height);
                }
            }
            // The original width of 40 passed to Picture is recorded on the photo.
            Assert.Equal(40, FManagerDatas.s_lstPhotosShow.DataSource[0].PhotoProperty.m_iOriWidth);
        }

        [Fact]
        public void EditingAndLockingToggleEditable()
        {
            // Only the edited album becomes editable, and locking clears it again.
            ChoseAlbumDataOperations.EditChoseAlbum("g1");
            Assert.True(m_Info.Editable);
            Assert.False(m_UnlinkedInfo.Editable);

            ChoseAlbumDataOperations.LockChoseAlbum("g1");
            Assert.False(m_Info.Editable);
        }

        [Fact]
        public void FilesToUploadAreThoseInNetUnknownState()
        {
            // A NetUnknown file and a file with an empty state are listed for upload, and the
            // empty state is written back as NetUnknown; the CompletedSyn file with ID 11 is not
            // listed.
            AddFile(m_Album, "/p/new.jpg", "0", NetUnknown, "s");
            XmlNode noState = AddFile(m_Album, "/p/nostate.jpg", "0", "", "s");
            AddFile(m_Album, "/p/done.jpg", "11", CompletedSyn, "s");

            ArrayList toAdd = ChoseAlbumDataOperations.GetAddFileListChoseSynToNet("g1");

            Assert.Equal(new[] { "/p/new.jpg", "/p/nostate.jpg" }, toAdd.ToArray());
            Assert.Equal(NetUnknown, FileState(noState));
        }

        [Fact]
        public void NetPhotosToDeleteAndLocalFilesToDelete()
        {
            AddFile(m_Album, "/p/a.jpg", "11", CompletedSyn, "s");
            AddFile(m_Album, "/p/gone.jpg", "99", CompletedSyn, "s");
            AddFile(m_Album, "/p/new.jpg", "", NetUnknown, "s");
            // With no NetAlbum.xml written yet, the net delete list is null rather than empty.
            Assert.Null(ChoseAlbumDataOperations.GetDelFileListChoseSynToNet("g1", 7));

            UseNetAlbum(true, "11", "13");

            // Net album 7 holds 11 and 13; 13 has no local file, so it is the one net photo to
            // delete, returned as a long.
            Assert.Equal(new object[] { 13L }, ChoseAlbumDataOperations.GetDelFileListChoseSynToNet("g1", 7).ToArray());
            // Locally, gone.jpg carries ID 99, which is absent from the net album, and new.jpg has
            // no ID, so both are listed; a.jpg with ID 11 stays.
            Assert.Equal(new[] { "/p/gone.jpg", "/p/new.jpg" }, ChoseAlbumDataOperations.GetDeleteChoseFileList("g1", 7));
        }

        [Fact]
        public void AlbumsWithoutALiveLinkBecomeNetUnknown()
        {
            XmlNode file = AddFile(m_Unlinked, "/p/u.jpg", "5", CompletedSyn, "s");
            UseNetAlbum(true);
            // Changing the loaded net album's ID to 8 leaves no album 7, so g1's link finds
            // nothing.
            XmlHelper.SetAttributeValue(FManagerDatas.m_NetAlbumXMLManage.GetNetAlbumNodeByAlbumID("7"), XmlConstStringDefine.sNet_AlbumElement_AlbumIDAttribute, "8");

            // g2 with album ID 0 and g1 with a dead link both end NetUnknown; g2's file loses its
            // photo ID and g1 loses its album ID.
            ChoseAlbumDataOperations.MaintainChoseAlbumSynState("g2");
            ChoseAlbumDataOperations.MaintainChoseAlbumSynState("g1");

            Assert.Equal(NetUnknown, Attr(m_Unlinked, XmlConstStringDefine.sChose_AlbumElement_SynStateAttribute));
            Assert.Equal(NetUnknown, FileState(file));
            Assert.Equal("0", Attr(file, XmlConstStringDefine.sChose_FileElement_PhotoIDAttribute));
            Assert.Equal((int)SyncStatesEnum.NetUnknown, m_UnlinkedInfo.SyncStateProperty);
            Assert.Equal(NetUnknown, Attr(m_Album, XmlConstStringDefine.sChose_AlbumElement_SynStateAttribute));
            Assert.Equal("0", Attr(m_Album, XmlConstStringDefine.sChose_AlbumElement_AlbumIDAttribute));
        }

        [Fact]
        public void ModifiedFileMakesTheAlbumNotSynced()
        {
            string a = Picture("a.png"), b = Picture("b.png");
            // The stored checksums match the current contents and both IDs are in the net album,
            // so the first pass yields CompletedSyn.
            XmlNode fileA = AddFile(m_Album, a, "11", CompletedSyn, SynCommonUtil.GetChecksumOfFile(a));
            XmlNode fileB = AddFile(m_Album, b, "12", CompletedSyn, SynCommonUtil.GetChecksumOfFile(b));
            UseNetAlbum(true, "11", "12");

            ChoseAlbumDataOperations.MaintainChoseAlbumSynState("g1");
            Assert.Equal(CompletedSyn, Attr(m_Album, XmlConstStringDefine.sChose_AlbumElement_SynStateAttribute));
            Assert.Equal((int)SyncStatesEnum.CompletedSyn, m_Info.SyncStateProperty);

            // Appending text changes b's MD5, so only b becomes FinSynToNet and the album drops to
            // NotSyn.
            File.AppendAllText(b, "changed");
            ChoseAlbumDataOperations.MaintainChoseAlbumSynState("g1");

            Assert.Equal(CompletedSyn, FileState(fileA));
            Assert.Equal(FinSynToNet, FileState(fileB));
            Assert.Equal(NotSyn, Attr(m_Album, XmlConstStringDefine.sChose_AlbumElement_SynStateAttribute));
            Assert.Equal((int)SyncStatesEnum.NotSyn, m_Info.SyncStateProperty);
        }

        [Fact]
        public void WithoutNetAlbumFileTheChecksumsDecide()
        {
            string a = Picture("a.png");
            // No NetAlbum.xml is written: a's stale checksum makes it FinSynToNet, and ID 0 makes
            // the other file NetUnknown.
            XmlNode fileA = AddFile(m_Album, a, "11", CompletedSyn, "stale");
            XmlNode fileB = AddFile(m_Album, "/p/new.jpg", "0", CompletedSyn, "s");

            ChoseAlbumDataOperations.MaintainChoseAlbumSynState("g1");

            Assert.Equal(FinSynToNet, FileState(fileA));
            Assert.Equal(NetUnknown, FileState(fileB));
            Assert.Equal(NotSyn, Attr(m_Album, XmlConstStringDefine.sChose_AlbumElement_SynStateAttribute));
        }

        [Fact]
        public void NetPhotoMissingFromTheNetAlbumMakesTheFileNetUnknown()
        {
            string a = Picture("a.png");
            XmlNode fileA = AddFile(m_Album, a, "11", CompletedSyn, SynCommonUtil.GetChecksumOfFile(a));
            // The net album holds only 12, so ID 11 is missing and the file becomes NetUnknown
            // even though its checksum matches.
            UseNetAlbum(true, "12");

            ChoseAlbumDataOperations.MaintainChoseAlbumSynState("g1");

            Assert.Equal(NetUnknown, FileState(fileA));
            Assert.Equal(NotSyn, Attr(m_Album, XmlConstStringDefine.sChose_AlbumElement_SynStateAttribute));
        }

        [Fact]
        public void SyncStateByPathWritesTheChecksum()
        {
            string a = Picture("a.png");
            // The file starts FinSynToNet with a stored checksum of "0"; passing true writes the
            // current checksum along with the new state.
            XmlNode fileA = AddFile(m_Album, a, "11", FinSynToNet, "0");

            ChoseAlbumDataOperations.ModifyChoseFileSynByFilePath(a, (int)SyncStatesEnum.CompletedSyn, true);

            Assert.Equal(CompletedSyn, FileState(fileA));
            Assert.Equal(SynCommonUtil.GetChecksumOfFile(a), Attr(fileA, XmlConstStringDefine.sChose_FileElement_SynChecksumAttribute));
            // Checks that the checksum is not empty, so the equality above cannot be met trivially
            // by a missing file.
            Assert.NotEqual("", SynCommonUtil.GetChecksumOfFile(a));
        }
    }
}
