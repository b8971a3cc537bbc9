namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 全局数据：XML存储和数据源
    /// </summary>
    public static class FManagerDatas
    {
        /// <summary>
        /// 精选集XML
        /// </summary>
        public static ChoseAlbumXMLManage m_ChoseAlbumXMLManage = new ChoseAlbumXMLManage();

        /// <summary>
        /// 网络相册XML
        /// </summary>
        public static NetAlbumXMLManage m_NetAlbumXMLManage = new NetAlbumXMLManage();

        /// <summary>
        /// 精选集数据源
        /// </summary>
        public static ChoseAlbumDataCollection s_ChoseAlbumDataSource = new ChoseAlbumDataCollection();

        /// <summary>
        /// 网络相册数据源
        /// </summary>
        public static NetAlbumDataCollection s_NetAlbumDataSource = new NetAlbumDataCollection();

        /// <summary>
        /// 右侧显示的照片列表
        /// </summary>
        public static PhotosShowList s_lstPhotosShow = new PhotosShowList();

        /// <summary>
        /// 好友数据源
        /// </summary>
        public static MyFriendsDataSource s_MyFriendDataSource = new MyFriendsDataSource();
    }
}
