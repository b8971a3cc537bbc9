/*
 * Bindable model for one entry in a local-folder list. It holds a GUID fixed at construction, the
 * full and display paths, a photo count, an integer sync state and a selection flag. Every
 * settable property stores its value and then raises PropertyChanged with its own name, so a bound
 * list refreshes whichever field changed. The four-argument constructor creates a new GUID and
 * forwards to the five-argument one, which stores a caller-supplied GUID unchanged.
 */
using System;
using System.ComponentModel;

namespace Com.Zenvalor.Phoebe.AlbumList
{
    /// <summary>
    /// 本地目录列表中的一项
    /// </summary>
    public class LocalFolderDataInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Readonly and exposed without a setter, so an entry keeps one GUID for its whole
        /// lifetime.
        /// </summary>
        private readonly string m_sGuid;
        private string m_sFolderFullPath;
        private string m_sFolderShortPath;
        private int m_iFilesCount;
        private int m_iSynState;
        /// <summary>
        /// Neither constructor sets this, so every new entry starts unselected.
        /// </summary>
        private bool m_bIsSelected;

        /// <summary>
        /// 属性变更事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 新目录，生成新的GUID
        /// </summary>
        public LocalFolderDataInfo(string folderFullPath, string folderShortPath, int count, int syn)
            : this(folderFullPath, folderShortPath, count, Guid.NewGuid().ToString(), syn)
        {
        }

        public LocalFolderDataInfo(string folderFullPath, string folderShortPath, int count, string guid, int syn)
        {
            m_sGuid = guid;
            m_sFolderFullPath = folderFullPath;
            m_sFolderShortPath = folderShortPath;
            m_iFilesCount = count;
            m_iSynState = syn;
        }

        /// <summary>
        /// Raising is skipped when no handler is subscribed; invoking a null event would throw
        /// NullReferenceException.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 目录GUID
        /// </summary>
        public string GuidFolderData
        {
            get { return m_sGuid; }
        }

        /// <summary>
        /// 目录完整路径
        /// </summary>
        public string FolderFullPath
        {
            get { return m_sFolderFullPath; }
            // The name passed must match the property name exactly, or bindings to FolderFullPath
            // will not refresh.
            set { m_sFolderFullPath = value; RaisePropertyChanged("FolderFullPath"); }
        }

        /// <summary>
        /// 目录显示名
        /// </summary>
        public string FolderShortPathProperty
        {
            get { return m_sFolderShortPath; }
            set { m_sFolderShortPath = value; RaisePropertyChanged("FolderShortPathProperty"); }
        }

        /// <summary>
        /// 照片数量
        /// </summary>
        public int FilesCountProperty
        {
            get { return m_iFilesCount; }
            set { m_iFilesCount = value; RaisePropertyChanged("FilesCountProperty"); }
        }

        /// <summary>
        /// 同步状态
        /// </summary>
        public int SynStateProperty
        {
            get { return m_iSynState; }
            // Notification is raised on every set, including when the new value equals the old
            // one.
            set { m_iSynState = value; RaisePropertyChanged("SynStateProperty"); }
        }

        /// <summary>
        /// 列表项是否选中
        /// </summary>
        public bool FolderListBoxItemIsSelected
        {
            get { return m_bIsSelected; }
            set { m_bIsSelected = value; RaisePropertyChanged("FolderListBoxItemIsSelected"); }
        }
    }
}
