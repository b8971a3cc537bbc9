/*
 * Mutable pair of pixel dimensions for a print.
 */
namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 冲印的像素尺寸
    /// </summary>
    public class PhotoRulySize
    {
        public int PixelWidth;
        public int PixelHeight;
    }
}
