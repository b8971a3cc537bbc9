/*
 * Keeps a bindable list of friend entries, plus a host image path and the user's own account name,
 * as WPF dependency properties. Each method that looks up or changes the list wraps that work in a
 * delegate and passes it, with the Application.Current dispatcher and Normal priority, to
 * Invoke_s. Adding, clearing and deleting also run under one static lock. Adding and deleting
 * first call Find to look the name up. When Application.Current is null there is no dispatcher, so
 * none of these methods touch the collection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Collections.ObjectModel;

namespace Com.Zenvalor.Phoebe.FManager
{
    //*******************************************************************
    /// <summary>
    /// MyFriendsDataSource
    /// </summary>
    //*******************************************************************
       
    public class MyFriendsDataSource : DependencyObject
    {
        /// <summary>
        /// Static, so one lock is shared by every instance. Find and the three login-status methods
        /// never take it.
        /// </summary>
        private static object m_LockObject = new object();
        #region Fields
        public static readonly DependencyProperty HostImageProperty = DependencyProperty.Register("HostImage", typeof(string), 
                                                                                                    typeof(MyFriendsDataSource), 
                                                                                                    new PropertyMetadata(string.Empty));
        /// <summary>
        /// The metadata default is null because a collection given there would be shared by all
        /// instances.
        /// </summary>
        public static readonly DependencyProperty AccountsCollectionProperty = DependencyProperty.Register("AccountsCollection", 
                                                                                                 typeof(ObservableCollection<FriendInfo>),
                                                                                                 typeof(MyFriendsDataSource),
                                                                                                 new PropertyMetadata(null));
        public static readonly DependencyProperty MyAccountNameProperty = DependencyProperty.Register("MyAccountName",
                                                         typeof(string),
                                                         typeof(MyFriendsDataSource),
                                                         new PropertyMetadata(""));
        #endregion

        #region Constructor
        public MyFriendsDataSource()
        {
            // Each instance gets its own empty list here, which is why the dependency property
            // default can stay null.
            AccountsCollection = new ObservableCollection<FriendInfo>();
        }
        #endregion

        #region properties
        public string HostImage {
            get { return (string)GetValue(HostImageProperty); }
            set { SetValue(HostImageProperty, value); }
        }

        public ObservableCollection<FriendInfo> AccountsCollection
        {
            get { return (ObservableCollection<FriendInfo>)GetValue(AccountsCollectionProperty); }
            set { SetValue(AccountsCollectionProperty, value); }
        }

        public string MyAccountName {
            get { return (string)GetValue(MyAccountNameProperty); }
            set { SetValue(MyAccountNameProperty, value); }
        }
        #endregion


        #region public methods
        /// <summary>
        /// Adds the friend only when no entry with the same FriendName is found. Returns the entry
        /// already in the collection, or the argument when it was added.
        /// </summary>
        public FriendInfo AddFriendInfo(FriendInfo friendInfo) {
            // thread safe
            lock (m_LockObject)
            {
                FriendInfo friendInfoNew = null;
                // Find runs while this thread holds the lock. Another AddFriendInfo or
                // DeleteFriend therefore cannot run between this lookup and the insert below.
                friendInfoNew = Find(friendInfo.FriendName);
                if (friendInfoNew == null)
                {
                    // Without an Application nothing is added, yet the argument is still returned
                    // below as if it had been.
                    if (Application.Current != null)
                    {
                        Dispatcher dispatcher = Application.Current.Dispatcher;
                        DispatcherPriority priority = DispatcherPriority.Normal;
                        System.Threading.ThreadStart action =
                           delegate
                           {
                               this.AccountsCollection.Add(friendInfo);
                           };

                        Phoebe.PhoebeGlobal.PhoebeGlobalUtil.Invoke_s(dispatcher, priority, action);
                    }
                    friendInfoNew = friendInfo;
                }

                return friendInfoNew;
            }
        }

        /// <summary>
        /// Returns null both when no entry has the name and when Application.Current is null.
        /// </summary>
        public FriendInfo Find(string sFriendName)
        {
            FriendInfo find = null;
            if (Application.Current != null)
            {
                Dispatcher dispatcher = Application.Current.Dispatcher;
                DispatcherPriority priority = DispatcherPriority.Normal;
                System.Threading.ThreadStart action = delegate
                {
                    // The scan runs from the end, so the last match wins. For example, with names
                    // "a", "b", "a" at indices 0 to 2, Find("a") returns the entry at index 2.
                    for (int i = this.AccountsCollection.Count - 1; i >= 0; --i)
                    {
                        if (this.AccountsCollection[i].FriendName == sFriendName)
                        {
                            find = this.AccountsCollection[i];
                            // This return exits only the delegate. The result reaches the caller
                            // through the captured local.
                            return;
                        }
                    }
                    return;
                };

                Phoebe.PhoebeGlobal.PhoebeGlobalUtil.Invoke_s(dispatcher, priority, action);
            }

            // The caller gets whatever the delegate assigned by the time Invoke_s returned. If no
            // assignment happened, it stays null.
            return find;
        }

        public void ClearAllFriendData() {
            lock (m_LockObject)
            {
                if (Application.Current != null)
                {
                    Dispatcher dispatcher = Application.Current.Dispatcher;
                    DispatcherPriority priority = DispatcherPriority.Normal;
                    System.Threading.ThreadStart action = delegate
                    {
                        // ClearAllAlbum is called on each entry before Clear, because afterwards
                        // the entries can no longer be reached from this list.
                        for (int i = this.AccountsCollection.Count - 1; i >= 0; --i)
                        {
                            this.AccountsCollection[i].ClearAllAlbum();
                        }
                        this.AccountsCollection.Clear();
                        // MyAccountName is reset along with the list, but HostImage is left
                        // unchanged.
                        this.MyAccountName = string.Empty;
                    };

                    Phoebe.PhoebeGlobal.PhoebeGlobalUtil.Invoke_s(dispatcher, priority, action);
                }

            }
        }

        /// <summary>
        /// Get friend's last login loaded status
        /// </summary>
        /// <returns>true: it's loaded already; false: it's not loaded;
        /// null: friend not exist</returns>
        public bool? GetFriendLoginLoadedStatus(string sFriendName)
        {
            // A null result covers both a missing friend and a missing Application, since Find
            // returns null in both cases.
            FriendInfo info = Find(sFriendName);
            if(info!=null)
                return info.IsLoginLoaded;

            return null;
        }

        public void SetFriendLoginLoadedStatus(string sFriendName, bool isLoginLoaded) {
            FriendInfo info = Find(sFriendName);
            // The flag is set from the calling thread, not through the dispatcher like the lookup
            // above.
            if (info != null)
                info.IsLoginLoaded = isLoginLoaded;
        }

        /// <summary>
        /// Used to mark every friend as loaded or not loaded, for example after a login. Like Find,
        /// it reads the collection through the dispatcher without taking the lock, and only sets a
        /// flag on each entry. Without an Application nothing is changed.
        /// </summary>
        public void SetAllFriendLoginLoadedStatus(bool isLoginLoaded)
        {
            if (Application.Current != null)
            {
                Phoebe.PhoebeGlobal.PhoebeGlobalUtil.Invoke_s(Application.Current.Dispatcher, DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate
                {
                    for (int i = this.AccountsCollection.Count - 1; i >= 0; --i)
                    {
                        // Only the flag changes, so the list itself is not modified and needs no
                        // lock here.
                        this.AccountsCollection[i].IsLoginLoaded = isLoginLoaded;
                    }
                }));
            }
        }

        public void DeleteFriend(string sFriendName)
        {
            lock (m_LockObject)
            {
                // The lookup happens under the lock, so the entry found cannot be removed by
                // another DeleteFriend before the removal below.
                FriendInfo find = Find(sFriendName);
                if (find != null)
                {
                    if (Application.Current != null)
                    {
                        Dispatcher dispatcher = Application.Current.Dispatcher;
                        DispatcherPriority priority = DispatcherPriority.Normal;
                        System.Threading.ThreadStart action = delegate
                        {
                            // The delegate captures the exact instance Find returned. Its albums
                            // are cleared first, and then that instance is removed from the list.
                            find.ClearAllAlbum();
                            this.AccountsCollection.Remove(find);
                        };

                        Phoebe.PhoebeGlobal.PhoebeGlobalUtil.Invoke_s(dispatcher, priority, action);
                    }
                }
            }
        }

        #endregion
    }
}
