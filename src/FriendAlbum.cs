/*
 * Holds one friend's album as bindable WPF state. The owner's user name and the album ID are fixed
 * when the object is built and can only be read, while the cover image, album name, photo count
 * and permission value are dependency properties, so bound views see their changes. Because it
 * derives from DependencyObject, the instance belongs to the thread that created it, and
 * FriendInfo both creates and updates these albums inside dispatcher callbacks.
 */
using System.Windows;
using Com.Zenvalor.Phoebe.PhoebeGlobal;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 好友相册信息类
    /// </summary>
    public class FriendAlbum : DependencyObject
    {
        /// <summary>
        /// Set only in the constructor and exposed without a setter, so the owning user name cannot
        /// change once the album exists.
        /// </summary>
        private string m_sUserName;
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get
            {
                return m_sUserName;
            }
        }

        /// <summary>
        /// Fixed at construction; FriendInfo.Find compares against this value to match albums, so
        /// it works as the album's key within one friend's collection.
        /// </summary>
        private long m_lAlbumID;
        /// <summary>
        /// 相册编号
        /// </summary>
        public long AlbumID
        {
            get
            {
                return m_lAlbumID;
            }
        }

        /// <summary>
        /// 相册映像
        /// </summary>
        public string HostImage
        {
            get
            {
                return (string)GetValue(HostImageProperty);
            }
            set
            {
                SetValue(HostImageProperty, value);
            }
        }

        /// <summary>
        /// 相册名称
        /// </summary>
        public string AlbumName
        {
            get
            {
                return (string)GetValue(AlbumNameProperty);
            }
            set
            {
                SetValue(AlbumNameProperty, value);
            }
        }

        /// <summary>
        /// 照片数量
        /// </summary>
        public int FriendAlbumCount
        {
            get
            {
                return (int)GetValue(FriendAlbumCountProperty);
            }
            set
            {
                SetValue(FriendAlbumCountProperty, value);
            }
        }

        /// <summary>
        /// 相册权限
        /// </summary>
        public int FriendAlbumAuthrity
        {
            get
            {
                return (int)GetValue(FriendAlbumAuthrityProperty);
            }
            set
            {
                SetValue(FriendAlbumAuthrityProperty, value);
            }
        }

        /// <summary>
        /// Only the owner and the album ID are taken here; the four dependency properties start at
        /// their registered defaults of an empty string or 0 until a caller sets them.
        /// </summary>
        public FriendAlbum(string sUserName, long albumID)
        {
            this.m_sUserName = sUserName;
            this.m_lAlbumID = albumID;
        }

        /// <summary>
        /// The default is an empty string, and FriendInfo.AddFriendAlbum leaves it there when the
        /// incoming data has no cover.
        /// </summary>
        public static readonly DependencyProperty HostImageProperty =
            DependencyProperty.Register("HostImage", typeof(string), typeof(FriendAlbum), new PropertyMetadata(string.Empty, null));

        public static readonly DependencyProperty AlbumNameProperty =
            DependencyProperty.Register("AlbumName", typeof(string), typeof(FriendAlbum), new PropertyMetadata(string.Empty, null));

        /// <summary>
        /// Photo count starts at 0 and is later filled from the data's PhotoCount.
        /// </summary>
        public static readonly DependencyProperty FriendAlbumCountProperty =
            DependencyProperty.Register("FriendAlbumCount", typeof(int), typeof(FriendAlbum), new PropertyMetadata(0, null));

        /// <summary>
        /// The permission is kept as a plain int with default 0; FriendInfo copies it from the
        /// data's m_AuthEnum without mapping it.
        /// </summary>
        public static readonly DependencyProperty FriendAlbumAuthrityProperty =
            DependencyProperty.Register("FriendAlbumAuthrity", typeof(int), typeof(FriendAlbum), new PropertyMetadata(0, null));
    }
}
