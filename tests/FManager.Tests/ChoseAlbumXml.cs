/*
 * Seeds album and file elements under a given parent through XmlHelper and turns sync states into
 * attribute text, so tests can build and read the store's XML without its own writers.
 */
using System.Xml;
using Com.Zenvalor.Phoebe.FManager;

namespace FManager.Tests
{
    /// <summary>
    /// Writes chosen-album and file nodes the way the library does.
    /// </summary>
    public static class ChoseAlbumXml
    {
        /// <summary>
        /// Adds the element to root and sets guid, name, album ID and sync state. It returns the
        /// new node so files can be added under it.
        /// </summary>
        public static XmlNode AddAlbum(XmlNode root, string guid, string name, string albumID, string syn)
        {
            XmlNode album = XmlHelper.AddNode(root, XmlConstStringDefine.sChose_AlbumElement);
            XmlHelper.SetAttributeValue(album, XmlConstStringDefine.sChose_AlbumElement_GuidAttribute, guid);
            XmlHelper.SetAttributeValue(album, XmlConstStringDefine.sChose_AlbumElement_NameAttribute, name);
            XmlHelper.SetAttributeValue(album, XmlConstStringDefine.sChose_AlbumElement_AlbumIDAttribute, albumID);
            XmlHelper.SetAttributeValue(album, XmlConstStringDefine.sChose_AlbumElement_SynStateAttribute, syn);
            return album;
        }

        /// <summary>
        /// Adds a file element under album with its full path, photo ID, sync state and checksum.
        /// The returned node can be changed directly in tests.
        /// </summary>
        public static XmlNode AddFile(XmlNode album, string fullPath, string photoID, string syn, string checksum)
        {
            XmlNode file = XmlHelper.AddNode(album, XmlConstStringDefine.sChose_FileElement);
            XmlHelper.SetAttributeValue(file, XmlConstStringDefine.sChose_FileElement_FullPathAttribute, fullPath);
            XmlHelper.SetAttributeValue(file, XmlConstStringDefine.sChose_FileElement_PhotoIDAttribute, photoID);
            XmlHelper.SetAttributeValue(file, XmlConstStringDefine.sChose_FileElement_SynStateAttribute, syn);
            XmlHelper.SetAttributeValue(file, XmlConstStringDefine.sChose_FileElement_SynChecksumAttribute, checksum);
            return file;
        }

        /// <summary>
        /// Casts the enum to int and formats it, so the attribute holds the numeric value, not the
        /// member name.
        /// </summary>
        public static string Syn(SyncStatesEnum state)
        {
            return ((int)state).ToString();
        }

        /// <summary>
        /// Reads an attribute through XmlHelper, the same reader the library uses.
        /// </summary>
        public static string Attr(XmlNode node, string name)
        {
            return XmlHelper.GetAttributeValue(node, name);
        }
    }
}
