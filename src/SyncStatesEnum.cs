namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 同步状态
    /// </summary>
    public enum SyncStatesEnum
    {
        /// <summary>
        /// 没有同步过
        /// </summary>
        NotSyn,

        /// <summary>
        /// 同步完毕
        /// </summary>
        CompletedSyn,

        /// <summary>
        /// 没网状态下建相册不会同步
        /// </summary>
        NeverSyn,

        /// <summary>
        /// 网络状态未知（未关联或需上传）
        /// </summary>
        NetUnknown,

        /// <summary>
        /// 已同步，本地已修改
        /// </summary>
        FinSynToNet,
    }
}
