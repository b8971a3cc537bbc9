namespace Com.Zenvalor.Phoebe.NetLink
{
    /// <summary>
    /// 网络应答数据：HTTP头和应答内容
    /// </summary>
    public class ResponseData
    {
        /// <summary>
        /// HTTP头
        /// </summary>
        public HttpHead httpHead;

        /// <summary>
        /// 应答内容
        /// </summary>
        public byte[] ResponseDataArray;
    }
}
