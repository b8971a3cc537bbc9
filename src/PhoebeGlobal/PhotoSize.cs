namespace Com.Zenvalor.Phoebe.PhoebeGlobal
{
    /// <summary>
    /// 冲印尺寸。其值即富士相纸的购物车类型（柯达相纸加10）和价格表中的下标。
    /// </summary>
    public enum PhotoSize
    {
        /// <summary>
        /// 6寸（4x6英寸）
        /// </summary>
        SixInch = 0,

        /// <summary>
        /// 全幅6寸（4.5x6英寸）
        /// </summary>
        FullSixInch = 1,

        /// <summary>
        /// 7寸（5x7英寸）
        /// </summary>
        SevenInch = 2,

        /// <summary>
        /// 8寸（6x8英寸）
        /// </summary>
        EightInch = 3,

        /// <summary>
        /// 10寸（8x10英寸）
        /// </summary>
        TenInch = 4,
    }
}
