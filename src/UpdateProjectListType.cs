namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 更新打印工程列表时,用来指定对打印列表进行哪种操作（添加\删除\更新）
    /// </summary>
    public enum UpdateProjectListType
    {
        /// <summary>
        /// 删除
        /// </summary>
        delete,

        /// <summary>
        /// 新建
        /// </summary>
        add,

        /// <summary>
        /// 更新
        /// </summary>
        update,
    }
}
