/*
 * Keeps an in-memory XML document of chosen albums and mirrors it to the file at
 * XmlFilePathes.s_ChoseAlbumXmlPath. Each album element is keyed by a guid attribute, and its
 * children carry full-path, photo ID, sync-state and checksum attributes. The constructor either
 * loads that file or creates and saves a fresh one, so every other method works on m_XmlDocument
 * and RootNode from the base class. Lookups find an album by guid, then a file inside it by full
 * path or photo ID. The Modify and Delete methods change nodes only in memory, so callers must
 * call SaveChoseAlbumXML afterwards to persist them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;

using Com.Zenvalor.Phoebe.PhoebeGlobal;

namespace Com.Zenvalor.Phoebe.FManager
{
    public class ChoseAlbumXMLManage : AlbumXmlManagerBase
    {

        /// <summary>
        /// The existence check alone picks the path: a file that exists but cannot be parsed goes
        /// through loading and is not recreated.
        /// </summary>
        public ChoseAlbumXMLManage():base()
        {
            if (File.Exists(XmlFilePathes.s_ChoseAlbumXmlPath))
            {
                LoadChoseAlbumXML();
            }
            else
            {
                CreateChoseAlbumXML();
            }
        }

        /// <summary>
        /// m_RootNode is set only when the helper reports a successful load; otherwise it keeps
        /// whatever value the base class gave it. Any exception is swallowed, so a failed load
        /// leaves the manager with an empty or partial document and no error.
        /// </summary>
        private void LoadChoseAlbumXML()
        {
            try
            {
                m_XmlDocument = new XmlDocument();
                if (XmlHelper.LoadXmlDocument(m_XmlDocument, XmlFilePathes.s_ChoseAlbumXmlPath))
                {
                    m_RootNode = m_XmlDocument.DocumentElement;
                }
                // A file saved without a version gets the current chose-album version stamped in
                // memory. It reaches disk only on a later save.
                if (string.IsNullOrEmpty(GetXmlVersion()))
                {
                    SetXmlVersion(AlbumXmlVersionDefine.m_dChoseAlbumXmlVersion.ToString());
                }
            }
            catch (System.Exception)
            {
                //Do nothing
            }
        }

        /// <summary>
        /// Runs under the shared s_lockXmlFile lock, so building and writing the new file is one
        /// step for any other code taking that lock. Exceptions are swallowed, so a failure can
        /// leave the document unsaved or not created.
        /// </summary>
        private void CreateChoseAlbumXML()
        {
            lock (s_lockXmlFile)
            {
                try
                {
                    m_XmlDocument = XmlHelper.CreateXmlDocument(XmlConstStringDefine.sChose_RootElement);
                    m_RootNode = m_XmlDocument.DocumentElement;
                    SetXmlVersion(AlbumXmlVersionDefine.m_dChoseAlbumXmlVersion.ToString());
                    SaveChoseAlbumXML();
                }
                catch (System.Exception)
                {
                    //Do nothing
                }
            }
        }

        /// <summary>
        /// Writes the whole document to the chose-album path and does nothing while no document
        /// exists. Unlike creation, it takes no lock.
        /// </summary>
        public void SaveChoseAlbumXML()
        {
            if (m_XmlDocument != null)
            {
                XmlHelper.SaveXmlDocument(m_XmlDocument, XmlFilePathes.s_ChoseAlbumXmlPath);
            }
        }

        /// <summary>
        /// Returns the album element whose guid attribute equals guid. Callers in this class treat
        /// null as no such album.
        /// </summary>
        public XmlNode GetChoseAlbumNodeByGuid(string guid)
        {
            return XmlHelper.GetNode(RootNode, XmlConstStringDefine.sChose_AlbumElement, XmlConstStringDefine.sChose_AlbumElement_GuidAttribute, guid);
        }

        /// <summary>
        /// An empty string stands for a missing album as well as for whatever the helper returns
        /// for a missing attribute, so callers cannot tell the two apart.
        /// </summary>
        public string GetChoseAlbumNodeAttribute(string guid, string attributeName)
        {
            XmlNode node = XmlHelper.GetNode(RootNode, XmlConstStringDefine.sChose_AlbumElement, XmlConstStringDefine.sChose_AlbumElement_GuidAttribute, guid);
            if (node != null)
            {
                return XmlHelper.GetAttributeValue(node, attributeName);
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns true only when the album exists and the helper reports that the attribute change
        /// succeeded.
        /// </summary>
        public bool ModifyChoseAlbumNodeAttribute(string guid, string attributeName, string sValue)
        {
            XmlNode node = GetChoseAlbumNodeByGuid(guid);
            return node != null && XmlHelper.ModifyAttribute(node, attributeName, sValue);
        }

        /// <summary>
        /// Order matters: NeverSyn writes "0" to the album ID after the optional albumID write, so
        /// NeverSyn wins. For example, albumID 42 with IsModifyAlbumID and NeverSyn leaves "0".
        /// When no album matches, nothing is touched and false is returned.
        /// </summary>
        public bool ModifyChoseAlbumNodeSyn(string choseGuid, long albumID, SyncStatesEnum synState, bool IsModifyAlbumID)
        {
            bool ret = false;
            XmlNode choseAlbumNode = GetChoseAlbumNodeByGuid(choseGuid);
            if (choseAlbumNode != null)
            {
                if (IsModifyAlbumID)
                {
                    XmlHelper.SetAttributeValue(choseAlbumNode, XmlConstStringDefine.sChose_AlbumElement_AlbumIDAttribute, albumID.ToString());
                }
                if (synState == SyncStatesEnum.NeverSyn)
                {
                    XmlHelper.SetAttributeValue(choseAlbumNode, XmlConstStringDefine.sChose_AlbumElement_AlbumIDAttribute, "0");
                }
                XmlHelper.SetAttributeValue(choseAlbumNode, XmlConstStringDefine.sChose_AlbumElement_SynStateAttribute, ((int)synState).ToString());
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Matches the album's children against a ';'-separated list, by photo ID when IsPhotoList
        /// is true and by full path otherwise. Only the chosen list is split, so that one must be
        /// non-null. For "12;34", the children with photo IDs 12 and 34 get the new state.
        /// </summary>
        public void ModifyChoseAlbumNodeSyn(string choseGuid, long albumID, string photoIDList, string fileList, SyncStatesEnum synState, bool IsPhotoList)
        {
            XmlNode xn = GetChoseAlbumNodeByGuid(choseGuid);
            if (xn != null)
            {
                if (xn.HasChildNodes)
                {
                    if (IsPhotoList)
                    {
                        string[] array = photoIDList.Split(new char[] { ';' });
                        for (int i = 0; i < array.Length; i++)
                        {
                            foreach (XmlNode n in xn.ChildNodes)
                            {
                                if (XmlHelper.GetAttributeValue(n, XmlConstStringDefine.sLocal_FileElement_PhotoIDAttribute) == array[i])
                                {
                                    XmlHelper.SetAttributeValue(n, XmlConstStringDefine.sChose_FileElement_SynStateAttribute, ((int)synState).ToString());
                                    // FinSynToNet resets the file's checksum to "0", and NeverSyn
                                    // resets its photo ID to "0". Any other state changes only the
                                    // state attribute.
                                    if (synState == SyncStatesEnum.FinSynToNet)
                                    {
                                        XmlHelper.SetAttributeValue(n, XmlConstStringDefine.sChose_FileElement_SynChecksumAttribute, "0");
                                    }
                                    else if(synState == SyncStatesEnum.NeverSyn)
                                    {
                                        XmlHelper.SetAttributeValue(n, XmlConstStringDefine.sChose_FileElement_PhotoIDAttribute, "0");
                                    }
                                    // The break stops at the first child with this ID, so a second
                                    // child with the same ID keeps its old values.
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        string[] array = fileList.Split(new char[] { ';' });
                        for (int i = 0; i < array.Length; i++)
                        {
                            foreach (XmlNode n in xn.ChildNodes)
                            {
                                // Here the comparison is on the exact full-path text, so paths
                                // that differ only in case or separators do not match.
                                if (XmlHelper.GetAttributeValue(n, XmlConstStringDefine.sLocal_FileElement_FullPathAttribute) == array[i])
                                {
                                    XmlHelper.SetAttributeValue(n, XmlConstStringDefine.sChose_FileElement_SynStateAttribute, ((int)synState).ToString());
                                    if (synState == SyncStatesEnum.FinSynToNet)
                                    {
                                        XmlHelper.SetAttributeValue(n, XmlConstStringDefine.sChose_FileElement_SynChecksumAttribute, "0");
                                    }
                                    else if (synState == SyncStatesEnum.NeverSyn)
                                    {
                                        XmlHelper.SetAttributeValue(n, XmlConstStringDefine.sChose_FileElement_PhotoIDAttribute, "0");
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // The album's ID and state are written after the file pass, whether or not any child
            // matched. Unlike the bool overload, NeverSyn does not zero the album ID here: albumID
            // is stored as given.
            XmlHelper.SetAttributeValue(xn, XmlConstStringDefine.sChose_AlbumElement_AlbumIDAttribute, albumID.ToString());
            XmlHelper.SetAttributeValue(xn, XmlConstStringDefine.sChose_AlbumElement_SynStateAttribute, ((int)synState).ToString());
            
        }

        /// <summary>
        /// Sets the album state, and under NeverSyn zeroes the album ID. With IsModifyAllFile,
        /// every child gets the same state, and under NeverSyn its photo ID is zeroed too.
        /// Checksums are never touched here.
        /// </summary>
        public void ModifyChoseAndAllFileSyn(string choseGuid, bool IsModifyAllFile, SyncStatesEnum synState)
        {
            XmlNode choseAlbumNode = GetChoseAlbumNodeByGuid(choseGuid);
            XmlHelper.SetAttributeValue(choseAlbumNode, XmlConstStringDefine.sChose_AlbumElement_SynStateAttribute, ((int)synState).ToString());
            if (synState == SyncStatesEnum.NeverSyn)
            {
                XmlHelper.SetAttributeValue(choseAlbumNode, XmlConstStringDefine.sChose_AlbumElement_AlbumIDAttribute, "0");
            }
            if (IsModifyAllFile)
            {
                if (choseAlbumNode != null)
                {
                    if (choseAlbumNode.HasChildNodes)
                    {
                        foreach (XmlNode node in choseAlbumNode.ChildNodes)
                        {
                            if (synState == SyncStatesEnum.NeverSyn)
                            {
                                XmlHelper.SetAttributeValue(node, XmlConstStringDefine.sChose_FileElement_PhotoIDAttribute, "0");
                            }
                            XmlHelper.SetAttributeValue(node, XmlConstStringDefine.sChose_FileElement_SynStateAttribute, ((int)synState).ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes file nodes from one album by photo ID and can also send their files to the
        /// recycle bin. Null or empty input returns at once.
        /// </summary>
        public void DeleteChoseFilesByPhotoIDs(string photoIDList, string choseGuid, bool IsdeleteFileFromDisk)
        {
            if (string.IsNullOrEmpty(photoIDList))
            {
                return;
            }

            // One trailing ';' is dropped, so "5;9;" splits into "5" and "9" instead of leaving an
            // empty last entry that could match a child with an empty ID.
            if (photoIDList[photoIDList.Length - 1] == ';')
            {
                photoIDList = photoIDList.Substring(0, photoIDList.Length - 1);
            }
            string[] array = photoIDList.Split(new char[] { ';' });
            if (array.Length > 0)
            {
                XmlNode xn = GetChoseAlbumNodeByGuid(choseGuid);
                if (xn != null)
                {
                    if (xn.HasChildNodes)
                    {
                        // IDs are visited from last to first, and each ID removes at most one
                        // child.
                        for (int i = array.Length - 1; i >= 0; i--)
                        {
                            foreach (XmlNode n in xn.ChildNodes)
                            {
                                if (array[i] == XmlHelper.GetAttributeValue(n, XmlConstStringDefine.sLocal_FileElement_PhotoIDAttribute))
                                {
                                    // With IsdeleteFileFromDisk, the file at the node's full path
                                    // goes to the recycle bin before the node is removed. A path
                                    // that no longer exists only skips that step.
                                    if (IsdeleteFileFromDisk)
                                    {
                                        string fullPath = XmlHelper.GetAttributeValue(n, XmlConstStringDefine.sLocal_FileElement_FullPathAttribute);
                                        if (File.Exists(fullPath))
                                        {
                                            PhoebeGlobalUtil.SendToRecycleBin(fullPath);
                                        }
                                    }
                                    // The break right after RemoveChild ends the enumeration over
                                    // ChildNodes, which has just changed, before another element
                                    // is fetched.
                                    xn.RemoveChild(n);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when no album has this guid. Otherwise a five-argument GetNode overload
        /// searches inside that album for the file element whose full-path attribute equals
        /// fullPath.
        /// </summary>
        public XmlNode GetFileNodeByGuidAndFileFullPath(string guid, string fullPath)
        {
            XmlNode xn = XmlHelper.GetNode(RootNode, XmlConstStringDefine.sChose_AlbumElement, XmlConstStringDefine.sChose_AlbumElement_GuidAttribute, guid);
            if (xn == null)
            {
                return null;
            }
            return XmlHelper.GetNode(xn, XmlConstStringDefine.sChose_AlbumElement_GuidAttribute, XmlConstStringDefine.sChose_FileElement, XmlConstStringDefine.sChose_FileElement_FullPathAttribute, fullPath);
        }

        /// <summary>
        /// Searches every album, not one, so when the same path appears in two albums the result is
        /// whichever node the helper returns for the XPath.
        /// </summary>
        public XmlNode GetFileNodeByFileFullPath(string fullPath)
        {
            // The path is wrapped by ToXPathLiteral, so a path such as C:\x\it's.jpg, which
            // contains an apostrophe, still forms a valid predicate.
            string sXPath = "//" + XmlConstStringDefine.sChose_RootElement + "//" + XmlConstStringDefine.sChose_AlbumElement + "//" + XmlConstStringDefine.sChose_FileElement + "[@" + XmlConstStringDefine.sChose_FileElement_FullPathAttribute + "=" + ToXPathLiteral(fullPath) + "]";
            return XmlHelper.GetNode(RootNode, sXPath);
        }

        /// <summary>
        /// XPath 1.0 string literals have no escape sequence, so the delimiter is chosen to suit
        /// the value. A null value becomes the empty literal ''. A value with no apostrophe is
        /// wrapped in single quotes, and one with no double quote in double quotes.
        /// </summary>
        internal static string ToXPathLiteral(string value)
        {
            if (value == null)
            {
                return "''";
            }
            if (value.IndexOf('\'') < 0)
            {
                return "'" + value + "'";
            }
            if (value.IndexOf('"') < 0)
            {
                return "\"" + value + "\"";
            }
            // Holds both quote kinds, so the value is split at each apostrophe and rebuilt with
            // concat. For a'b"c this gives concat('a', "'", 'b"c').
            return "concat('" + value.Replace("'", "', \"'\", '") + "')";
        }

        /// <summary>
        /// Returns an empty string when either the album or the file inside it is missing.
        /// </summary>
        public string GetChoseFileNodeAttribute(string guid, string filePath, string attributeName)
        {
            XmlNode fileNode = GetFileNodeByGuidAndFileFullPath(guid, filePath);
            if (fileNode != null)
            {
                return XmlHelper.GetAttributeValue(fileNode, attributeName);
            }
            return string.Empty;
        }

        /// <summary>
        /// Searches across all albums by path and returns an empty string when nothing matches.
        /// </summary>
        public string GetChoseFileNodeAttribute(string filePath, string attributeName)
        {
            XmlNode fileNode = GetFileNodeByFileFullPath(filePath);
            if (fileNode != null)
            {
                return XmlHelper.GetAttributeValue(fileNode, attributeName);
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns null, not an empty list, when the album is missing or has no children.
        /// </summary>
        public ArrayList GetChoseFileNodeAttriuteList(string guid, string attributeName)
        {
            ArrayList list = null;
            // The album is looked up through the shared FManagerDatas.m_ChoseAlbumXMLManage
            // instance, so the result reflects that instance's document.
            XmlNode choseAlbumNode = FManagerDatas.m_ChoseAlbumXMLManage.GetChoseAlbumNodeByGuid(guid);
            if (choseAlbumNode != null)
            {
                if (choseAlbumNode.HasChildNodes)
                {
                    list = XmlHelper.GetAttributeArrayList(choseAlbumNode.ChildNodes, attributeName);
                }
            }
            return list;
        }

        /// <summary>
        /// Collects the full paths and photo IDs of files whose state is FinSynToNet, as parallel
        /// lists where index i of both refers to the same node. A missing album returns null, while
        /// photoIDs is still an empty list.
        /// </summary>
        public List<string> GetModifyFileListChoseSynToNet(string choseGuid, out List<long> photoIDs)
        {
            List<string> lFilePath = new List<string>();
            photoIDs = new List<long>();
            XmlNode choseAlbumNode = GetChoseAlbumNodeByGuid(choseGuid);
            if (choseAlbumNode == null)
            {
                return null;
            }
            if (choseAlbumNode.HasChildNodes)
            {
                string sSynChoseState = "";
                foreach (XmlNode node in choseAlbumNode.ChildNodes)
                {
                    sSynChoseState = XmlHelper.GetAttributeValue(node, XmlConstStringDefine.sChose_FileElement_SynStateAttribute);
                    if (!string.IsNullOrEmpty(sSynChoseState))
                    {
                        // The stored text is compared with the enum's integer value written as a
                        // string, the form all setters here use. A state stored in any other form,
                        // such as the enum name, is not picked up.
                        if (sSynChoseState == ((int)SyncStatesEnum.FinSynToNet).ToString())
                        {
                            lFilePath.Add(XmlHelper.GetAttributeValue(node, XmlConstStringDefine.sChose_FileElement_FullPathAttribute));
                            photoIDs.Add(PhoebeGlobalUtil.StringToLong(XmlHelper.GetAttributeValue(node, XmlConstStringDefine.sChose_FileElement_PhotoIDAttribute)));
                        }
                    }
                }
            }
            return lFilePath;
        }

        /// <summary>
        /// Returns true only when the file exists in that album and the helper reports success.
        /// </summary>
        public bool ModifyChoseFileNodeAttribute(string guid, string filePath, string attributeName, string sValue)
        {
            XmlNode fileNode = GetFileNodeByGuidAndFileFullPath(guid, filePath);
            return fileNode != null && XmlHelper.ModifyAttribute(fileNode, attributeName, sValue);
        }

        /// <summary>
        /// Same as the overload above, but the file is found by path across all albums.
        /// </summary>
        public bool ModifyChoseFileNodeAttribute(string filePath, string attributeName, string sValue)
        {
            XmlNode fileNode = GetFileNodeByFileFullPath(filePath);
            return fileNode != null && XmlHelper.ModifyAttribute(fileNode, attributeName, sValue);
        }

        /// <summary>
        /// Stores the given photoID and state on the file. FinSynToNet also resets the checksum to
        /// "0". Unlike the album-level methods, NeverSyn does not zero the photo ID here: the
        /// passed photoID is written.
        /// </summary>
        public void ModifyChoseFileNodeSyn(string guid, string filePath, long photoID, SyncStatesEnum syn)
        {
            XmlNode fileNode = GetFileNodeByGuidAndFileFullPath(guid, filePath);
            if (fileNode != null)
            {
                XmlHelper.SetAttributeValue(fileNode, XmlConstStringDefine.sChose_FileElement_PhotoIDAttribute, photoID.ToString());
                XmlHelper.SetAttributeValue(fileNode, XmlConstStringDefine.sChose_FileElement_SynStateAttribute, ((int)syn).ToString());
                if (syn == SyncStatesEnum.FinSynToNet)
                {
                    XmlHelper.SetAttributeValue(fileNode, XmlConstStringDefine.sChose_FileElement_SynChecksumAttribute, "0");
                }
            }
        }

        /// <summary>
        /// Finds the first child whose photo ID text equals photoID's decimal text, so 7 matches
        /// "7" but not "07". Only that child's state changes, its checksum and ID are left as they
        /// are, and no match changes nothing.
        /// </summary>
        public void ModifyChoseFileNodeSyn(string guid, long photoID, SyncStatesEnum syn)
        {
            XmlNode choseAlbumNode = GetChoseAlbumNodeByGuid(guid);
            if (choseAlbumNode != null)
            {
                if (choseAlbumNode.HasChildNodes)
                {
                    foreach (XmlNode node in choseAlbumNode.ChildNodes)
                    {
                        if (XmlHelper.GetAttributeValue(node, XmlConstStringDefine.sChose_FileElement_PhotoIDAttribute) == photoID.ToString())
                        {
                            XmlHelper.SetAttributeValue(node, XmlConstStringDefine.sChose_FileElement_SynStateAttribute, ((int)syn).ToString());
                            return;
                        }
                    }
                }
            }
        }
    }
}
