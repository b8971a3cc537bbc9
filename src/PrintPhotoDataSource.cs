/*
 * Bound collection of crop photos for one print size.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 一种冲印尺寸的裁剪图片数据源
    /// </summary>
    public class PrintPhotoDataSource
    {
        /// <summary>
        /// 裁剪图片
        /// </summary>
        public ObservableCollection<CropPhoto> CropPhotosData = new ObservableCollection<CropPhoto>();

        /// <summary>
        /// Each listed item is removed once, first match only; items not in the collection are
        /// ignored.
        /// </summary>
        public void DeleteCropPhotoList(List<CropPhoto> list)
        {
            foreach (CropPhoto cropPhoto in list)
            {
                CropPhotosData.Remove(cropPhoto);
            }
        }
    }
}
