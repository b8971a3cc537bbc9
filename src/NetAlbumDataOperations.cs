/*
 * Reads one attribute of a net photo from the shared net-album XML store, finding the photo node
 * by its ID written as a decimal string.
 */
namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 网络相册数据操作
    /// </summary>
    public static class NetAlbumDataOperations
    {
        /// <summary>
        /// 网络照片节点的属性，没有该照片或属性时为空
        /// </summary>
        public static string GetNetAlbumPhotoNodeAttribute(long photoID, string attributeName)
        {
            // The long ID is formatted with ToString, so it must match the stored attribute text
            // exactly; for example, 42 is looked up as "42".
            return XmlHelper.GetAttributeValue(FManagerDatas.m_NetAlbumXMLManage.GetPhotoNodeByPhotoID(photoID.ToString()), attributeName);
        }
    }
}
