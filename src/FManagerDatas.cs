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
        /// 好友数据源
        /// </summary>
        public static MyFriendsDataSource s_MyFriendDataSource = new MyFriendsDataSource();
    }
}
