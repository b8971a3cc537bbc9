/*
 * Observable list of net-album entries. ModiryNetAlbumSynIcon sets the sync state on every entry
 * whose album ID matches, and each match raises PropertyChanged through its setter. If no entry
 * matches, nothing changes.
 */
using System.Collections.ObjectModel;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 网络相册数据源。调用者负责在界面线程上修改。
    /// </summary>
    public class NetAlbumDataCollection : ObservableCollection<NetAlbumDataInfo>
    {
        /// <summary>
        /// 修改网络相册的同步图标
        /// </summary>
        public void ModiryNetAlbumSynIcon(long albumID, int syn)
        {
            // The loop does not stop at the first match, so duplicate IDs are all updated.
            foreach (NetAlbumDataInfo info in this)
            {
                if (info.AlbumID == albumID)
                {
                    info.SynStateProperty = syn;
                }
            }
        }
    }
}
