namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// XML存储的节点名和属性名
    /// </summary>
    public static class XmlConstStringDefine
    {
        /// <summary>
        /// 精选集XML根节点
        /// </summary>
        public const string sChose_RootElement = "ChoseAlbums";

        /// <summary>
        /// 精选集节点
        /// </summary>
        public const string sChose_AlbumElement = "ChoseAlbum";

        /// <summary>
        /// 精选集GUID
        /// </summary>
        public const string sChose_AlbumElement_GuidAttribute = "Guid";

        /// <summary>
        /// 精选集名称
        /// </summary>
        public const string sChose_AlbumElement_NameAttribute = "Name";

        /// <summary>
        /// 对应网络相册ID
        /// </summary>
        public const string sChose_AlbumElement_AlbumIDAttribute = "AlbumID";

        /// <summary>
        /// 精选集同步状态
        /// </summary>
        public const string sChose_AlbumElement_SynStateAttribute = "SynState";

        /// <summary>
        /// 精选集描述
        /// </summary>
        public const string sChose_AlbumElement_DescAttribute = "Desc";

        /// <summary>
        /// 精选集是否锁定
        /// </summary>
        public const string sChose_AlbumElement_IsLockedAttribute = "IsLocked";

        /// <summary>
        /// 精选集文件节点
        /// </summary>
        public const string sChose_FileElement = "File";

        /// <summary>
        /// 文件名
        /// </summary>
        public const string sChose_FileElement_NameAttribute = "Name";

        /// <summary>
        /// 文件完整路径
        /// </summary>
        public const string sChose_FileElement_FullPathAttribute = "FullPath";

        /// <summary>
        /// 对应网络照片ID
        /// </summary>
        public const string sChose_FileElement_PhotoIDAttribute = "PhotoID";

        /// <summary>
        /// 文件同步状态
        /// </summary>
        public const string sChose_FileElement_SynStateAttribute = "SynState";

        /// <summary>
        /// 文件校验和
        /// </summary>
        public const string sChose_FileElement_SynChecksumAttribute = "SynChecksum";

        /// <summary>
        /// 文件完整路径（与精选集文件节点相同）
        /// </summary>
        public const string sLocal_FileElement_FullPathAttribute = "FullPath";

        /// <summary>
        /// 网络照片ID（与精选集文件节点相同）
        /// </summary>
        public const string sLocal_FileElement_PhotoIDAttribute = "PhotoID";

        /// <summary>
        /// 网络相册节点
        /// </summary>
        public const string sNet_AlbumElement = "NetAlbum";

        /// <summary>
        /// 网络相册ID
        /// </summary>
        public const string sNet_AlbumElement_AlbumIDAttribute = "AlbumID";

        /// <summary>
        /// 网络照片节点
        /// </summary>
        public const string sNet_PhotoElement = "Photo";

        /// <summary>
        /// 网络相册同步状态
        /// </summary>
        public const string sNet_AlbumElement_SynStateAttribute = "SynState";

        /// <summary>
        /// 网络相册对应的精选集GUID
        /// </summary>
        public const string sNet_AlbumElement_SynChoseGuidAttribute = "SynChoseGuid";

        /// <summary>
        /// 网络照片ID
        /// </summary>
        public const string sNet_PhotoElement_PhotoIDAttribute = "PhotoID";

        /// <summary>
        /// 网络照片同步状态
        /// </summary>
        public const string sNet_PhotoElement_SynStateAttribute = "SynState";

        /// <summary>
        /// 网络照片缩略图URL
        /// </summary>
        public const string sNet_PhotoElement_TFURLAttribute = "TFURL";

        /// <summary>
        /// 网络照片小图URL
        /// </summary>
        public const string sNet_PhotoElement_SFURLAttribute = "SFURL";

        /// <summary>
        /// 网络照片中图URL
        /// </summary>
        public const string sNet_PhotoElement_MFURLAttribute = "MFURL";

        /// <summary>
        /// 网络照片原图URL
        /// </summary>
        public const string sNet_PhotoElement_OFURLAttribute = "OFURL";

        /// <summary>
        /// 共享用户XML根节点
        /// </summary>
        public const string sShareUser_RootElement = "ShareUser";

        /// <summary>
        /// 用户类别节点
        /// </summary>
        public const string sShareUser_ClassElement = "Class";

        /// <summary>
        /// 用户类别名称
        /// </summary>
        public const string sShareUser_ClassElement_NameAttribute = "Name";

        /// <summary>
        /// 好友类别的名称值
        /// </summary>
        public const string sShareUser_ClassElement_FirendValue = "Friend";

        /// <summary>
        /// 好友节点
        /// </summary>
        public const string sShareUser_FriendUserElement = "User";

        /// <summary>
        /// 好友账号
        /// </summary>
        public const string sShareUser_FriendUserElement_UserNameAttribute = "UserName";
    }
}
