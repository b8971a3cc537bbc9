namespace Com.Zenvalor.Phoebe.PhoebeGlobal
{
    /// <summary>
    /// 照片所属相册的类型
    /// </summary>
    public enum AlbumType
    {
        /// <summary>
        /// 无效
        /// </summary>
        Invalid,

        /// <summary>
        /// 本地目录
        /// </summary>
        Local,

        /// <summary>
        /// 网络照片
        /// </summary>
        Web,

        /// <summary>
        /// 网络相册
        /// </summary>
        NetAlbum,

        /// <summary>
        /// 精选集
        /// </summary>
        Chosee,

        /// <summary>
        /// 生活记录
        /// </summary>
        LifeRecord,

        /// <summary>
        /// 幻想
        /// </summary>
        Fantaty,

        /// <summary>
        /// 场景
        /// </summary>
        Scene,

        /// <summary>
        /// 裁剪
        /// </summary>
        Crop,
    }
}
