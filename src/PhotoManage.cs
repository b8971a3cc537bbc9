/*
 * Keeps UI-bound lists of local folders and photos in step with other work. PhotoListOperations
 * applies or posts changes to the shared photo list held in FManagerDatas.
 * LocalFolderDataCollection is an observable collection of folder entries looked up by GUID, and
 * its mutations take one static lock shared by all instances. Each change to the collection
 * refreshes an import-tip visibility and a folder count that bindings can watch through
 * PropertyChanged.
 */
using System.Security.Cryptography;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.IO.Compression;
using Com.Zenvalor.Phoebe.PhoebeGlobal;
using Com.Zenvalor.Phoebe.AlbumList;

namespace Com.Zenvalor.Phoebe.FManager
{   
    //数据缓存类
    public class PhotoListOperations
    {
        //删除右侧数据集合中的照片
        public static void DeleteRightDataSourceByPhotoID(string photoID)
        {
            // Does nothing when the photo list has not been created or no WPF application is
            // running. Otherwise the removal is queued on the UI thread with BeginInvoke, and this
            // method returns before it runs.
            if (FManagerDatas.s_lstPhotosShow != null && System.Windows.Application.Current != null)
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.Normal,
                    new ThreadStart(delegate()
                        {
                            FManagerDatas.s_lstPhotosShow.DeletePhotoByPhotoID(photoID);
                        }));                
            }
        }

        /// <summary>
        /// Sets the album type before the ID on the caller's thread, without the dispatcher; the
        /// shared list must already exist.
        /// </summary>
        public static void SetIDInPhotoShow(string idString, AlbumType albumType)
        {
            FManagerDatas.s_lstPhotosShow.AlbumType = albumType;
            FManagerDatas.s_lstPhotosShow.ID = idString;
        }
    }

    public class LocalFolderDataCollection : ObservableCollection<LocalFolderDataInfo>, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string info)
        {
            if (null != PropertyChanged)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public LocalFolderDataCollection()
        {
            // Subscribing here makes every later add or remove refresh the tip visibility and the
            // count.
            this.CollectionChanged += new NotifyCollectionChangedEventHandler(LocalFolderDataCollection_CollectionChanged);
        }

        /// <summary>
        /// The default Visibility value is Visible and the count starts at 0, which matches an
        /// empty collection before any change fires.
        /// </summary>
        private System.Windows.Visibility m_ImportFolderTipVisi;
        private int m_iLocalFolderCount;


        private void LocalFolderDataCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Example: removing the last folder leaves Count at 0, so the import tip becomes
            // Visible and LocalFolderCountProperty becomes 0.
            if (this.Count > 0)
            {
                ImportFolderTipVisi = Visibility.Collapsed;
            }
            else
            {
                ImportFolderTipVisi = Visibility.Visible;
            }
            LocalFolderCountProperty = Count;
        }

        //调用相册本地数据结构，添加数据
        public LocalFolderDataInfo AddFolderDataInfo(string folderFullPath, string folderShortPath, int count, int syn)
        {
            // Appends on the calling thread with no GUID lookup, so each call adds a new entry.
            lock (s_lockData)
            {
                LocalFolderDataInfo localFolderDataInfo = new LocalFolderDataInfo(folderFullPath, folderShortPath, count, syn);
                this.Add(localFolderDataInfo);

                return (localFolderDataInfo);
            }
        }

        public LocalFolderDataInfo AddFolderDataInfo(string folderFullPath, string folderShortPath, int count, string guid, int syn)
        {
            LocalFolderDataInfo tempLocFolder = null;
            // This first lookup is the return value when no application is running, in which case
            // nothing is added or changed.
            lock (s_lockData)
            {
                tempLocFolder = FindLocalFolderDataInfo(guid);
            }
            if (System.Windows.Application.Current != null)
            {
                // The delegate runs on the dispatcher and repeats the lookup under the lock, so an
                // entry with this GUID is updated in place rather than added twice. It writes the
                // captured tempLocFolder, which is what this method returns.
                PhoebeGlobalUtil.Invoke_s(System.Windows.Application.Current.Dispatcher,
                          System.Windows.Threading.DispatcherPriority.Normal,
                          new ThreadStart(delegate()
                          {
                              lock (s_lockData)
                              {
                                  tempLocFolder = FindLocalFolderDataInfo(guid);
                                  if (tempLocFolder == null)
                                  {
                                      tempLocFolder = new LocalFolderDataInfo(folderFullPath, folderShortPath, count, guid, syn);
                                      Add(tempLocFolder);
                                  }
                                  else
                                  {
                                      tempLocFolder.FolderFullPath = folderFullPath;
                                      tempLocFolder.FolderShortPathProperty = folderShortPath;
                                      tempLocFolder.FilesCountProperty = count;
                                      tempLocFolder.SynStateProperty = syn;
                                  }
                              }
                          }));
            }
            return (tempLocFolder);
        }

        /// <summary>
        /// Same first-match search as FindLocalFolderDataInfo, but without taking the lock.
        /// </summary>
        public LocalFolderDataInfo GetFolderDataInfo(string guid)
        {
            foreach (LocalFolderDataInfo temp in this)
            {
                if (temp.GuidFolderData == guid)
                    return (temp);
            }

            return (null);
        }

        //修改相册的数量
        public void ModifyFolderDataInfoCount(string guid, int count)
        {
            // An unknown GUID is ignored silently, as in the delete, rename and path methods
            // below.
            lock (s_lockData)
            {
                LocalFolderDataInfo tempLocFolder = FindLocalFolderDataInfo(guid);
                if (null != tempLocFolder)
                {
                    tempLocFolder.FilesCountProperty = count;
                }
            }
        }

        /// <summary>
        /// Linear search returning the first entry with a matching GUID, or null; every caller in
        /// this class holds s_lockData around it.
        /// </summary>
        private LocalFolderDataInfo FindLocalFolderDataInfo(string guid)
        {
            foreach (LocalFolderDataInfo temp in this)
            {
                if (temp.GuidFolderData == guid)
                    return (temp);
            }

            return (null);
        }

        //按GUID删除删除本地存储的数据
        public void DeleteLocalFolderDataSource(string guid)
        {
            lock (s_lockData)
            {
                LocalFolderDataInfo tempDelete = FindLocalFolderDataInfo(guid);
                if (tempDelete != null)
                {
                    this.Remove(tempDelete);
                }
            }
        }

        public void ModifyFolderNoderSynInfo(string guid, int synState)
        {
            lock (s_lockData)
            {
                LocalFolderDataInfo tempFolder = FindLocalFolderDataInfo(guid);
                if (tempFolder != null)
                {
                    tempFolder.SynStateProperty = synState;
                }
            }
        }

        public void ModifyLocalFolderName(string folderGuid, string folderName)
        {
            lock (s_lockData)
            {
                LocalFolderDataInfo tempFolder = FindLocalFolderDataInfo(folderGuid);
                if (tempFolder != null)
                {
                    tempFolder.FolderShortPathProperty = folderName;
                }
            }
        }

        public void ModifyLocalFolderPath(string folderGuid, string folderPath)
        {
            lock (s_lockData)
            {
                LocalFolderDataInfo tempFolder = FindLocalFolderDataInfo(folderGuid);
                if (tempFolder != null)
                {
                    tempFolder.FolderFullPath = folderPath;
                }
            }
        }

        /// <summary>
        /// The setter raises the change notice even when the value is unchanged.
        /// </summary>
        public System.Windows.Visibility ImportFolderTipVisi
        {
            get 
            {
                return (m_ImportFolderTipVisi);
            }
            set 
            {
                m_ImportFolderTipVisi = value;
                OnPropertyChanged("ImportFolderTipVisi");
            }
        }

        /// <summary>
        /// Mirrors Count after each collection change, so bindings get a notice without watching
        /// the collection itself.
        /// </summary>
        public int LocalFolderCountProperty
        {
            get 
            {
                return (m_iLocalFolderCount);
            }
            set 
            {
                m_iLocalFolderCount = value;
                OnPropertyChanged("LocalFolderCountProperty");
            }
        }

        //设置调用切换文件夹的时候 设置其选中项
        public bool SelectedFolderListBoxItem(string folderGuid)
        {
            // Only sets this entry's flag to true and reports whether the GUID was found; other
            // entries' flags are left as they are.
            lock (s_lockData)
            {
                LocalFolderDataInfo tempSelect = FindLocalFolderDataInfo(folderGuid);
                if (tempSelect != null)
                {
                    tempSelect.FolderListBoxItemIsSelected = true;
                    return (true);
                }

                return (false);
            }
        }
        /// <summary>
        /// Static, so one lock guards every LocalFolderDataCollection instance, not just this one.
        /// </summary>
        private static readonly object s_lockData = new object();
    }


}
