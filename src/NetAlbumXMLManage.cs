/*
 * XML store for the net-album file, in which net-album elements contain photo elements. The
 * constructor loads the file only if it exists and parses. The lookup methods search from RootNode
 * by element name plus an ID attribute, and the modify methods pass the node found straight to
 * XmlHelper.SetAttributeValue. Call GetNetAlbumDocument to tell whether a document is present.
 */
using System.IO;
using System.Xml;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 网络相册XML（NetAlbum.xml）：网络相册节点下为其照片节点
    /// </summary>
    public class NetAlbumXMLManage : AlbumXmlManagerBase
    {
        /// <summary>
        /// 文件存在时加载；不存在时没有文档
        /// </summary>
        public NetAlbumXMLManage()
            : base()
        {
            // When the file does not exist, both the document and the root stay null.
            if (File.Exists(XmlFilePathes.s_NetAlbumXmlPath))
            {
                m_XmlDocument = new XmlDocument();
                if (XmlHelper.LoadXmlDocument(m_XmlDocument, XmlFilePathes.s_NetAlbumXmlPath))
                {
                    m_RootNode = m_XmlDocument.DocumentElement;
                }
                else
                {
                    // When loading fails, the document is dropped, so GetNetAlbumDocument returns
                    // null and the root stays null rather than pointing into a partial document.
                    m_XmlDocument = null;
                }
            }
        }

        /// <summary>
        /// 网络相册文档，没有网络相册文件时为null
        /// </summary>
        public XmlDocument GetNetAlbumDocument()
        {
            return m_XmlDocument;
        }

        public XmlNode GetNetAlbumNodeByAlbumID(string albumID)
        {
            // Finds an album element whose album-ID attribute equals the given string, searching
            // from the root node.
            return XmlHelper.GetNode(RootNode, XmlConstStringDefine.sNet_AlbumElement, XmlConstStringDefine.sNet_AlbumElement_AlbumIDAttribute, albumID);
        }

        public void ModifyNetAlbumAttributeValueByAlbumID(string albumID, string attributeName, string value)
        {
            XmlHelper.SetAttributeValue(GetNetAlbumNodeByAlbumID(albumID), attributeName, value);
        }

        public XmlNode GetPhotoNodeByPhotoID(string photoID)
        {
            // Same lookup for photo elements, keyed by the photo-ID attribute as text.
            return XmlHelper.GetNode(RootNode, XmlConstStringDefine.sNet_PhotoElement, XmlConstStringDefine.sNet_PhotoElement_PhotoIDAttribute, photoID);
        }

        public void ModifyPhotoAttributeValueByPhotoID(string photoID, string attributeName, string value)
        {
            XmlHelper.SetAttributeValue(GetPhotoNodeByPhotoID(photoID), attributeName, value);
        }
    }
}
