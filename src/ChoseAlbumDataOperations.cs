/*
 * Keeps the chose-album XML document held by FManagerDatas.m_ChoseAlbumXMLManage in step with the
 * in-memory collection s_ChoseAlbumDataSource, and with the right-hand list s_lstPhotosShow when
 * that list shows the album being changed. Each album is an element under the root with a guid, a
 * name, an album id and a sync state, and its child nodes are files with a full path, a name, a
 * photo id, a sync state and a checksum. Most edits change the XML first and update the data
 * source only after that step succeeds; some updates to the data source and the shown list go
 * through Invoke_s on the application dispatcher. Sync helpers compare chose files with the
 * net-album XML by photo id, and MaintainChoseAlbumSynState recomputes an album's state under a
 * lock. A missing sync-state attribute is written back as NetUnknown, and NetUnknown goes with an
 * album id or photo id of "0".
 */
using System;
using System.Windows;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Shapes;
using System.IO;
using System.Globalization;
using System.Windows.Threading;
using System.Threading;
using Com.Zenvalor.Phoebe.PhoebeGlobal;


namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// Holds no instance state: every method works on static members of FManagerDatas, plus the
    /// private lock object choseObject used by MaintainChoseAlbumSynState.
    /// </summary>
    public class ChoseAlbumDataOperations
    {
        /// <summary>
        /// 初始化精选集数据源
        /// </summary>
        public static void InitChoseAlbumDataSource()
        {
            // Builds one ChoseAlbumDataInfo for each album element under the root, using the
            // element's child count as its file count. An exception raised directly in this try
            // ends the loop and is not reported, so albums read before it stay in the data source
            // and later ones are not added.
            try
            {
                XmlNodeList groupNodeList = XmlHelper.GetNodeList(FManagerDatas.m_ChoseAlbumXMLManage.RootNode, XmlConstStringDefine.sChose_AlbumElement);
                if (groupNodeList != null)
                {
                    foreach (XmlNode groupNode in groupNodeList)
                    {
                        // A missing or empty sync state is first repaired in the XML as
                        // NetUnknown, so for such albums the int.Parse inside the delegate sees a
                        // number; an existing non-numeric value still reaches int.Parse.
                        string synState = XmlHelper.GetAttributeValue(groupNode, XmlConstStringDefine.sChose_AlbumElement_SynStateAttribute);
                        if (string.IsNullOrEmpty(synState))
                        {
                            synState = ((int)SyncStatesEnum.NetUnknown).ToString();
                            XmlHelper.SetAttributeValue(groupNode, XmlConstStringDefine.sChose_AlbumElement_SynStateAttribute, synState);
                        }
                        // When there is no running WPF Application, the XML repair above still
                        // happens but no data-source entry is created.
                        if (Application.Current != null)
                        {
                            // The data source is filled through Invoke_s on the application
                            // dispatcher; groupNode and synState are per-iteration variables, so
                            // each delegate reads its own album even if it runs after the loop has
                            // moved on.
                            PhoebeGlobalUtil.Invoke_s(Application.Current.Dispatcher, DispatcherPriority.Normal, new ThreadStart(delegate
                            {
                                ChoseAlbumDataInfo temp = new ChoseAlbumDataInfo(XmlHelper.GetAttributeValue(groupNode, XmlConstStringDefine.sChose_AlbumElement_NameAttribute), groupNode.ChildNodes.Count,
                                    XmlHelper.GetAttributeValue(groupNode, XmlConstStringDefine.sChose_AlbumElement_GuidAttribute),
                                    int.Parse(synState));

                                // IsLocked defaults to false when the attribute is absent;
                                // otherwise bool.Parse accepts only "True" or "False" in any
                                // letter case and throws on anything else.
                                string isLocked = XmlHelper.GetAttributeValue(groupNode, XmlConstStringDefine.sChose_AlbumElement_IsLockedAttribute);
                                if (string.IsNullOrEmpty(isLocked))
                                {
                                    temp.IsLocked = false;
                                }
                                else
                                {
                                    temp.IsLocked = bool.Parse(isLocked);
                                }
                                FManagerDatas.s_ChoseAlbumDataSource.Add(temp);
                            }));
                        }
                    }

                }
            }
            catch (System.Exception ex)
            {
            }
        }
        /// <summary>
        /// 精选集状态保存
        /// </summary>
        /// <returns></returns>
        public static void ChoseAlbumXMLSave()
        {
            // Persisting is left entirely to SaveChoseAlbumXML on the shared manager.
            FManagerDatas.m_ChoseAlbumXMLManage.SaveChoseAlbumXML();
        }
        /// <summary>
        /// 获取精选集XML版本
        /// </summary>
        /// <returns></returns>
        public static string GetXmlVersion()
        {
            // The version text comes straight from the manager and is not interpreted here.
            return FManagerDatas.m_ChoseAlbumXMLManage.GetXmlVersion();
        }
        /// <summary>
        /// 新建精选集
        /// </summary>
        /// <param name="name">精选集名</param>
        /// <returns>精选集的GUID，创建失败返回null</returns>
        public static string NewChoseAlbum(string name)
        {
            // Only names that begin with the fixed default-name prefix are renumbered; see
            // GetNewChoseName.
            string newName = GetNewChoseName(name);
            // Stays empty when the XML node cannot be created, and that empty string is then what
            // the caller receives in place of a guid.
            string newChoseGuid = "";

            // New albums are appended under the root with album id "0" and a NetUnknown sync
            // state, the same pair that SetChoseAlbumSyn writes when it unlinks an album.
            XmlNode newNode = XmlHelper.AddNode(FManagerDatas.m_ChoseAlbumXMLManage.RootNode, XmlConstStringDefine.sChose_AlbumElement);
            if (newNode != null)
            {
                newChoseGuid = System.Guid.NewGuid().ToString();
                XmlHelper.CreateAttribute(newNode, XmlConstStringDefine.sChose_AlbumElement_GuidAttribute, newChoseGuid);
                XmlHelper.CreateAttribute(newNode, XmlConstStringDefine.sChose_AlbumElement_NameAttribute, newName);
                XmlHelper.CreateAttribute(newNode, XmlConstStringDefine.sChose_AlbumElement_AlbumIDAttribute, "0");
                XmlHelper.CreateAttribute(newNode, XmlConstStringDefine.sChose_AlbumElement_SynStateAttribute, ((int)SyncStatesEnum.NetUnknown).ToString());
                XmlHelper.CreateAttribute(newNode, XmlConstStringDefine.sChose_AlbumElement_DescAttribute, "");
            }
            // The data-source entry is added whether or not the XML node was created, and it
            // starts with a file count of zero.
            FManagerDatas.s_ChoseAlbumDataSource.AddChoseAlbumDataInfo(newName, 0, newChoseGuid, (int)SyncStatesEnum.NetUnknown);
            return newChoseGuid;
        }

        /// <summary>
        /// Returns name unchanged unless it starts with the default-name prefix; otherwise it
        /// appends the smallest positive number not taken by existing album names that start with
        /// the full given name. The bare name counts as number 1. Example: for P with existing P,
        /// P2 and P3 the ids are 1,2,3 and the result is P4; with P and P3 it is P2; with no match
        /// at all it is P.
        /// </summary>
        private static string GetNewChoseName(string name)
        {
            if (!name.StartsWith("新建精选集"))
            {
                return name;
            }
            string newName = name;
            string[] choseNames = XmlHelper.GetAttributeArray(FManagerDatas.m_ChoseAlbumXMLManage.RootNode, XmlConstStringDefine.sChose_AlbumElement, XmlConstStringDefine.sChose_AlbumElement_NameAttribute);
            if (choseNames == null)
            {
                return newName;
            }
            List<int> list = new List<int>();
            foreach (string item in choseNames)
            {
                // Matching uses the whole given name, not only the prefix, and string.StartsWith
                // with no comparison argument is culture-sensitive.
                if (item.StartsWith(name))
                {
                    int id;
                    string tmp = item.Substring(name.Length);
                    if (string.IsNullOrEmpty(tmp))
                    {
                        id = 1;
                    }
                    else if (!int.TryParse(tmp, NumberStyles.Integer, null, out id))
                    {
                        // Tails that are not integers are skipped; int.TryParse with
                        // NumberStyles.Integer also accepts a sign and surrounding whitespace, so
                        // a tail such as -2 is kept as id -2 and only widens the search range
                        // below.
                        continue;
                    }
                    list.Add(id);
                }
            }
            if (list.Count == 0)
            {
                return newName;
            }
            list.Sort();
            int suffix = 0;
            // Scanning from 1 to Count+1 always finds a free value, because Count ids cannot fill
            // Count+1 slots, so suffix ends at 1 or more. Example: ids [1,2,3] give 4, and ids [2]
            // give 1.
            for (int i = 1; i <= list.Count + 1; i++)
            {
                if (!list.Contains(i))
                {
                    suffix = i;
                    break;
                }
            }
            newName = newName + suffix;
            return newName;
        }

        //删除精选集
        //guid:精选集的gid
        public static int DelChoseAlbum(string guid)
        {
            // Returns 1 on success, and 0 when the album is not found or its node cannot be
            // removed.
            XmlNode choseNode = FManagerDatas.m_ChoseAlbumXMLManage.GetChoseAlbumNodeByGuid(guid);
            if (choseNode == null)
            {
                return 0;
            }
            // int.Parse throws when the album's sync-state attribute is missing or not numeric;
            // InitChoseAlbumDataSource and MaintainChoseAlbumSynState write a default for the
            // missing case.
            int choseSyn = int.Parse(XmlHelper.GetAttributeValue(choseNode, XmlConstStringDefine.sChose_AlbumElement_SynStateAttribute));
            // Only an album with a state other than NetUnknown and a non-zero album id releases
            // its net album: the net album's icon and XML sync state go back to NetUnknown and its
            // linked chose guid is cleared, so it no longer names the deleted album.
            if (choseSyn != (int)SyncStatesEnum.NetUnknown)
            {
                //更改精选集对应网络相册的删除状态为为精选集删除的情况（ 应该只有“已同步”陕条件下）
                long albumID = PhoebeGlobalUtil.StringToLong(GetChoseAlbumNodeAttribute(guid, XmlConstStringDefine.sChose_AlbumElement_AlbumIDAttribute));
                if (albumID != 0)
                {
                    FManagerDatas.s_NetAlbumDataSource.ModiryNetAlbumSynIcon(albumID, (int)SyncStatesEnum.NetUnknown);
                    FManagerDatas.m_NetAlbumXMLManage.ModifyNetAlbumAttributeValueByAlbumID(albumID.ToString(), XmlConstStringDefine.sNet_AlbumElement_SynStateAttribute, ((int)SyncStatesEnum.NetUnknown).ToString());
                    FManagerDatas.m_NetAlbumXMLManage.ModifyNetAlbumAttributeValueByAlbumID(albumID.ToString(), XmlConstStringDefine.sNet_AlbumElement_SynChoseGuidAttribute, "");
                }
            }


            // The net album has already been released at this point, so if this delete fails and 0
            // is returned, those net-album changes stay in place.
            if (!XmlHelper.DeleteNode(FManagerDatas.m_ChoseAlbumXMLManage.RootNode, choseNode))
            {
                return 0;
            }
            // The data-source entry is removed only after the XML node is gone.
            FManagerDatas.s_ChoseAlbumDataSource.Remove(FManagerDatas.s_ChoseAlbumDataSource.FindeChoseAlbumDataInfo(guid));

            // When the right-hand list currently shows this album, it is emptied and reset to no
            // album (empty ID, AlbumType.Invalid), here on the calling thread rather than through
            // Invoke_s.
            if (FManagerDatas.s_lstPhotosShow.ID == guid.ToString())
            {
                FManagerDatas.s_lstPhotosShow.RemoveAll(new PhoebeGlobal.CleanPhotosShowArgs(false));
                FManagerDatas.s_lstPhotosShow.ID = "";
                FManagerDatas.s_lstPhotosShow.AlbumType = PhoebeGlobal.AlbumType.Invalid;
            }
            return 1;
        }
        /// <summary>
        /// 展示精选集
        /// </summary>
        /// <param name="guid"></param>
        public static void ShowChoseAlbum(string guid)
        {
            // Rebuilds the right-hand list from the album's file paths. The list is cleared first,
            // so an unknown guid or an album without files leaves it empty.
            string[] filePaths = GetChoseFileNodeAttributeArray(guid, XmlConstStringDefine.sChose_FileElement_FullPathAttribute);
            FManagerDatas.s_lstPhotosShow.RemoveAll(new PhoebeGlobal.CleanPhotosShowArgs(false));
            if (filePaths == null)
            {
                return;
            }
            foreach (string filePath in filePaths)
            {
                // Files missing on disk are dropped from the album as they are met, through
                // DelChoseFileNode, which also lowers the data-source file count; the loop runs
                // over the string array read beforehand, so removing nodes does not disturb it.
                if (!File.Exists(filePath))
                {
                    DelChoseFileNode(guid, filePath);
                }
                else
                {
                    // The file's sync state is looked up by path alone, not by album guid.
                    int synState = PhoebeGlobalUtil.StringToInt(GetChoseFileNodeAttribute(filePath, XmlConstStringDefine.sChose_FileElement_SynStateAttribute));
                    RightShowPhoto temp = new RightShowPhoto(filePath, synState, PhoebeGlobal.AlbumType.Chosee);
                    // A cached thumbnail path is reused when one exists; otherwise a thumbnail is
                    // generated at FileManager.s_DecoderHeight, and its path is stored on the
                    // photo.
                    string thumbPath = PhoebeGlobalThumbNailManager.GetThumbnailCachePath(filePath);
                    if (string.IsNullOrEmpty(thumbPath))
                    {
                        thumbPath = PhoebeGlobalThumbNailManager.SaveThumbnailData(temp.PhotoProperty.FilePath, FileManager.s_DecoderHeight, true, true, true);
                    }
                    temp.PhotoProperty.ThumbnailDataFileProperty = thumbPath;
                    FManagerDatas.s_lstPhotosShow.AddPhoto(temp);
                }
            }
        }

        /// <summary>
        /// 编辑精选集
        /// </summary>
        /// <param name="guid"></param>
        public static void EditChoseAlbum(string guid)
        {
            // Marks the first data-source entry with this guid as editable; the XML is not
            // changed, and an unknown guid does nothing.
            foreach (ChoseAlbumDataInfo info in FManagerDatas.s_ChoseAlbumDataSource)
            {
                if (info.ChoseAlbumGuid == guid)
                {
                    info.Editable = true;
                    break;
                }
            }
        }
        /// <summary>
        /// 锁定精选集
        /// </summary>
        /// <param name="guid"></param>
        public static void LockChoseAlbum(string guid)
        {
            // Clears Editable on the first entry with this guid; it touches neither IsLocked nor
            // the XML, and an unknown guid does nothing.
            foreach (ChoseAlbumDataInfo info in FManagerDatas.s_ChoseAlbumDataSource)
            {
                if (info.ChoseAlbumGuid == guid)
                {
                    info.Editable = false;
                    break;
                }
            }
        }
        //修改精选集名字
        /*
         * return = 1 表成功
         * return = 0 表失败
         */
        public static int ModifyChoseAlbumName(string guid, string newName)
        {
            // The data-source name changes only after the XML rename succeeds, so a refused rename
            // leaves both sides as they were.
            if (!ChangeChoseAlbumName(guid, newName))
            {
                return 0;
            }
            FManagerDatas.s_ChoseAlbumDataSource.FindeChoseAlbumDataInfo(guid).ChoseAlbumNameProperty = newName;
            return 1;
        }

        /// <summary>
        /// Returns true when the node already has this name. It returns false when the guid is
        /// unknown, when another album already uses the name (exact, case-sensitive comparison), or
        /// when setting the attribute fails. Example: with albums A and B, renaming B to A returns
        /// false, and renaming A to A returns true without any write.
        /// </summary>
        private static bool ChangeChoseAlbumName(string choseAlbumGuid, string newName)
        {
            bool retStatus = false;
            XmlNode modifyNode = XmlHelper.GetNode(FManagerDatas.m_ChoseAlbumXMLManage.RootNode, XmlConstStringDefine.sChose_AlbumElement, XmlConstStringDefine.sChose_AlbumElement_GuidAttribute, choseAlbumGuid.ToString());

            if (modifyNode != null)
            {
                if (XmlHelper.GetAttributeValue(modifyNode, XmlConstStringDefine.sChose_AlbumElement_NameAttribute) == newName)
                {
                    return true;
                }
                // Only albums with a different guid are checked, so an album never conflicts with
                // its own current name.
                XmlNodeList otherAlbumNodes = XmlHelper.GetExcludeNodeList(FManagerDatas.m_ChoseAlbumXMLManage.RootNode, XmlConstStringDefine.sChose_AlbumElement, XmlConstStringDefine.sChose_AlbumElement_GuidAttribute, choseAlbumGuid.ToString());
                bool isExist = false;
                foreach (XmlNode temp in otherAlbumNodes)
                {
                    if (XmlHelper.GetAttributeValue(temp, XmlConstStringDefine.sChose_AlbumElement_NameAttribute) == newName)
                    {
                        isExist = true;
                        break;
                    }
                }
                if (!isExist)
                {
                    if (XmlHelper.SetAttributeValue(modifyNode, XmlConstStringDefine.sChose_AlbumElement_NameAttribute, newName))
                    {
                        retStatus = true;
                    }
                }
            }
            return retStatus;
        }

        #region 精选集相关

        /// <summary>
        /// 获取精选集节点的属性
        /// </summary>
        /// <param name="guid">精选集的guid</param>
        /// <param name="attributeName">属性名</param>
        /// <returns></returns>
        public static string GetChoseAlbumNodeAttribute(string guid, string attributeName)
        {
            // Reads one album attribute by guid through the manager; DelChoseAlbum and
            // DelChoseFileNode use it to fetch the album id.
            return FManagerDatas.m_ChoseAlbumXMLManage.GetChoseAlbumNodeAttribute(guid, attributeName);
        }

        /// <summary>
        /// 修改精选集节点属性值
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="attributeName"></param>
        /// <param name="sValue"></param>
        /// <returns></returns>
        public static bool ModifyChoseAlbumNodeAttribute(string guid, string attributeName, string sValue)
        {
            // Writes one album attribute through the manager and passes its result back unchanged;
            // the data source is not updated.
            return FManagerDatas.m_ChoseAlbumXMLManage.ModifyChoseAlbumNodeAttribute(guid, attributeName, sValue);
        }
        #endregion

        //获取某个精选集的图片的个数
        public static int GetFileCountByChoseGuid(string choseGuid)
        {
            // Counts every child node of the album element as a file, and returns 0 for an unknown
            // guid.
            XmlNode node = FManagerDatas.m_ChoseAlbumXMLManage.GetChoseAlbumNodeByGuid(choseGuid);
            if (node != null)
            {
                return node.ChildNodes.Count;
            }
            return 0;
        }

        /// <summary>
        /// 修改某个精选集数据源中的图片个数
        /// </summary>
        /// <param name="choseGuid"></param>
        /// <param name="count"></param>
        public static void ModifyFileCountByChoseGuid(string choseGuid, int count)
        {
            // Sets the file count held by the data source; it neither reads nor changes the XML.
            FManagerDatas.s_ChoseAlbumDataSource.ModifyChoseAlbumFileCount(choseGuid, count);
        }

        /// <summary>
        /// 添加精选集文件节点
        /// </summary>
        /// <param name="guid">精选集guid</param>
        /// <param name="fullPath">要添加相片的完整路径</param>
        /// <param name="IsAddToRight">是否添加右侧显示对象</param>
        /// <returns></returns>
        public static int AddChoseFileNode(string guid, string fullPath, bool IsAddToRight)
        {
            // Returns 1 when the file node is added, and 0 when the album is missing from the data
            // source or from the XML, or when the node cannot be created.
            ChoseAlbumDataInfo chosedata = FManagerDatas.s_ChoseAlbumDataSource.FindeChoseAlbumDataInfo(guid);
            if (chosedata == null)
            {
                return 0;
            }

            //修改XML
            XmlNode node = FManagerDatas.m_ChoseAlbumXMLManage.GetChoseAlbumNodeByGuid(guid);
            if (node != null)
            {
                XmlNode newFileNode;
                // Any result other than s_Success counts as failure, and 0 is returned before the
                // data source is touched.
                if (XmlHelper.AddNode(node,XmlConstStringDefine.sChose_AlbumElement_GuidAttribute,
                    XmlConstStringDefine.sChose_FileElement, XmlConstStringDefine.sChose_FileElement_FullPathAttribute, fullPath, out newFileNode) != XmlOperationResults.s_Success)
                {
                    return 0;
                }
                if (newFileNode != null)
                {
                    // The new file starts unlinked, with photo id "0" and a NetUnknown sync state,
                    // and with a checksum of its current content from
                    // SynCommonUtil.GetChecksumOfFile.
                    XmlHelper.CreateAttribute(newFileNode, XmlConstStringDefine.sChose_FileElement_NameAttribute, System.IO.Path.GetFileName(fullPath));
                    XmlHelper.CreateAttribute(newFileNode, XmlConstStringDefine.sChose_FileElement_FullPathAttribute, fullPath);
                    XmlHelper.CreateAttribute(newFileNode, XmlConstStringDefine.sChose_FileElement_PhotoIDAttribute, "0");
                    XmlHelper.CreateAttribute(newFileNode, XmlConstStringDefine.sChose_FileElement_SynStateAttribute, ((int)SyncStatesEnum.NetUnknown).ToString());
                    XmlHelper.CreateAttribute(newFileNode, XmlConstStringDefine.sChose_FileElement_SynChecksumAttribute, SynCommonUtil.GetChecksumOfFile(fullPath));
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }

            //修改数据源
            chosedata.FilesCountProperty++;
            //如果正在显示则添加到右侧PhotoList
            if (IsAddToRight && FManagerDatas.s_lstPhotosShow.ID == guid.ToString())
            {
                // The thumbnail is found or generated on the calling thread, and only the
                // insertion into the shown list is passed to Invoke_s; this path needs
                // Application.Current to be set, because its Dispatcher is read directly.
                string thumbPath = PhoebeGlobalThumbNailManager.GetThumbnailCachePath(fullPath);
                if (string.IsNullOrEmpty(thumbPath))
                {
                    thumbPath = PhoebeGlobalThumbNailManager.SaveThumbnailData(fullPath, FileManager.s_DecoderHeight, true, true, true);
                }
                PhoebeGlobalUtil.Invoke_s(Application.Current.Dispatcher, DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    FManagerDatas.s_lstPhotosShow.AddPhoto(new RightShowPhoto(fullPath, PhoebeGlobal.AlbumType.Chosee, thumbPath));
                }));
            }
            return 1;
        }

        /// <summary>
        /// Removes one file node, found by album guid and full path, and returns 1; it returns 0
        /// when the album or the file node is not found or the delete fails.
        /// </summary>
        public static int DelChoseFileNode(string guid, string filePath)
        {
            XmlNode choseNode = FManagerDatas.m_ChoseAlbumXMLManage.GetChoseAlbumNodeByGuid(guid);
            if (choseNode == null)
            {
                return 0;
            }
            XmlNode fileNode = FManagerDatas.m_ChoseAlbumXMLManage.GetFileNodeByGuidAndFileFullPath(guid, filePath);
            if (fileNode == null)
            {
                return 0;
            }
            // The photo id used below is read from this same fileNode after the delete call.
            if (!XmlHelper.DeleteNode(choseNode, fileNode))
            {
                return 0;
            }

            //修改网络相册XML中已同步相片的同步状态
            long albumID = PhoebeGlobalUtil.StringToLong(GetChoseAlbumNodeAttribute(guid, XmlConstStringDefine.sChose_AlbumElement_AlbumIDAttribute));
            // Only when the album has an album id above 0 and the file has a non-empty photo id is
            // that net photo's sync state set back to NetUnknown; the photo is found by photo id
            // alone, and the text "0" also counts as non-empty.
            if (albumID > 0)
            {
                string photoIDString = XmlHelper.GetAttributeValue(fileNode, XmlConstStringDefine.sChose_FileElement_PhotoIDAttribute);
                if (!string.IsNullOrEmpty(photoIDString) && !string.IsNullOrEmpty(photoIDString))
                {
                    FManagerDatas.m_NetAlbumXMLManage.ModifyPhotoAttributeValueByPhotoID(photoIDString, XmlConstStringDefine.sNet_PhotoElement_SynStateAttribute, ((int)SyncStatesEnum.NetUnknown).ToString());
                }
            }

            //修改数据源
            ChoseAlbumDataInfo data = FManagerDatas.s_ChoseAlbumDataSource.FindeChoseAlbumDataInfo(guid);
            // The count is lowered only if the data source still holds the album.
            if (data != null)
            {
                data.FilesCountProperty--;
            }

            //如果正在显示中则删除右侧PhotoList中对应图片
            if (FManagerDatas.s_lstPhotosShow.ID == guid.ToString())
            {
                // As in AddChoseFileNode, the shown list is changed through Invoke_s, and only
                // when it displays this album.
                PhoebeGlobalUtil.Invoke_s(Application.Current.Dispatcher, DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    FManagerDatas.s_lstPhotosShow.DeletePhotoByFullPath(filePath);
                }));
            }
            return 1;
        }

        public static string GetChoseFileNodeAttribute(string filePath, string attributeName)
        {
            // Looks up the file by full path alone, without an album guid.
            return FManagerDatas.m_ChoseAlbumXMLManage.GetChoseFileNodeAttribute(filePath, attributeName);
        }

        /// <summary>
        /// 获取相应精选集的子节点指定属性的集合
        /// </summary>
        /// <param name="choseGuid"></param>
        /// <param name="attributeName"></param>
        /// <returns></returns>
        public static string[] GetChoseFileNodeAttributeArray(string choseGuid, string attributeName)
        {
            // Returns null both for an unknown guid and when the manager returns no attribute
            // array.
            XmlNode choseAlbumNode = FManagerDatas.m_ChoseAlbumXMLManage.GetChoseAlbumNodeByGuid(choseGuid);
            if (choseAlbumNode != null)
            {
                string[] attributes = XmlHelper.GetAttributeArray(choseAlbumNode, XmlConstStringDefine.sChose_FileElement, attributeName);
                if (attributes != null)
                {
                    return attributes;
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// 获取相应精选集的子节点指定属性的集合
        /// </summary>
        /// <param name="choseGuid"></param>
        /// <param name="attributeName"></param>
        /// <returns></returns>
        public static ArrayList GetChoseFileNodeAttributeList(string choseGuid, string attributeName)
        {
            // Same data as GetChoseFileNodeAttributeArray, but taken as an ArrayList straight from
            // the manager.
            return FManagerDatas.m_ChoseAlbumXMLManage.GetChoseFileNodeAttriuteList(choseGuid, attributeName);
        }

        /// <summary>
        /// 修改FileNode的状态属性
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="filePath"></param>
        /// <param name="photoID"></param>
        /// <param name="syn"></param>
        public static void ModifyChoseFileNodeSyn(string guid, string filePath, long photoID, SyncStatesEnum syn)
        {
            // Selects the file by album guid and path; the data source is not touched.
            FManagerDatas.m_ChoseAlbumXMLManage.ModifyChoseFileNodeSyn(guid, filePath, photoID, syn);
        }

        /// <summary>
        /// Same as the overload above, but the file is selected by photo id instead of by path.
        /// </summary>
        public static void ModifyChoseFileNodeSyn(string guid, long photoID, SyncStatesEnum syn)
        {
            FManagerDatas.m_ChoseAlbumXMLManage.ModifyChoseFileNodeSyn(guid, photoID, syn);
        }


        /// <summary>
        /// 修改精选集节点的同步属性
        /// </summary>
        /// <param name="choseGuid"></param>
        /// <param name="albumID"></param>
        /// <param name="synState"></param>
        public static void ModifyChoseAlbumNodeSyn(string choseGuid, long albumID,SyncStatesEnum synState, bool IsModifyAlbumID)
        {
            // The data-source state follows only when the manager reports that the XML change
            // succeeded.
            if (FManagerDatas.m_ChoseAlbumXMLManage.ModifyChoseAlbumNodeSyn(choseGuid, albumID, synState, IsModifyAlbumID))
            {
                FManagerDatas.s_ChoseAlbumDataSource.ModifyChoseAlbumNodeSyn(choseGuid, (int)synState);
            }
        }


        #region 同步相关

        /// <summary>
        /// 获取精选集中需修改的图片列表（已同步、已修改）
        /// </summary>
        /// <param name="choseGuid"></param>
        /// <returns></returns>
        public static List<string> GetModifyFileListChoseSynToNet(string choseGuid, out List<long> photoIDs)
        {
            // The manager fills photoIDs alongside the returned path list.
            return FManagerDatas.m_ChoseAlbumXMLManage.GetModifyFileListChoseSynToNet(choseGuid, out photoIDs);
        }

        /// <summary>
        /// 获取精选集中需添加的图片列表（状态为NetUnknown）
        /// </summary>
        /// <param name="choseGuid"></param>
        /// <returns></returns>
        public static ArrayList GetAddFileListChoseSynToNet(string choseGuid)
        {
            // Collects the full paths of files whose state is still NetUnknown; an unknown guid or
            // an album without children yields an empty list, not null.
            ArrayList pathList = new ArrayList();
            XmlNode node = FManagerDatas.m_ChoseAlbumXMLManage.GetChoseAlbumNodeByGuid(choseGuid);
            if (node != null)
            {
                if (node.HasChildNodes)
                {
                    string synState;
                    foreach (XmlNode fileNode in node.ChildNodes)
                    {
                        synState = XmlHelper.GetAttributeValue(fileNode, XmlConstStringDefine.sChose_FileElement_SynStateAttribute);
                        // Reading also repairs the XML: a file without a sync state is stored as
                        // NetUnknown and then collected.
                        if (string.IsNullOrEmpty(synState))
                        {
                            synState = ((int)SyncStatesEnum.NetUnknown).ToString();
                            XmlHelper.SetAttributeValue(fileNode, XmlConstStringDefine.sChose_FileElement_SynStateAttribute, synState);
                        }
                        // The test compares text, so it matches only the exact string form of the
                        // NetUnknown value.
                        if (synState == ((int)SyncStatesEnum.NetUnknown).ToString())
                        {
                            pathList.Add(XmlHelper.GetAttributeValue(fileNode, XmlConstStringDefine.sChose_FileElement_FullPathAttribute));
                        }
                    }
                }
            }
            return pathList;
        }

        /// <summary>
        /// 获取精选集中在网络相册中需要删除的照片的ID列表
        /// </summary>
        /// <param name="choseGuid"></param>
        /// <param name="albumID"></param>
        /// <returns></returns>
        public static ArrayList GetDelFileListChoseSynToNet(string choseGuid, long albumID)
        {
            // Returns, as longs, the net photo ids that the net album holds but no chose file
            // references. Example: chose ids "11","12" and net photos 11,12,13 give [13]. It
            // returns null when the net album is unknown or has no photos, so callers must tell
            // null from an empty list.
            ArrayList t_photoIDs = GetChoseFileNodeAttributeList(choseGuid, XmlConstStringDefine.sChose_FileElement_PhotoIDAttribute);
            List<string> t_photoIDStrings = new List<string>();
            ArrayList delPhotoIDs = new ArrayList();
            XmlNode netAlbumNode = FManagerDatas.m_NetAlbumXMLManage.GetNetAlbumNodeByAlbumID(albumID.ToString());
            if (netAlbumNode == null)
            {
                return null;
            }
            if (netAlbumNode.HasChildNodes)
            {
                foreach (XmlNode photoNode in netAlbumNode.ChildNodes)
                {
                    t_photoIDStrings.Add(XmlHelper.GetAttributeValue(photoNode, XmlConstStringDefine.sNet_PhotoElement_PhotoIDAttribute));
                }
            }
            if (t_photoIDStrings.Count <= 0)
            {
                return null;
            }
            foreach (string t_photoID in t_photoIDStrings)
            {
                // ArrayList.Contains uses Equals, so a net id is kept out of the result only when
                // some chose value equals that same id string.
                if (!t_photoIDs.Contains(t_photoID))
                {
                    delPhotoIDs.Add(PhoebeGlobalUtil.StringToLong(t_photoID));
                }
            }
            return delPhotoIDs;
        }

        /// <summary>
        /// The reverse of GetDelFileListChoseSynToNet: returns the full paths of chose files whose
        /// photo id is empty or absent from the net album. It returns an empty list, never null,
        /// when the album or net album is unknown or the net album has no photos. Example: with net
        /// photos 11 and 12, files with ids 11, "0" and none give the paths of the last two.
        /// </summary>
        public static List<string> GetDeleteChoseFileList(string choseGuid, long albumID)
        {
            List<string> deleteList = new List<string>();
            XmlNode choseNode = FManagerDatas.m_ChoseAlbumXMLManage.GetChoseAlbumNodeByGuid(choseGuid);
            if (choseNode == null)
            {
                return deleteList;
            }
            XmlNodeList list = choseNode.ChildNodes;
            XmlNode netNode = FManagerDatas.m_NetAlbumXMLManage.GetNetAlbumNodeByAlbumID(albumID.ToString());
            List<string> netPhotoIDList = new List<string>();
            if (netNode == null)
            {
                return deleteList;
            }
            if (!netNode.HasChildNodes)
            {
                return deleteList;
            }
            foreach (XmlNode netPhoto in netNode.ChildNodes)
            {
                netPhotoIDList.Add(XmlHelper.GetAttributeValue(netPhoto, XmlConstStringDefine.sNet_PhotoElement_PhotoIDAttribute));
            }
            string photoid = "";
            foreach (XmlNode fileNode in list)
            {
                photoid = XmlHelper.GetAttributeValue(fileNode, XmlConstStringDefine.sChose_FileElement_PhotoIDAttribute);
                if (string.IsNullOrEmpty(photoid))
                {
                    deleteList.Add(XmlHelper.GetAttributeValue(fileNode, XmlConstStringDefine.sChose_FileElement_FullPathAttribute));
                }
                else if (!netPhotoIDList.Contains(photoid))
                {
                    deleteList.Add(XmlHelper.GetAttributeValue(fileNode, XmlConstStringDefine.sChose_FileElement_FullPathAttribute));
                }
            }
            return deleteList;
        }

        #endregion


        /// <summary>
        /// 修改精选集和精选集包含的所有文件的同步状态
        /// </summary>
        /// <param name="IsModifyAllFile"></param>
        /// <param name="choseGuid"></param>
        /// <param name="syn"></param>
        public static void ModifyChoseAndAllFileSyn(string choseGuid, bool IsModifyAllFile, SyncStatesEnum syn)
        {
            // Passes straight to the manager; the data-source sync state is not updated here.
            FManagerDatas.m_ChoseAlbumXMLManage.ModifyChoseAndAllFileSyn(choseGuid, IsModifyAllFile, syn);
        }

        /// <summary>
        /// 根据相片ID删除精选集中相片XML节点和精选集目录下的指定文件
        /// </summary>
        /// <param name="photoIDList"></param>
        /// <param name="choseGuidStr"></param>
        public static void DeleteChoseFilesByPhotoIDs(string photoIDList, string choseGuidStr, bool IsDeleteFileFromDisk)
        {
            // photoIDList is passed as a single string; how it is split, and whether files leave
            // the disk, is handled by the manager.
            FManagerDatas.m_ChoseAlbumXMLManage.DeleteChoseFilesByPhotoIDs(photoIDList, choseGuidStr, IsDeleteFileFromDisk);
        }

        /// <summary>
        /// 根据相片文件路径设置其相片ID
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="photoID"></param>
        public static void ModifyChosePhotoIDByFilePath(string filePath, long photoID)
        {
            // Sets the photo id of the file node found by path alone.
            FManagerDatas.m_ChoseAlbumXMLManage.ModifyChoseFileNodeAttribute(filePath, XmlConstStringDefine.sChose_FileElement_PhotoIDAttribute, photoID.ToString());
        }

        public static void ModifyChoseFileSynByFilePath(string filePath, int syn, bool IsCreateSum)
        {
            // The file is found by path alone across albums; the sync state is written as the raw
            // int, and the checksum is recomputed from the current file only when IsCreateSum is
            // true. An unknown path does nothing.
            XmlNode node = FManagerDatas.m_ChoseAlbumXMLManage.GetFileNodeByFileFullPath(filePath);
            if (node != null)
            {
                XmlHelper.SetAttributeValue(node, XmlConstStringDefine.sChose_FileElement_SynStateAttribute, syn.ToString());
                if (IsCreateSum)
                {
                    XmlHelper.SetAttributeValue(node, XmlConstStringDefine.sChose_FileElement_SynChecksumAttribute, SynCommonUtil.GetChecksumOfFile(filePath));
                }
            }
        }

        /// <summary>
        /// 修改精选集节点属性
        /// </summary>
        /// <param name="choseGuid"></param>
        /// <param name="albumID"></param>
        /// <param name="photoIDList"></param>
        /// <param name="fileList"></param>
        /// <param name="syn"></param>
        /// <param name="IsPhotoList"></param>
        public static void ModifyChoseAlbumNodeSyn(string choseGuid, long albumID, string photoIDList, string fileList, SyncStatesEnum syn, bool IsPhotoList)
        {
            // Unlike the four-argument overload, this one updates the data source after the
            // manager call whatever the outcome of that call.
            FManagerDatas.m_ChoseAlbumXMLManage.ModifyChoseAlbumNodeSyn(choseGuid, albumID, photoIDList, fileList, syn, IsPhotoList);
            FManagerDatas.s_ChoseAlbumDataSource.ModifyChoseAlbumNodeSyn(choseGuid, (int)syn);
        }

        public static void MaintainChoseAlbumSynState(string choseGuid)
        {
            // Locking on choseObject makes concurrent calls of this method run one at a time; no
            // other method here takes this lock.
            lock (choseObject)
            {
                XmlNode choseNode = null;
                // Returns without change for an empty guid, for an album missing from the data
                // source or from the XML, for an empty album id, or for an id that makes
                // StringToLong throw.
                if (string.IsNullOrEmpty(choseGuid))
                {
                    return;
                }
                ChoseAlbumDataInfo data = FManagerDatas.s_ChoseAlbumDataSource.FindeChoseAlbumDataInfo(choseGuid);
                if (data == null)
                {
                    return;
                }
                choseNode = FManagerDatas.m_ChoseAlbumXMLManage.GetChoseAlbumNodeByGuid(choseGuid);
                if (choseNode == null)
                {
                    return;
                }
                string sSynAttribute = XmlHelper.GetAttributeValue(choseNode, XmlConstStringDefine.sChose_AlbumElement_SynStateAttribute);
                // The repair of a missing state happens before the album-id check, so it is
                // written even when the method then returns early.
                if (string.IsNullOrEmpty(sSynAttribute))
                {
                    sSynAttribute = ((int)SyncStatesEnum.NetUnknown).ToString();
                    XmlHelper.SetAttributeValue(choseNode, XmlConstStringDefine.sChose_AlbumElement_SynStateAttribute, sSynAttribute);
                }
                string albumIDstring = XmlHelper.GetAttributeValue(choseNode, XmlConstStringDefine.sChose_AlbumElement_AlbumIDAttribute);
                if (string.IsNullOrEmpty(albumIDstring))
                {
                    return;
                }

                long albumID;
                try
                {
                    albumID = PhoebeGlobalUtil.StringToLong(albumIDstring);
                }
                catch (System.Exception ex)
                {
                    return;
                }
                // Album id 0 means unlinked: the album and every file are set to NetUnknown, which
                // also writes "0" as album id and photo ids.
                if (albumID == 0)
                {
                    SetChoseAlbumSyn(choseNode, data, (int)SyncStatesEnum.NetUnknown, true);
                    return;
                }
                SyncStatesEnum syn = SyncStatesEnum.NeverSyn;
                // With no net-album document loaded, the state comes from file checksums through
                // FileSynByCheckSum, starting from the stored state; an album without files keeps
                // its stored state.
                if (FManagerDatas.m_NetAlbumXMLManage.GetNetAlbumDocument() == null)
                {
                    if (!choseNode.HasChildNodes)
                    {
                        return;
                    }
                    syn = SynCommonUtil.FileSynByCheckSum(choseNode.ChildNodes, choseGuid, PhoebeGlobal.AlbumType.Chosee, int.Parse(sSynAttribute));
                }
                else
                {
                    // With a document loaded, a net album that no longer exists, or that names no
                    // linked chose guid, unlinks this album and all its files; in the second case
                    // the net album's own sync state is also reset to NetUnknown.
                    XmlNode netNode = FManagerDatas.m_NetAlbumXMLManage.GetNetAlbumNodeByAlbumID(albumID.ToString());
                    if (netNode == null)
                    {
                        SetChoseAlbumSyn(choseNode, data, (int)SyncStatesEnum.NetUnknown, true);
                        return;
                    }
                    if (string.IsNullOrEmpty(XmlHelper.GetAttributeValue(netNode, XmlConstStringDefine.sNet_AlbumElement_SynChoseGuidAttribute)))
                    {
                        int t_syn = (int)SyncStatesEnum.NetUnknown;
                        XmlHelper.SetAttributeValue(netNode, XmlConstStringDefine.sNet_AlbumElement_SynStateAttribute, t_syn.ToString());
                        SetChoseAlbumSyn(choseNode, data, t_syn, true);
                        return;
                    }
                    // Otherwise CompareSyn derives the state from this album's node and the net
                    // album with this id.
                    syn = SynCommonUtil.CompareSyn(choseNode, albumID, NetSynTo.Chose, choseGuid);
                }
                // The computed state is written only to the album node and the data source; file
                // nodes keep their own states here.
                SetChoseAlbumSyn(choseNode, data, (int)syn, false);
            }
        }

        /// <summary>
        /// Writes syn to the album node and the data-source entry, and NetUnknown also resets the
        /// album id to "0". When IsSetSubFileSyn is true, every child gets the same state and, for
        /// NetUnknown, photo id "0", so the next MaintainChoseAlbumSynState call takes the
        /// album-id-0 branch.
        /// </summary>
        private static void SetChoseAlbumSyn(XmlNode choseAlbumNode, ChoseAlbumDataInfo choseData, int syn, bool IsSetSubFileSyn)
        {
            XmlHelper.SetAttributeValue(choseAlbumNode, XmlConstStringDefine.sChose_AlbumElement_SynStateAttribute, syn.ToString());
            if (syn == (int)SyncStatesEnum.NetUnknown)
            {
                XmlHelper.SetAttributeValue(choseAlbumNode, XmlConstStringDefine.sChose_AlbumElement_AlbumIDAttribute, "0");
            }
            choseData.SyncStateProperty = syn;

            if (IsSetSubFileSyn)
            {
                foreach (XmlNode node in choseAlbumNode.ChildNodes)
                {
                    XmlHelper.SetAttributeValue(node, XmlConstStringDefine.sChose_FileElement_SynStateAttribute, syn.ToString());
                    if (syn == (int)SyncStatesEnum.NetUnknown)
                    {
                        XmlHelper.SetAttributeValue(node, XmlConstStringDefine.sChose_FileElement_PhotoIDAttribute, "0");
                    }
                }
            }
        }

        /// <summary>
        /// Lock object used only by MaintainChoseAlbumSynState.
        /// </summary>
        private static readonly object choseObject = new object();

        /// <summary>
        /// Adds a file node that already carries a photo id and a sync state; an empty guid or
        /// path, an unknown album, or a failed AddNode leaves everything unchanged.
        /// </summary>
        public static void AddChoseFileNodeBySyn(string choseGuid, long photoID, string photoPath, SyncStatesEnum SynState)
        {
            if (string.IsNullOrEmpty(choseGuid) || string.IsNullOrEmpty(photoPath))
            {
                return;
            }
            XmlNode choseNode = FManagerDatas.m_ChoseAlbumXMLManage.GetChoseAlbumNodeByGuid(choseGuid);
            if (choseNode != null)
            {
                XmlNode newFileNode;
                // This AddNode overload takes no guid attribute name, unlike the call in
                // AddChoseFileNode.
                if (XmlHelper.AddNode(choseNode, XmlConstStringDefine.sChose_FileElement,
                    XmlConstStringDefine.sChose_FileElement_FullPathAttribute, photoPath, out newFileNode) != XmlOperationResults.s_Success)
                {
                    return;
                }
                if (newFileNode != null)
                {
                    string fileName = "";
                    try
                    {
                        // Path.GetFileName throws on some malformed paths; the exception is
                        // dropped and the fallback below takes the text after the last backslash.
                        // Example: C:\pics\a.jpg yields a.jpg, while a path whose only backslash
                        // is at index 0 yields an empty name.
                        fileName = System.IO.Path.GetFileName(photoPath);
                    }
                    catch (System.Exception ex)
                    {
                    }
                    if (string.IsNullOrEmpty(fileName))
                    {
                        int index = photoPath.LastIndexOf('\\');
                        if (index > 0)
                        {
                            fileName = photoPath.Substring(index + 1);
                        }
                    }
                    XmlHelper.CreateAttribute(newFileNode, XmlConstStringDefine.sChose_FileElement_NameAttribute, fileName);
                    XmlHelper.CreateAttribute(newFileNode, XmlConstStringDefine.sChose_FileElement_FullPathAttribute, photoPath);
                    XmlHelper.CreateAttribute(newFileNode, XmlConstStringDefine.sChose_FileElement_PhotoIDAttribute, photoID.ToString());
                    XmlHelper.CreateAttribute(newFileNode, XmlConstStringDefine.sChose_FileElement_SynStateAttribute, ((int)SynState).ToString());
                    XmlHelper.CreateAttribute(newFileNode, XmlConstStringDefine.sChose_FileElement_SynChecksumAttribute, SynCommonUtil.GetChecksumOfFile(photoPath));
                }
                // The file count is recounted from the XML children rather than incremented, and
                // the shown list is not updated here.
                FManagerDatas.s_ChoseAlbumDataSource.ModifyChoseAlbumFileCount(choseGuid, GetFileCountByChoseGuid(choseGuid));
            }
        }
    }
}
