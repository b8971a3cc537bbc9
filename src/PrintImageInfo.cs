/*
 * Plain field bag for one image on a print product page: web URLs, photo ID, local path and a crop
 * rectangle in source pixels.
 */
namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 冲印产品页面中的图片：网络照片的URL、原图路径和裁剪区域（原图像素）
    /// </summary>
    public class PrintImageInfo
    {
        public string SFURL;
        public string MFURL;
        public string OFURL;
        public string CSFURL;
        public long photoid;
        public string m_FullPath;
        public int CropX;
        public int CropY;
        public int CropWidth;
        public int CropHeight;
    }
}
