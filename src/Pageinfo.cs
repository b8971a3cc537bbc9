/*
 * Plain data for one page of a print product: its width and height in pixels and the image placed
 * on it.
 */
namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 冲印产品的页面：像素尺寸和图片
    /// </summary>
    public class Pageinfo
    {
        public int Width;
        public int Height;
        public PrintImageInfo image;
    }
}
