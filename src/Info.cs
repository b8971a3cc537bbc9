namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 冲印产品信息
    /// </summary>
    public class Info
    {
        public Pages pages;
    }
}
