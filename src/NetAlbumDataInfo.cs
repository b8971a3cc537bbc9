/*
 * Bindable model for one net album. It holds a fixed album ID and an integer sync state that the
 * list shows as an icon. Setting the state always raises PropertyChanged named "SynStateProperty",
 * which is how NetAlbumDataCollection's updates reach the screen.
 */
using System.ComponentModel;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 网络相册数据源中的一项
    /// </summary>
    public class NetAlbumDataInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Readonly with a getter only, so the ID used for matching cannot change after
        /// construction.
        /// </summary>
        private readonly long m_lAlbumID;
        private int m_iSynState;

        /// <summary>
        /// 属性变更事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public NetAlbumDataInfo(long albumID, int synState)
        {
            m_lAlbumID = albumID;
            m_iSynState = synState;
        }

        /// <summary>
        /// 网络相册ID
        /// </summary>
        public long AlbumID
        {
            get
            {
                return m_lAlbumID;
            }
        }

        /// <summary>
        /// 同步状态（显示为同步图标）
        /// </summary>
        public int SynStateProperty
        {
            get
            {
                return m_iSynState;
            }
            set
            {
                m_iSynState = value;
                // The event is raised only when a handler is attached, and it is raised even if
                // the value did not change.
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("SynStateProperty"));
                }
            }
        }
    }
}
