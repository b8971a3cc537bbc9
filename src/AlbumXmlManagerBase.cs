/*
 * Base for the XML-backed stores. Derived classes load an XmlDocument into m_XmlDocument and set
 * m_RootNode, and this base reads and writes a Version attribute on that root through XmlHelper.
 * All instances of every derived class share one static lock object.
 */
using System.Xml;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// XML存储的基类：文档、根节点和版本
    /// </summary>
    public class AlbumXmlManagerBase
    {
        private const string s_sVersionAttribute = "Version";

        /// <summary>
        /// 所有实例共用的文件锁
        /// </summary>
        protected static object s_lockXmlFile = new object();

        protected XmlDocument m_XmlDocument;

        protected XmlNode m_RootNode;

        public AlbumXmlManagerBase()
        {
        }

        /// <summary>
        /// 根节点
        /// </summary>
        public XmlNode RootNode
        {
            get
            {
                return m_RootNode;
            }
        }

        /// <summary>
        /// 根节点上的版本，没有时为空
        /// </summary>
        public string GetXmlVersion()
        {
            // Reads the attribute from whatever root the derived class set; before a document is
            // loaded that root is still null.
            return XmlHelper.GetAttributeValue(m_RootNode, s_sVersionAttribute);
        }

        protected void SetXmlVersion(string version)
        {
            XmlHelper.SetAttributeValue(m_RootNode, s_sVersionAttribute, version);
        }
    }
}
