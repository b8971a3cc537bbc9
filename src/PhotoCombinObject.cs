using System.Collections.Generic;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 同一张照片在各列表中的对象
    /// </summary>
    public class PhotoCombinObject
    {
        /// <summary>
        /// 冲印篮中的图片
        /// </summary>
        public BasketPhoto m_BasketPhoto;

        /// <summary>
        /// 右侧列表中的图片
        /// </summary>
        public RightShowPhoto m_RightShowPhoto;

        /// <summary>
        /// 冲印数据源中的裁剪图片
        /// </summary>
        public List<CropPhoto> m_CropPhotoList = new List<CropPhoto>();
    }
}
