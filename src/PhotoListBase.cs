using System.Windows;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 图片列表数据的基类
    /// </summary>
    public class PhotoListBase : DependencyObject
    {
        /// <summary>
        /// 所有图片列表共用的数据锁
        /// </summary>
        protected static object s_lockData = new object();
    }
}
