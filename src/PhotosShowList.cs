/*
 * Backs the right-hand photo list: DataSource is the bound collection, and ID with AlbumType
 * records which album it shows; RemoveAll clears those two only when asked to.
 */
using System.Collections.ObjectModel;
using Com.Zenvalor.Phoebe.PhoebeGlobal;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 右侧显示的照片列表。调用者负责在界面线程上修改。
    /// </summary>
    public class PhotosShowList
    {
        /// <summary>
        /// 列表绑定的数据源
        /// </summary>
        public ObservableCollection<RightShowPhoto> DataSource = new ObservableCollection<RightShowPhoto>();

        /// <summary>
        /// 正在显示的相册（目录）ID
        /// </summary>
        public string ID = string.Empty;

        /// <summary>
        /// 正在显示的相册类型
        /// </summary>
        public AlbumType AlbumType = AlbumType.Invalid;

        public void AddPhoto(RightShowPhoto photo)
        {
            DataSource.Add(photo);
        }

        /// <summary>
        /// The photos are always cleared, but the shown-album info survives unless IsResetShowInfo
        /// is set.
        /// </summary>
        public void RemoveAll(CleanPhotosShowArgs args)
        {
            DataSource.Clear();
            if (args.IsResetShowInfo)
            {
                ID = string.Empty;
                AlbumType = AlbumType.Invalid;
            }
        }

        public void DeletePhotoByFullPath(string fullPath)
        {
            // Walking from the end lets RemoveAt drop every matching entry without skipping the
            // one that shifts into a removed slot.
            for (int i = DataSource.Count - 1; i >= 0; i--)
            {
                if (DataSource[i].PhotoProperty.FilePath == fullPath)
                {
                    DataSource.RemoveAt(i);
                }
            }
        }

        public void DeletePhotoByPhotoID(string photoID)
        {
            for (int i = DataSource.Count - 1; i >= 0; i--)
            {
                // The ID is compared as text, so "011" does not match ID 11.
                if (DataSource[i].PhotoProperty.PhotoIDProperty.ToString() == photoID)
                {
                    DataSource.RemoveAt(i);
                }
            }
        }
    }
}
