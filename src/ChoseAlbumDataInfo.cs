/*
 * Bindable model for one chosen album in its data source. It holds a GUID fixed at construction,
 * plus a name, a photo count, an integer sync state, an edit flag and a lock flag. Each setter
 * stores its value and then raises PropertyChanged with the property's exact name. This lets a
 * bound list refresh the row, for example when the user renames an album or a count changes.
 */
using System.ComponentModel;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 精选集数据源中的一项
    /// </summary>
    public class ChoseAlbumDataInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Set only by the constructor and exposed without a setter, so the album's identity never
        /// changes.
        /// </summary>
        private readonly string m_sChoseAlbumGuid;
        private string m_sChoseAlbumName;
        private int m_iFilesCount;
        private int m_iSyncState;
        /// <summary>
        /// Editable and IsLocked are not set by the constructor, so every new entry starts neither
        /// editing nor locked.
        /// </summary>
        private bool m_bEditable;
        private bool m_bIsLocked;

        /// <summary>
        /// 属性变更事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public ChoseAlbumDataInfo(string choseAlbumName, int filesCount, string guid, int syncState)
        {
            m_sChoseAlbumGuid = guid;
            m_sChoseAlbumName = choseAlbumName;
            m_iFilesCount = filesCount;
            m_iSyncState = syncState;
        }

        /// <summary>
        /// Does nothing when no handler is attached; calling a null event would throw.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 精选集GUID
        /// </summary>
        public string ChoseAlbumGuid
        {
            get
            {
                return m_sChoseAlbumGuid;
            }
        }

        /// <summary>
        /// 精选集名称
        /// </summary>
        public string ChoseAlbumNameProperty
        {
            get
            {
                return m_sChoseAlbumName;
            }
            set
            {
                m_sChoseAlbumName = value;
                // The string must match the property name exactly, or bindings to the name will
                // not refresh.
                RaisePropertyChanged("ChoseAlbumNameProperty");
            }
        }

        /// <summary>
        /// 照片数量
        /// </summary>
        public int FilesCountProperty
        {
            get
            {
                return m_iFilesCount;
            }
            set
            {
                m_iFilesCount = value;
                RaisePropertyChanged("FilesCountProperty");
            }
        }

        /// <summary>
        /// 同步状态
        /// </summary>
        public int SyncStateProperty
        {
            get
            {
                return m_iSyncState;
            }
            set
            {
                m_iSyncState = value;
                RaisePropertyChanged("SyncStateProperty");
            }
        }

        /// <summary>
        /// 名称是否处于编辑状态
        /// </summary>
        public bool Editable
        {
            get
            {
                return m_bEditable;
            }
            set
            {
                m_bEditable = value;
                // Notifies on every set, even when the value is unchanged.
                RaisePropertyChanged("Editable");
            }
        }

        /// <summary>
        /// 是否锁定
        /// </summary>
        public bool IsLocked
        {
            get
            {
                return m_bIsLocked;
            }
            set
            {
                m_bIsLocked = value;
                RaisePropertyChanged("IsLocked");
            }
        }
    }
}
