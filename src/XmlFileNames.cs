namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// XML文档名称静态文件
    /// </summary>
    public static class XmlFileNames
    {
        /// <summary>
        /// XML文件名：ChoseAlbumXML.xml
        /// </summary>
        public const string m_sChoseAlbumFileName = "ChoseAlbumXML.xml";

        /// <summary>
        /// XML文件名：LocalFolderXML.xml
        /// </summary>
        public const string m_sLocalFolderFileName = "LocalFolderXML.xml";

        /// <summary>
        /// XML文件名：NetAlbum.xml
        /// </summary>
        public const string m_sNetAlbumFileName = "NetAlbum.xml";

        /// <summary>
        /// XML文件名：TranJob.xml
        /// </summary>
        public const string m_sTranJobFileName = "TranJob.xml";

        /// <summary>
        /// XML文件名：PrintPhoto.xml
        /// </summary>
        public const string m_sPrintPhotoFileName = "PrintPhoto.xml";

        /// <summary>
        /// XML文件名：PaiPai.xml
        /// </summary>
        public const string m_sPaiPaiFileName = "PaiPai.xml";

        /// <summary>
        /// XML文件名：ShareUser.xml
        /// </summary>
        public const string m_sShareUserName = "ShareUser.xml";

        /// <summary>
        /// APP中XML文件名：FriendAlbum.xml
        /// </summary>
        public const string m_sFriendAlbumName = "FriendAlbum.xml";
    }
}
