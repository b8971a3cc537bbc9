/*
 * Works out print pixel sizes and a centered crop for one photo. GetAutoCropStateinfo looks up the
 * paper size for a PhotoSize, converts its inch sides to pixels at 250 dpi, and orients them to
 * match the original image. RefreshXMLinfobyPhotoState uses those pixel dimensions only as an
 * aspect ratio and writes the largest centered rectangle of the original with that ratio. The
 * first must run on a state before the second, because the second divides by the PixelHeight the
 * first sets.
 */
using System;
using Com.Zenvalor.Phoebe.PhoebeGlobal;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 按一种冲印尺寸裁剪的照片
    /// </summary>
    public class CropPhoto
    {
        /// <summary>
        /// Pixels per inch used to turn the paper sizes into pixel dimensions.
        /// </summary>
        internal const int s_iPrintDpi = 250;

        private readonly Photo m_Photo;

        /// <summary>
        /// 原图所属相册类型
        /// </summary>
        public readonly AlbumType OriAlbumType;

        /// <summary>
        /// 原图的网络照片ID
        /// </summary>
        public readonly long oriPhotoNetId;

        /// <summary>
        /// 网络用户名
        /// </summary>
        public readonly string m_sNetUserName;

        /// <summary>
        /// 冲印页面中的图片信息
        /// </summary>
        public readonly PrintImageInfo CropPhotoPrintImageInfo = new PrintImageInfo();

        /// <summary>
        /// 裁剪状态
        /// </summary>
        public readonly CropPhotoState CropPhotoState = new CropPhotoState();

        public CropPhoto(Photo photo, PhotoSize size, string sAccountName)
        {
            m_Photo = photo;
            // Album type and net photo ID are copied out of the photo when it is constructed.
            OriAlbumType = photo.AlbumTypeProperty;
            oriPhotoNetId = photo.PhotoIDProperty;
            m_sNetUserName = sAccountName;
        }

        /// <summary>
        /// 自动裁剪状态：冲印的方向随原图（横图为横向），像素尺寸按250dpi
        /// </summary>
        public void GetAutoCropStateinfo(CropPhotoState state, PhotoSize size)
        {
            // The PhotoSize value is used directly as the array index; for example, SixInch (0)
            // selects the 4 x 6 inch entry.
            PhotoPrintParamItem item = FManagerDatas.sg_PhotoPrintParamItemList[(int)size];
            // For SixInch, 4 inches times 250 gives 1000 pixels and 6 inches gives 1500.
            int shortSide = (int)Math.Round(item.ShortSideInch * s_iPrintDpi);
            int longSide = (int)Math.Round(item.LongSideInch * s_iPrintDpi);
            // Square images count as landscape. So does a photo whose file was missing, since both
            // of its sizes are 0.
            bool isLandscape = m_Photo.m_iOriWidth >= m_Photo.m_iOriHeight;
            state.StatePhotoRuly.PixelWidth = isLandscape ? longSide : shortSide;
            state.StatePhotoRuly.PixelHeight = isLandscape ? shortSide : longSide;
        }

        /// <summary>
        /// 把原图按冲印宽高比居中裁剪的区域（原图像素）写入图片信息
        /// </summary>
        public void RefreshXMLinfobyPhotoState(CropPhotoState state, int oriWidth, int oriHeight, PrintImageInfo info)
        {
            // For a landscape SixInch state, the ratio is 1500 / 1000 = 1.5.
            double printRatio = (double)state.StatePhotoRuly.PixelWidth / state.StatePhotoRuly.PixelHeight;
            int width = oriWidth;
            int height = oriHeight;
            // When the original is wider than the print ratio, the height is kept and the width
            // trimmed, and otherwise the reverse. For example, 4000 x 2000 has ratio 2, which is
            // above 1.5, so the width becomes round(2000 × 1.5) = 3000 and the height stays 2000.
            if ((double)oriWidth / oriHeight > printRatio)
            {
                width = (int)Math.Round(oriHeight * printRatio);
            }
            else
            {
                height = (int)Math.Round(oriWidth / printRatio);
            }
            // Integer division centers the crop. In the example, CropX = (4000 − 3000) / 2 = 500
            // and CropY = 0; an odd leftover puts the extra pixel on the right or bottom.
            info.CropX = (oriWidth - width) / 2;
            info.CropY = (oriHeight - height) / 2;
            info.CropWidth = width;
            info.CropHeight = height;
        }
    }
}
