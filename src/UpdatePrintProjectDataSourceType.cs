namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 更新打印工程列表时,用来指定是更新列表中的哪些项
    /// </summary>
    public enum UpdatePrintProjectDataSourceType
    {
        /// <summary>
        /// 除打印工程ID外的所有数据源
        /// </summary>
        AllExceptId,

        /// <summary>
        /// 打印工程名称
        /// </summary>
        Name,

        /// <summary>
        /// 订单名称
        /// </summary>
        OrderName,

        /// <summary>
        /// 打印份数
        /// </summary>
        TotalPrintCount,

        /// <summary>
        /// 照片数（“mm:ss”）
        /// </summary>
        TotalProductCount,

        /// <summary>
        /// 打印工程ID
        /// </summary>
        PrintProjectId,

        /// <summary>
        /// 执行状态
        /// </summary>
        ExecuteState,

        /// <summary>
        /// 总费用
        /// </summary>
        TotalCost,
    }
}
