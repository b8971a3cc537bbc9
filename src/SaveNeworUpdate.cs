namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 保存打印工程的结果
    /// </summary>
    public enum SaveNeworUpdate
    {
        /// <summary>
        /// 未保存
        /// </summary>
        No,

        /// <summary>
        /// 新建
        /// </summary>
        New,

        /// <summary>
        /// 更新
        /// </summary>
        Update,
    }
}
