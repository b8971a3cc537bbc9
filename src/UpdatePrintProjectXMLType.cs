namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 更新打印工程文件时,用来指定是更新文件中的哪些项
    /// </summary>
    public enum UpdatePrintProjectXMLType
    {
        /// <summary>
        /// 打印工程名称
        /// </summary>
        Name,

        /// <summary>
        /// 订单名称
        /// </summary>
        OrderName,

        /// <summary>
        /// 工作组中照片份数
        /// </summary>
        Count,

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

        /// <summary>
        /// 是否为易相簿匿名邮寄订单
        /// </summary>
        IsAnonywithYXP,

        /// <summary>
        /// 打印的照片路径
        /// </summary>
        Pphoto,

        /// <summary>
        /// 易相簿下载List的URL路径
        /// </summary>
        URL,

        /// <summary>
        /// 易相簿用户名
        /// </summary>
        YXPuserName,

        /// <summary>
        /// 除打印工程ID外的所有数据源
        /// </summary>
        AllExceptId,
    }
}
