/*
 * Checks how ShareUserXMLManage loads, rebuilds and saves its share-user XML inside a temp folder.
 * Loading creates a missing file with a friend class node and version "1". It replaces a file that
 * cannot be parsed with a new document. Adding the same account twice leaves one user node, and
 * the file is saved under the folder given by SetShareUserXMLSavePath. Adding to an unknown class
 * returns null.
 */
using System.IO;
using Com.Zenvalor.Phoebe.FManager;
using Xunit;

namespace FManager.Tests
{
    public class ShareUserXMLManageTests
    {
        private readonly string m_Dir = TestPaths.NewTempDir();

        /// <summary>
        /// The file is never created beforehand, so the first test loads from a path that does not
        /// exist.
        /// </summary>
        private string XmlPath
        {
            get { return Path.Combine(m_Dir, "ShareUser.xml"); }
        }

        [Fact]
        public void MissingFileIsCreatedWithTheFriendClass()
        {
            var store = new ShareUserXMLManage();

            // Loading reports success even though the file had to be created.
            Assert.True(store.LoadShareUserXML(XmlPath));

            Assert.True(File.Exists(XmlPath));
            Assert.NotNull(store.GetClassNode(XmlConstStringDefine.sShareUser_ClassElement_FirendValue));
            Assert.Equal("1", store.GetXmlVersion());
        }

        [Fact]
        public void CorruptFileIsRebuilt()
        {
            // Truncated XML, so the load cannot parse it and has to rebuild the file.
            File.WriteAllText(XmlPath, "<ShareUser><broken");
            var store = new ShareUserXMLManage();

            Assert.True(store.LoadShareUserXML(XmlPath));

            Assert.NotNull(store.GetClassNode(XmlConstStringDefine.sShareUser_ClassElement_FirendValue));
            var rebuilt = new System.Xml.XmlDocument();
            rebuilt.Load(XmlPath);
            // The rebuilt file on disk parses and has the share-user root element.
            Assert.Equal(XmlConstStringDefine.sShareUser_RootElement, rebuilt.DocumentElement.Name);
        }

        [Fact]
        public void AccountIsListedOnceAndSavedIntoTheUsersFolder()
        {
            var store = new ShareUserXMLManage();
            store.LoadShareUserXML(XmlPath);
            // Ends with a separator because the saved file's path is built by adding
            // "ShareUser.xml" straight onto this folder.
            string userFolder = Path.Combine(m_Dir, "Users", "me") + Path.DirectorySeparatorChar;
            store.SetShareUserXMLSavePath(userFolder);

            // The same account name is added twice; the reload below finds one child under the
            // friend class.
            store.AddUserNode(XmlConstStringDefine.sShareUser_ClassElement_FirendValue, new UserInfo { m_sUserAccountName = "ann" });
            store.AddUserNode(XmlConstStringDefine.sShareUser_ClassElement_FirendValue, new UserInfo { m_sUserAccountName = "ann" });
            store.SaveShareUserXMLFile();

            var saved = new ShareUserXMLManage();
            saved.LoadShareUserXML(userFolder + "ShareUser.xml");
            Assert.Equal(1, saved.GetClassNode(XmlConstStringDefine.sShareUser_ClassElement_FirendValue).ChildNodes.Count);
            // A class name with no node gives null, not a new class.
            Assert.Null(store.AddUserNode("NoSuchClass", new UserInfo { m_sUserAccountName = "bob" }));
        }
    }
}
