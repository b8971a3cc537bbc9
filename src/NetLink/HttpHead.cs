namespace Com.Zenvalor.Phoebe.NetLink
{
    /// <summary>
    /// 应答的HTTP头
    /// </summary>
    public class HttpHead
    {
        /// <summary>
        /// Content-Encoding，如“gzip”
        /// </summary>
        public string ContentEncoding;
    }
}
