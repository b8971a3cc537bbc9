/*
 * Plain field holder for one friend's album: its ID, photo count, name, an authorization value and
 * a cover cache string.
 */
namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 好友相册数据
    /// </summary>
    public class FriendAlbumData
    {
        public long m_lAlbumID;
        public int PhotoCount;
        public string m_sAlbumName;
        public int m_AuthEnum;
        public string m_sCoverCache;
    }
}
