/*
 * Row of the right-hand photo list that wraps a Photo. Each constructor registers the row with the
 * PhotoCombinObjectManager singleton, so building a row for an already linked photo replaces the
 * earlier row in that link. Only HasInBasket raises change notifications; the Photo and the sync
 * state are fixed at construction.
 */
using System.ComponentModel;
using Com.Zenvalor.Phoebe.PhoebeGlobal;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 右侧照片列表中的一项
    /// </summary>
    public class RightShowPhoto : INotifyPropertyChanged
    {
        private readonly Photo m_Photo;
        private bool m_bHasInBasket;
        private int m_iSynState;

        /// <summary>
        /// 属性变更事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// photoID defaults to 0, and for a web album type it becomes part of the link key.
        /// </summary>
        public RightShowPhoto(string filePath, int synState, AlbumType albumType, long photoID = 0)
        {
            m_Photo = new Photo(filePath, albumType, photoID);
            m_iSynState = synState;
            // Registration comes last because Add reads PhotoProperty to build the key, which
            // needs m_Photo to be set.
            PhotoCombinObjectManager.UniqueInstance.Add(this);
        }

        /// <summary>
        /// This form leaves the sync state at 0 and sets the thumbnail path before registering.
        /// </summary>
        public RightShowPhoto(string filePath, AlbumType albumType, string thumbPath)
        {
            m_Photo = new Photo(filePath, albumType);
            m_Photo.ThumbnailDataFileProperty = thumbPath;
            PhotoCombinObjectManager.UniqueInstance.Add(this);
        }

        private void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 基础图片
        /// </summary>
        public Photo PhotoProperty
        {
            get
            {
                return m_Photo;
            }
        }

        /// <summary>
        /// 是否已在冲印篮中
        /// </summary>
        public bool HasInBasket
        {
            get
            {
                return m_bHasInBasket;
            }
            set
            {
                m_bHasInBasket = value;
                RaisePropertyChanged("HasInBasket");
            }
        }

        /// <summary>
        /// 同步状态
        /// </summary>
        public int SynStateProperty
        {
            get
            {
                return m_iSynState;
            }
        }
    }
}
