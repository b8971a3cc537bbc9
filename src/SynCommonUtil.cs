/*
 * Works out sync states for the file nodes of a chose album, writing each file's SynState
 * attribute in place and returning a state for the whole album. CompareSyn first marks files whose
 * photo ID is absent from the stored net album as NetUnknown. It then passes the same nodes to
 * FileSynByCheckSum, which reclassifies each file by its photo ID and by comparing its stored
 * checksum with the MD5 of its current contents.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using Com.Zenvalor.Phoebe.PhoebeGlobal;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 同步状态的计算
    /// </summary>
    public static class SynCommonUtil
    {
        /// <summary>
        /// 文件内容的MD5校验和，文件不存在时为空
        /// </summary>
        public static string GetChecksumOfFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return string.Empty;
            }
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(filePath))
            {
                // Produces uppercase hex without dashes, 32 characters for the 16-byte hash;
                // BitConverter gives "0A-1F", which becomes "0A1F".
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "");
            }
        }

        /// <summary>
        /// 按校验和更新各文件的同步状态：没有照片ID的文件为NetUnknown，已同步但校验和变化的文件为
        /// FinSynToNet。所有文件都已同步且未修改时相册为CompletedSyn，否则为NotSyn。
        /// </summary>
        public static SyncStatesEnum FileSynByCheckSum(XmlNodeList fileNodes, string choseGuid, AlbumType albumType, int currentSyn)
        {
            bool allSynced = true;
            foreach (XmlNode fileNode in fileNodes)
            {
                string synState = XmlHelper.GetAttributeValue(fileNode, XmlConstStringDefine.sChose_FileElement_SynStateAttribute);
                // A photo ID that reads as 0 makes the file NetUnknown, whatever its stored state.
                if (PhoebeGlobalUtil.StringToLong(XmlHelper.GetAttributeValue(fileNode, XmlConstStringDefine.sChose_FileElement_PhotoIDAttribute)) == 0)
                {
                    synState = ((int)SyncStatesEnum.NetUnknown).ToString();
                }
                else if (synState == ((int)SyncStatesEnum.CompletedSyn).ToString()
                    && XmlHelper.GetAttributeValue(fileNode, XmlConstStringDefine.sChose_FileElement_SynChecksumAttribute)
                        != GetChecksumOfFile(XmlHelper.GetAttributeValue(fileNode, XmlConstStringDefine.sChose_FileElement_FullPathAttribute)))
                {
                    synState = ((int)SyncStatesEnum.FinSynToNet).ToString();
                }
                XmlHelper.SetAttributeValue(fileNode, XmlConstStringDefine.sChose_FileElement_SynStateAttribute, synState);
                if (synState != ((int)SyncStatesEnum.CompletedSyn).ToString())
                {
                    allSynced = false;
                }
            }
            // An empty node list leaves allSynced true and yields CompletedSyn; a single file in
            // any other state yields NotSyn.
            return allSynced ? SyncStatesEnum.CompletedSyn : SyncStatesEnum.NotSyn;
        }

        /// <summary>
        /// 与关联的网络相册比较：网络相册中没有其照片ID的文件重新为NetUnknown，其余按校验和计算
        /// </summary>
        public static SyncStatesEnum CompareSyn(XmlNode choseNode, long albumID, NetSynTo synTo, string choseGuid)
        {
            XmlNode netNode = FManagerDatas.m_NetAlbumXMLManage.GetNetAlbumNodeByAlbumID(albumID.ToString());
            // When the lookup yields null, an empty list is used, so every file is marked
            // NetUnknown below.
            ArrayList netPhotoIDs = XmlHelper.GetAttributeArrayList(netNode, XmlConstStringDefine.sNet_PhotoElement, XmlConstStringDefine.sNet_PhotoElement_PhotoIDAttribute) ?? new ArrayList();
            foreach (XmlNode fileNode in choseNode.ChildNodes)
            {
                // ArrayList.Contains uses Equals, so the attribute string must equal a list entry
                // exactly.
                if (!netPhotoIDs.Contains(XmlHelper.GetAttributeValue(fileNode, XmlConstStringDefine.sChose_FileElement_PhotoIDAttribute)))
                {
                    XmlHelper.SetAttributeValue(fileNode, XmlConstStringDefine.sChose_FileElement_SynStateAttribute, ((int)SyncStatesEnum.NetUnknown).ToString());
                }
            }
            // Files marked NetUnknown above are not CompletedSyn, so the pass below keeps them
            // NetUnknown and the album comes out NotSyn.
            return FileSynByCheckSum(choseNode.ChildNodes, choseGuid, AlbumType.Chosee,
                PhoebeGlobalUtil.StringToInt(XmlHelper.GetAttributeValue(choseNode, XmlConstStringDefine.sChose_AlbumElement_SynStateAttribute)));
        }
    }
}
