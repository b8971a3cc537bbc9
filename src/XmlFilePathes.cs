using Com.Zenvalor.Phoebe.PhoebeGlobal;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// XML文件路径
    /// </summary>
    public static class XmlFilePathes
    {
        /// <summary>
        /// 精选集XML文件路径
        /// </summary>
        public static string s_ChoseAlbumXmlPath = PhoebeGlobalUtil.GetAppDataPath() + "\\" + XmlFileNames.m_sChoseAlbumFileName;

        /// <summary>
        /// 网络相册XML文件路径
        /// </summary>
        public static string s_NetAlbumXmlPath = PhoebeGlobalUtil.GetAppDataPath() + "\\" + XmlFileNames.m_sNetAlbumFileName;

        /// <summary>
        /// 打印工程XML文件路径
        /// </summary>
        public static string s_PrintPhotoXmlPath = PhoebeGlobalUtil.GetAppDataPath() + "\\" + XmlFileNames.m_sPrintPhotoFileName;
    }
}
