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
        /// 冲印篮
        /// </summary>
        public static PhotosBasketCollection s_PhotosBasketDataSource = new PhotosBasketCollection();

        /// <summary>
        /// 全部尺寸的裁剪图片
        /// </summary>
        public static PrintPhotoDataSource s_AllPrintPhotoDataSource = new PrintPhotoDataSource();

        /// <summary>
        /// 6寸裁剪图片
        /// </summary>
        public static PrintPhotoDataSource s_SixPrintPhotoDataSource = new PrintPhotoDataSource();

        /// <summary>
        /// 全幅6寸裁剪图片
        /// </summary>
        public static PrintPhotoDataSource s_FullSixPrintPhotoDataSource = new PrintPhotoDataSource();

        /// <summary>
        /// 7寸裁剪图片
        /// </summary>
        public static PrintPhotoDataSource s_SevenPrintPhotoDataSource = new PrintPhotoDataSource();

        /// <summary>
        /// 8寸裁剪图片
        /// </summary>
        public static PrintPhotoDataSource s_EightPrintPhotoDataSource = new PrintPhotoDataSource();

        /// <summary>
        /// 10寸裁剪图片
        /// </summary>
        public static PrintPhotoDataSource s_TenPrintPhotoDataSource = new PrintPhotoDataSource();

        /// <summary>
        /// 网络照片URL的前缀
        /// </summary>
        public static string sg_HttpHead = "http://";

        /// <summary>
        /// 冲印参数表，下标为PhotoSize：相纸尺寸（英寸）、富士和柯达相纸单价
        /// </summary>
        public static PhotoPrintParamItem[] sg_PhotoPrintParamItemList = new PhotoPrintParamItem[]
        {
            new PhotoPrintParamItem(4, 6, 0.5, 0.75),
            new PhotoPrintParamItem(4.5, 6, 0.75, 1),
            new PhotoPrintParamItem(5, 7, 1.5, 2),
            new PhotoPrintParamItem(6, 8, 2.5, 3),
            new PhotoPrintParamItem(8, 10, 4, 5),
        };

        /// <summary>
        /// 好友数据源
        /// </summary>
        public static MyFriendsDataSource s_MyFriendDataSource = new MyFriendsDataSource();
    }
}
