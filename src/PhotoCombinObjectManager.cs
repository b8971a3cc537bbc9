/*
 * Links the objects that show the same photo in different places (a basket entry, a right-list
 * entry and a crop photo list) through one shared PhotoCombinObject per photo. Entries are keyed
 * by the web photo ID for web photos and by the file path otherwise. Add fills one slot and
 * creates the entry on first use. Delete empties one slot but keeps the entry, and only
 * DeletePhotoCombinObject drops it. Dictionary reads and writes happen under a lock on m_Objects.
 */
using System.Collections.Generic;
using Com.Zenvalor.Phoebe.PhoebeGlobal;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 关联显示同一张照片的各个对象。键与冲印篮相同：网络照片为网络ID，其它为文件路径。
    /// </summary>
    public class PhotoCombinObjectManager
    {
        /// <summary>
        /// Created once when the type initializes; the private constructor leaves UniqueInstance as
        /// the only instance.
        /// </summary>
        private static readonly PhotoCombinObjectManager s_UniqueInstance = new PhotoCombinObjectManager();

        private readonly Dictionary<string, PhotoCombinObject> m_Objects = new Dictionary<string, PhotoCombinObject>();

        private PhotoCombinObjectManager()
        {
        }

        /// <summary>
        /// 全局实例
        /// </summary>
        public static PhotoCombinObjectManager UniqueInstance
        {
            get
            {
                return s_UniqueInstance;
            }
        }

        public void Add(BasketPhoto photo)
        {
            lock (m_Objects)
            {
                // A later Add for the same key replaces the photo already in this slot.
                GetOrCreate(photo.PhotoProperty).m_BasketPhoto = photo;
            }
        }

        public void Add(RightShowPhoto photo)
        {
            lock (m_Objects)
            {
                GetOrCreate(photo.PhotoProperty).m_RightShowPhoto = photo;
            }
        }

        public PhotoCombinObject GetPhotoCombinObject(Photo photo)
        {
            lock (m_Objects)
            {
                PhotoCombinObject combin;
                // For an unknown photo combin stays null, so callers get null rather than an
                // exception.
                m_Objects.TryGetValue(KeyOf(photo), out combin);
                return combin;
            }
        }

        public RightShowPhoto GetRightPhoto(Photo photo)
        {
            PhotoCombinObject combin = GetPhotoCombinObject(photo);
            return combin == null ? null : combin.m_RightShowPhoto;
        }

        /// <summary>
        /// 去掉照片在一个列表中的关联
        /// </summary>
        public void Delete(Photo photo, DeletePhotoType type)
        {
            PhotoCombinObject combin = GetPhotoCombinObject(photo);
            if (combin == null)
            {
                return;
            }
            // Any other DeletePhotoType value leaves the entry unchanged.
            switch (type)
            {
                case DeletePhotoType.Basket:
                    combin.m_BasketPhoto = null;
                    break;
                case DeletePhotoType.Right:
                    combin.m_RightShowPhoto = null;
                    break;
                case DeletePhotoType.Print:
                    combin.m_CropPhotoList.Clear();
                    break;
            }
        }

        /// <summary>
        /// 去掉照片的所有关联
        /// </summary>
        public void DeletePhotoCombinObject(Photo photo)
        {
            lock (m_Objects)
            {
                m_Objects.Remove(KeyOf(photo));
            }
        }

        /// <summary>
        /// Mutates m_Objects, so callers must already hold the lock on it.
        /// </summary>
        private PhotoCombinObject GetOrCreate(Photo photo)
        {
            string key = KeyOf(photo);
            PhotoCombinObject combin;
            if (!m_Objects.TryGetValue(key, out combin))
            {
                combin = new PhotoCombinObject();
                m_Objects.Add(key, combin);
            }
            return combin;
        }

        private static string KeyOf(Photo photo)
        {
            // The prefix keeps the two key kinds apart: a web photo with ID 42 gives "Web:42", and
            // a local file gives "Local:" plus its path.
            return photo.AlbumTypeProperty == AlbumType.Web ? "Web:" + photo.PhotoIDProperty : "Local:" + photo.FilePath;
        }
    }
}
