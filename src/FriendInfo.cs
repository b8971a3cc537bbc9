/*
 * Models one friend and that friend's albums as bindable state: a name, a cover image and an
 * ObservableCollection of FriendAlbum objects. The album methods run each read or change of the
 * collection, and of the albums' properties, through PhoebeGlobalUtil.Invoke_s on the current
 * Application's dispatcher, and skip that work when Application.Current is null. Add, remove and
 * cover-change calls first look the album up by ID with Find and then act on what it returned in a
 * second dispatcher call. The lambdas pass their results out through captured locals, which each
 * method returns after Invoke_s comes back.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Threading;
using System.Collections.ObjectModel;
using Com.Zenvalor.Phoebe.PhoebeGlobal;
using System.Collections.Generic;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 好友信息类
    /// </summary>
    public class FriendInfo : DependencyObject
    {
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

        public string FriendName
        {
            get
            {
                return (string)GetValue(FriendNameProperty);
            }
            set
            {
                SetValue(FriendNameProperty, value);
            }
        }

        /// <summary>
        /// Registered with a null default, so the collection exists only because the constructor
        /// assigns a new one.
        /// </summary>
        public ObservableCollection<FriendAlbum> AlbumCollection
        {
            get
            {
                return (ObservableCollection<FriendAlbum>)GetValue(AlbumCollectionProperty);
            }
            set
            {
                SetValue(AlbumCollectionProperty, value);
            }
        }

        /// <summary>
        /// A plain field rather than a dependency property, so changing it sends no change
        /// notification to bindings.
        /// </summary>
        private bool m_bIsLoginLoaded = false;
        public bool IsLoginLoaded
        {
            get
            {
                return m_bIsLoginLoaded;
            }
            set
            {
                m_bIsLoginLoaded = value;
            }
        }

        public FriendInfo(string sFriendName)
        {
            // The collection is created before the name is set, so every album method can rely on
            // it not being null unless a caller later assigns null through the setter.
            AlbumCollection = new ObservableCollection<FriendAlbum>();
            this.FriendName = sFriendName;
        }

        private static Object m_LockObject = new Object();

        /// <summary>
        /// Empties the list on the dispatcher; with no current Application nothing is cleared.
        /// </summary>
        public void ClearAllAlbum()
        {
            if (Application.Current != null)
            {
                PhoebeGlobalUtil.Invoke_s(Application.Current.Dispatcher, DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    this.AlbumCollection.Clear();
                }
                ));
            }
        }

        /// <summary>
        /// Returns the album with the given ID, or null when none matches or when no current
        /// Application exists, since the search then never runs.
        /// </summary>
        public FriendAlbum Find(long albumID)
        {
            FriendAlbum find = null;

            if (Application.Current != null)
            {
                PhoebeGlobalUtil.Invoke_s(Application.Current.Dispatcher, DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    // The scan runs from last to first, so if IDs repeat the most recently added
                    // match wins; with IDs [5, 7, 5], Find(5) stops at index 2.
                    for (int i = this.AlbumCollection.Count - 1; i >= 0; i--)
                    {
                        if (this.AlbumCollection[i].AlbumID == albumID)
                        {
                            find = this.AlbumCollection[i];
                            break;
                        }
                    }
                }
                ));
            }
            return find;
        }

        /// <summary>
        /// Works as an insert-or-update keyed by album ID: an unknown ID adds a new FriendAlbum and
        /// a known one has its fields overwritten in place.
        /// </summary>
        public bool AddFriendAlbum(FriendAlbumData friendAlbumData)
        {
            // The lookup happens in its own dispatcher call before either branch, so the branch
            // chosen depends on the collection as it was at that moment.
            FriendAlbum find = this.Find(friendAlbumData.m_lAlbumID);
            if (find == null)
            {
                if (Application.Current != null)
                {
                    PhoebeGlobalUtil.Invoke_s(Application.Current.Dispatcher, DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        // A new album takes this friend's name as its owner, and the remaining
                        // fields are copied from the data before it is added, so the list never
                        // shows it half filled.
                        find = new FriendAlbum(this.FriendName, friendAlbumData.m_lAlbumID);
                        find.FriendAlbumCount = friendAlbumData.PhotoCount;
                        find.AlbumName = friendAlbumData.m_sAlbumName;
                        find.FriendAlbumAuthrity = friendAlbumData.m_AuthEnum;
                        // The cover is copied only when it is non-empty, so an update without a
                        // cover keeps the image the album already had.
                        if (!string.IsNullOrEmpty(friendAlbumData.m_sCoverCache))
                        {
                            find.HostImage = friendAlbumData.m_sCoverCache;
                        }
                        this.AlbumCollection.Add(find);
                    }
                    ));
                }
            }
            else
            {
                if (Application.Current != null)
                {
                    PhoebeGlobalUtil.Invoke_s(Application.Current.Dispatcher, DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        find.FriendAlbumCount = friendAlbumData.PhotoCount;
                        find.AlbumName = friendAlbumData.m_sAlbumName;
                        find.FriendAlbumAuthrity = friendAlbumData.m_AuthEnum;
                        if (!string.IsNullOrEmpty(friendAlbumData.m_sCoverCache))
                        {
                            find.HostImage = friendAlbumData.m_sCoverCache;
                        }
                    }
                    ));
                }
            }
            // Returns true on every path, including when no current Application exists and nothing
            // was added or changed.
            return true;
        }

        public bool RemoveFriendAlbum(long albumID)
        {
            bool result = false;
            FriendAlbum find = this.Find(albumID);
            if (Application.Current != null)
            {
                PhoebeGlobalUtil.Invoke_s(Application.Current.Dispatcher, DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    // An ID that is not in the list counts as a successful removal.
                    if (find == null)
                    {
                        result = true;
                        return;
                    }
                    try
                    {
                        this.AlbumCollection.Remove(find);
                        result = true;
                    }
                    catch (Exception)
                    {
                        result = false;
                    }
                }
                ));
            }
            // False only when there is no current Application or when Remove throws; removing an
            // album that is not present returns true.
            return result;
        }

        public bool ModifyFriendAlbumCover(long albumID, string sAlbumCover)
        {
            bool result = false;
            FriendAlbum find = this.Find(albumID);
            // A missing album counts as success, and a found album is a success once its cover is
            // set.
            if (find == null)
            {
                result = true;
            }
            else
            {
                if (Application.Current != null)
                {
                    // Unlike AddFriendAlbum, the cover is assigned even when it is null or empty,
                    // which clears any image the album showed.
                    PhoebeGlobalUtil.Invoke_s(Application.Current.Dispatcher, DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        find.HostImage = sAlbumCover;
                        result = true;
                    }
                    ));
                }
            }
            return result;
        }

        /// <summary>
        /// Name and cover default to an empty string rather than null, so bound text and image
        /// sources start out empty.
        /// </summary>
        public static readonly DependencyProperty HostImageProperty =
            DependencyProperty.Register("HostImage", typeof(string), typeof(FriendInfo), new PropertyMetadata(string.Empty, null));

        public static readonly DependencyProperty FriendNameProperty =
            DependencyProperty.Register("FriendName", typeof(string), typeof(FriendInfo), new PropertyMetadata(string.Empty, null));

        public static readonly DependencyProperty AlbumCollectionProperty =
            DependencyProperty.Register("AlbumCollection", typeof(ObservableCollection<FriendAlbum>), typeof(FriendInfo), new PropertyMetadata(null, null));
    }
}
