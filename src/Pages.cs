/*
 * Plain data for a print product's page set: a version string, the print dpi and a single page.
 */
namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 冲印产品的页面集
    /// </summary>
    public class Pages
    {
        public string Version;
        public int PrintDpi;
        public Pageinfo pageinfo;
    }
}
