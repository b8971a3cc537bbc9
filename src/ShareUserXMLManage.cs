/*
 * Keeps a per-user XML file of friend account names and mirrors it into the shared friend data
 * source. Loading creates the file with a root, one friend class element and a version when it is
 * missing, and deletes and recreates it when it cannot be parsed. InitShareUserDataSource clears
 * the friend collection, points the save folder at the login user's folder under the app-data
 * Users folder, loads the file and adds a FriendInfo for each named child of the friend class
 * element. AddUserNode changes only the inherited in-memory document; SaveShareUserXMLFile is what
 * writes it back to disk.
 */
using System;
using System.Threading;
using System.Xml;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using Com.Zenvalor.Phoebe.PhoebeGlobal;

namespace Com.Zenvalor.Phoebe.FManager
{
    public class ShareUserXMLManage : AlbumXmlManagerBase
    {
        /// <summary>
        /// Folder that both the lazy load and SaveShareUserXMLFile use; it stays empty until a
        /// setter or InitShareUserDataSource fills it.
        /// </summary>
        string m_sSaveFolderPath = "";
        public ShareUserXMLManage()
            : base()
        {

        }

        /// <summary>
        /// Only stores the folder; nothing is loaded until BuildeShareUserXMLDocumentObject or a
        /// Load call runs.
        /// </summary>
        public void SetShareUserXMLSavePath(string savePath)
        {
            m_sSaveFolderPath = savePath;
        }

        /// <summary>
        /// Loads lazily, only when no document exists yet. The folder is passed through
        /// GetExtractDirPath and the result is kept, so later saves use the same folder string the
        /// load used.
        /// </summary>
        bool BuildeShareUserXMLDocumentObject()
        {
            if (this.m_XmlDocument == null)
            {
                m_sSaveFolderPath = PhoebeGlobal.PhoebeGlobalUtil.GetExtractDirPath(m_sSaveFolderPath);
                return LoadShareUserXML(m_sSaveFolderPath + XmlFileNames.m_sShareUserName);
            }
            return true;
        }

        public XmlDocument GetShareUserXMLDocument()
        {
            return this.m_XmlDocument;
        }

        public bool LoadShareUserXML(string shareUserXMLPath)
        {
            // A missing file is created first so the Load below has a file to read.
            if (!File.Exists(shareUserXMLPath))
            {
                CreateShareUserXML(shareUserXMLPath);
            }

            m_XmlDocument = new XmlDocument();
            try
            {
                m_XmlDocument.Load(shareUserXMLPath);
                m_RootNode = m_XmlDocument.DocumentElement;
                // A file without a version gets the current share-user version, set in memory
                // only; it reaches disk on the next save.
                if (string.IsNullOrEmpty(this.GetXmlVersion()))
                {
                    this.SetXmlVersion(AlbumXmlVersionDefine.m_dShareUserXmlVersion.ToString());
                }
                return true;
            }
            catch (Exception)
            {
                this.m_XmlDocument = null;
                // On a parse failure the broken file is replaced by a fresh default, so any
                // entries it held are lost; true then means a new empty document was built, and
                // false only means the delete or create threw.
                return RebuildXML(shareUserXMLPath);
            }
        }

        private bool RebuildXML(string shareUserXMLPath)
        {
            try
            {
                if (File.Exists(shareUserXMLPath))
                    File.Delete(shareUserXMLPath);

                this.CreateShareUserXML(shareUserXMLPath);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        private void CreateShareUserXML(string filePath)
        {
            // The class element gets the friend value as its name attribute, which is the value
            // GetClassNode later matches to find where friends live.
            this.m_XmlDocument = XmlHelper.CreateXmlDocument(XmlConstStringDefine.sShareUser_RootElement);
            m_RootNode = this.m_XmlDocument.DocumentElement;

            XmlNode classNode = XmlHelper.AddNode(m_RootNode, XmlConstStringDefine.sShareUser_ClassElement);
            XmlHelper.SetAttributeValue(classNode,
                                        XmlConstStringDefine.sShareUser_ClassElement_NameAttribute,
                                        XmlConstStringDefine.sShareUser_ClassElement_FirendValue);

            SetXmlVersion(AlbumXmlVersionDefine.m_dShareUserXmlVersion.ToString());

            XmlHelper.SaveXmlDocument(m_XmlDocument, filePath);
        }

        public void SaveShareUserXMLFile()
        {
            if (this.m_XmlDocument != null)
            {
                // Writes happen under the base class's s_lockXmlFile lock.
                lock (s_lockXmlFile)
                {
                    if (!Directory.Exists(m_sSaveFolderPath))
                    {
                        try
                        {
                            Directory.CreateDirectory(m_sSaveFolderPath);
                        }
                        catch (Exception)
                        {
                            // If the folder cannot be created, the save is skipped without any
                            // error being reported.
                            return;
                        }
                    }
                    XmlHelper.SaveXmlDocument(this.m_XmlDocument, m_sSaveFolderPath + XmlFileNames.m_sShareUserName);
                }
            }
        }

        private string BuildLoginUserFullPath(string sLoginUserName)
        {
            // Each step (app-data path, then "Users", then the login name) goes through
            // GetExtractDirPath before the next part is appended.
            string sLoginUserFullPath = PhoebeGlobalUtil.GetExtractDirPath(PhoebeGlobalUtil.GetAppDataPath());
            sLoginUserFullPath = PhoebeGlobalUtil.GetExtractDirPath(sLoginUserFullPath + "Users");

            sLoginUserFullPath = PhoebeGlobalUtil.GetExtractDirPath(sLoginUserFullPath + sLoginUserName);

            return sLoginUserFullPath;
        }

        public void InitShareUserDataSource(string sLoginUserName)
        {
            if (Application.Current != null)
            {
                // Invoke waits for the clear to finish, so old entries are gone before the
                // collection is refilled below; with no current Application, nothing is cleared.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate
                    {
                        if (FManagerDatas.s_MyFriendDataSource == null)
                            return;
                        FManagerDatas.s_MyFriendDataSource.AccountsCollection.Clear();
                    }));
            }
            m_sSaveFolderPath = BuildLoginUserFullPath(sLoginUserName);
            LoadShareUserXML(m_sSaveFolderPath + XmlFileNames.m_sShareUserName);

            if (m_RootNode.HasChildNodes)
            {
                /* 存放好友账号的类表节点也读取一次呢 */
                XmlNode friendNode = GetClassNode(XmlConstStringDefine.sShareUser_ClassElement_FirendValue);
                if (friendNode != null && friendNode.HasChildNodes)
                {
                    string userName = string.Empty;
                    foreach (XmlNode node in friendNode.ChildNodes)
                    {
                        userName = XmlHelper.GetAttributeValue(node, XmlConstStringDefine.sShareUser_FriendUserElement_UserNameAttribute);
                        // Entries without a user name are skipped, not added as blank friends, and
                        // with no friend data source there is nothing to add to.
                        if (!string.IsNullOrEmpty(userName) && FManagerDatas.s_MyFriendDataSource != null)
                        {
                            FManagerDatas.s_MyFriendDataSource.AccountsCollection.Add(new FriendInfo(userName));
                        }
                    }
                }
            }
        }

        public XmlNode GetClassNode(string sNodeNameValue)
        {
            if (this.m_RootNode == null)
                return null;
            // Matches the class element whose name attribute equals the given value; it returns
            // null when no root is loaded.
            return XmlHelper.GetNode(this.m_RootNode, XmlConstStringDefine.sShareUser_ClassElement, XmlConstStringDefine.sShareUser_ClassElement_NameAttribute, sNodeNameValue);
        }

        /// <summary>
        /// Returns null when no class element has that name, so nothing is added.
        /// </summary>
        public XmlNode AddUserNode(string sClassNodeNameValue, UserInfo userInfo)
        {
            XmlNode classNode = GetClassNode(sClassNodeNameValue);
            if (classNode != null)
            {
                return AddUserNode(classNode, userInfo);
            }
            return null;
        }

        public XmlNode AddUserNode(XmlNode parentNode, UserInfo userInfo)
        {
            XmlNode existingNode = null;
            if (parentNode == null)
                return null;

            if (parentNode.HasChildNodes)
            {
                // A child that already has this account name is reused, so each name appears at
                // most once; adding "amy" twice leaves one element.
                existingNode = XmlHelper.GetNode(parentNode, XmlConstStringDefine.sShareUser_FriendUserElement, XmlConstStringDefine.sShareUser_FriendUserElement_UserNameAttribute, userInfo.m_sUserAccountName);
            }
            if (existingNode == null)
            {
                existingNode = XmlHelper.AddNode(parentNode, XmlConstStringDefine.sShareUser_FriendUserElement);
            }

            // The name is written in both cases, so a reused node keeps its value and a new node
            // gets it.
            XmlHelper.SetAttributeValue(existingNode,
                                        XmlConstStringDefine.sShareUser_FriendUserElement_UserNameAttribute,
                                        userInfo.m_sUserAccountName);
            return existingNode;
        }
    }

    /// <summary>
    /// Carries only the account name that AddUserNode matches and writes.
    /// </summary>
    public class UserInfo
    {
        public string m_sUserAccountName;
    }
}
