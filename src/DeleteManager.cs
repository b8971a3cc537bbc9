/*
 * Deletes one photo from the program: the photo is first removed from every linked data source
 * through the shared delete manager, then the global thumbnail manager is asked to remove the
 * thumbnail cache file for the photo's FilePath.
 */
using Com.Zenvalor.Phoebe.PhoebeGlobal;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 图片删除管理类,在此类中实现单张图片的删除.
    /// </summary>
    public class DeleteManager
    {
        /// <summary>
        /// 删除指定图片的总入口,各种与此组图片关联图片数据源中的此组图片信息都被删除,包含LeftList,RightList,Fantaty.
        /// </summary>
        /// <param name="photo"></param>
        public static void Delete(Photo photo)
        {
            SynchronousDeleteAllDataSourceManager.UniqueInstance.Delete(photo);
            Com.Zenvalor.Phoebe.PhoebeGlobal.PhoebeGlobalThumbNailManager.RemoveThumbnailCacheFile(photo.FilePath);
        }
    }
}
