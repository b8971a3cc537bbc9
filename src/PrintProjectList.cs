/*
 * Root object serialized to the print project file: the project list and a cookie string.
 */
using System.Collections.Generic;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// PrintPhoto.xml的内容：打印工程列表和匿名用户的Cookies
    /// </summary>
    public class PrintProjectList
    {
        public List<PrintProjectXML> m_PrintProjectlist = new List<PrintProjectXML>();
        public string Cookies;
    }
}
