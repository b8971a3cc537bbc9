/*
 * Holds the print basket, where BasketPhoto wraps a Photo and registers itself with
 * PhotoCombinObjectManager. PhotosBasketCollection keeps basket items in two observable lists plus
 * a string-keyed index. PhotosData points at DataSource in the Normal print state and at the
 * print-add list in PrintAdd, so add, remove and update calls act on whichever list is current.
 * Every index key is built from the photo's local path or web ID together with the current
 * PrintState, so one photo can have one entry per state. Adds and removals take s_lockData, check
 * the index first, change the shown list, then set the matching right-side photo's HasInBasket
 * flag, while path- and ID-based removals gather matching keys across all states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.ComponentModel;

using System.Collections;
using System.Data;
using System.Windows.Threading;
using System.Threading;
using System.Windows.Controls;
using Com.Zenvalor.Phoebe.PhoebeGlobal;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 信息中心图片数据.
    /// </summary>
    public class BasketPhoto: DependencyObject, INotifyPropertyChanged
    {
        /// <summary>
        /// 基础图片.
        /// </summary>
        private Photo m_Photo;
        /// <summary>
        /// 属性变更事件.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// 图片属性变化事件触发模块.
        /// </summary>
        /// <param name="propertyName"></param>
        private void RaisePropetyChanged(string propertyName)
        {
            // With no subscriber attached the call does nothing; otherwise each handler gets this
            // BasketPhoto as sender.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// 构造函数.
        /// </summary>
        /// <param name="photo">线上线下同一构造函数.</param>
        public BasketPhoto(Photo photo)
        {
            // Every constructor registers the new wrapper with PhotoCombinObjectManager right
            // after the photo is set, so the manager receives a wrapper whose PhotoProperty is
            // already filled; setting the field directly raises no PropertyChanged.
            this.m_Photo = photo;
            PhotoCombinObjectManager.UniqueInstance.Add(this);
        }


        /// <summary>
        /// 构造函数.
        /// </summary>
        /// <param name="sFilePath">本地图片跟新图片的构造函数.</param>
        /// <param name="albumType"></param>
        /// <param name="photoID"></param>
        public BasketPhoto(string sFilePath, Com.Zenvalor.Phoebe.PhoebeGlobal.AlbumType albumType, long photoID)
        {
            // The photo ID given here is what the index key uses when the album type is Web.
            m_Photo = new Photo(sFilePath, albumType, photoID);
            PhotoCombinObjectManager.UniqueInstance.Add(this);
        }
        /// <summary>
        /// 构造函数.
        /// </summary>
        /// <param name="sFilePath">本地图片构造函数.</param>
        public BasketPhoto(string sFilePath, Com.Zenvalor.Phoebe.PhoebeGlobal.AlbumType albumType)
        {
            // For non-Web album types the index key uses only FilePath, so having no ID argument
            // does not affect basket lookups.
            m_Photo = new Photo(sFilePath, albumType);
            PhotoCombinObjectManager.UniqueInstance.Add(this);
        }
        /// <summary>
        /// 属性访问访问器.
        /// </summary>
        public Photo PhotoProperty
        {
            set
            {
                // Replacing the wrapped photo notifies listeners, but the PhotoCombinObjectManager
                // registration made in the constructor is not repeated.
                this.m_Photo = value; 
                this.RaisePropetyChanged("PhotoProperty");
            }
            get { return this.m_Photo; }
        }
    }

    /// <summary>
    /// 信息中心(冲印篮)对应的数据管理类,在此类中,实现了对信息中心(冲印篮)的图片的添加和删除.
    /// </summary>
    public class PhotosBasketCollection : PhotoListBase
    {
        /// <summary>
        /// 展开状态，展开/收缩.
        /// </summary>
        public static readonly DependencyProperty ExpandStateProperty = DependencyProperty.Register("ExpandState", typeof(PhotosBasketStates), typeof(PhotosBasketCollection), new PropertyMetadata(PhotosBasketStates.Expanded));
        /// <summary>
        /// 图片DataSource数据源的对象.
        /// </summary>
        public ObservableCollection<BasketPhoto> DataSource;
        /// <summary>
        /// 正常状态.(冲印状态，普通状态，定制冲印).
        /// </summary>
        public PhotosBasketStates m_NormalBasketState;
        /// <summary>
        /// 冲印状态属性.
        /// </summary>
        public static readonly DependencyProperty PrintStateProperty = DependencyProperty.Register("PrintState",
            typeof(PhotosBasketPrintStates), typeof(PhotosBasketCollection), new PropertyMetadata(PhotosBasketPrintStates.Normal, OnPrintStatePropertyChanged));
        /// <summary>
        /// 快速查找图片.
        /// </summary>
        private Dictionary<string, BasketPhoto> m_QuickIndex;
        /// <summary>
        /// 印数据.
        /// </summary>
        public static readonly DependencyProperty PrintPhotoSizeProperty = DependencyProperty.Register("PrintPhotoSize", typeof(Com.Zenvalor.Phoebe.PhoebeGlobal.PhotoSize), typeof(PhotosBasketCollection), new PropertyMetadata(Com.Zenvalor.Phoebe.PhoebeGlobal.PhotoSize.SixInch));

        /// <summary>
        /// 冲印图片数据.
        /// </summary>
        public static readonly DependencyProperty PhotosDataProperty = DependencyProperty.Register("PhotosData", typeof(ObservableCollection<BasketPhoto>), typeof(PhotosBasketCollection), new PropertyMetadata(null));


        /// <summary>
        /// 正常状态添加图片列表.
        /// </summary>
        private ObservableCollection<BasketPhoto> m_listPrintAddPhotos;
       
        /// <summary>
        /// 信息中心(冲印篮)数据构造函数.
        /// </summary>
        public PhotosBasketCollection()
        {
            m_QuickIndex = new Dictionary<string, BasketPhoto>();
            DataSource = new ObservableCollection<BasketPhoto>();
            m_listPrintAddPhotos = new ObservableCollection<BasketPhoto>();
            PhotosData = DataSource;
            // Normal is already the metadata default, so this SetValue does not change the
            // effective value and WPF does not call OnPrintStatePropertyChanged; that is why
            // PhotosData is pointed at DataSource on the line above.
            this.PrintState = PhotosBasketPrintStates.Normal;
        }

        /// <summary>
        /// 展开状态，展开/收缩.
        /// </summary>
        public PhotosBasketStates ExpandState
        {
            get
            {
                return (PhotosBasketStates)(this.GetValue(ExpandStateProperty));
            }
            set
            {
                // Expanded is the default value, and while it holds both add methods refuse every
                // photo.
                this.SetValue(ExpandStateProperty, value);
            }
        }
        /// <summary>
        /// 冲印状态属性.
        /// </summary>
        public PhotosBasketPrintStates PrintState
        {
            get
            {
                PhotosBasketPrintStates value = PhotosBasketPrintStates.Normal;
                if (Application.Current != null)
                {
                    // The read runs in a delegate passed to PhoebeGlobalUtil.Invoke_s on the
                    // application dispatcher, and the captured value is returned after that call;
                    // with no Application.Current the getter returns Normal without reading the
                    // property.
                    PhoebeGlobal.PhoebeGlobalUtil.Invoke_s(Application.Current.Dispatcher, DispatcherPriority.Normal, new ThreadStart(() => 
                        {
                            value = (PhotosBasketPrintStates)(this.GetValue(PrintStateProperty));
                        }));
                }
                return value;
            }
            set
            {
                // Setting a different value runs OnPrintStatePropertyChanged, which swaps
                // PhotosData, and every key built afterward carries the new state name.
                this.SetValue(PrintStateProperty, value);
            }
        }
        /// <summary>
        /// 冲印状态属性,属性值变化函数.
        /// 有添加状态切换，普通状态切换.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnPrintStatePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            PhotosBasketCollection c = sender as PhotosBasketCollection;

            PhotosBasketPrintStates state = (PhotosBasketPrintStates)e.NewValue;
            if (sender == null)
            {
                return;
            }
            //切换为普通状态.
            if (state == PhotosBasketPrintStates.Normal)
            {
                // Normal shows the main basket list, so later adds and removes made through
                // PhotosData act on DataSource.
                if (c.PhotosData != c.DataSource)
                {
                    c.PhotosData = c.DataSource;
                }
            }
            //切换为添加状态.
            else if (state == PhotosBasketPrintStates.PrintAdd)
            {
                // PrintAdd shows the separate print-add list, and items added now go there with
                // keys ending in ;PrintAdd. Any other state leaves PhotosData as it is.
                if (c.PhotosData != c.PrintAddPhotosData)
                {
                    c.PhotosData = c.PrintAddPhotosData;
                }
            }



        }
        /// <summary>
        /// 印数据.
        /// </summary>
        public PhotoSize PrintPhotoSize
        {
            get
            {
                return (PhotoSize)(this.GetValue(PrintPhotoSizeProperty));
            }
            set
            {
                this.SetValue(PrintPhotoSizeProperty, value);
            }
        }
         /// <summary>
        /// 信息中心(冲印篮)对应显示区域的图片数据源.
        /// </summary>
        public ObservableCollection<BasketPhoto> PhotosData
        {
            get
            {
                // Uses the same dispatcher read as PrintState; without Application.Current this
                // returns null rather than either list.
                ObservableCollection<BasketPhoto> data = null;
                if (Application.Current != null)
                {
                    PhoebeGlobal.PhoebeGlobalUtil.Invoke_s(Application.Current.Dispatcher, DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            data = (ObservableCollection<BasketPhoto>)(this.GetValue(PhotosDataProperty));
                        }));
                }
                return data;

            }
            set
            {
                // The constructor and OnPrintStatePropertyChanged assign DataSource or
                // PrintAddPhotosData here.
                this.SetValue(PhotosDataProperty, value);
            }
        }
        /// <summary>
        /// 普通添加选中列表数据访问器.
        /// </summary>
        public ObservableCollection<BasketPhoto> PrintAddPhotosData
        {
            get
            {
                // Returns the list itself, not a copy, so changes made by callers show up in the
                // basket view while PrintAdd is active.
                return this.m_listPrintAddPhotos;
            }
        }
        /// <summary>
        /// 添加ToollBar上，上次冲印尺寸添加选中 发出来的消息.
        /// 图片所在的大小为尺寸，类似于cache图片大小，选中的图片的size跟 lastpintsize相同
        /// </summary>
        /// <param name="photo"></param>
        /// <returns></returns>
        public bool AddPhotoToBasketbyOldPrintSize(BasketPhoto photo)
        {
            // Follows AddPhotoToBasket step for step, except that it does not refuse a right-side
            // list showing a Fantaty, Scene or Crop album; a null photo yields false.
            if (photo == null)
            {
                return false;
            }
            //缩放状态不允许添加.
            if (this.ExpandState == PhotosBasketStates.Expanded)
            {
                return false;
            }

            lock (s_lockData)
            {
                // ContainPhoto gives null only for a null Photo, false when the current-state key
                // is absent, and true when it is present.
                bool? bIsContain = ContainPhoto(photo.PhotoProperty);

                // For bool?, !null is null, so this holds only when bIsContain is false. A photo
                // already present returns true without a second insert, and a null Photo returns
                // false.
                if (!bIsContain == true && bIsContain != null)
                {
                    // The photo's selection flag is cleared through the ListBoxItem.IsSelected
                    // attached property before the photo appears in the basket.
                    photo.PhotoProperty.SetValue(ListBoxItem.IsSelectedProperty, false);
                    // Newest items go to the front of whichever list PhotosData currently points
                    // at.
                    this.PhotosData.Insert(0, photo);
                    // The key matches the one ContainPhoto just tested, e.g.
                    // Local:C:\p.jpg;Normal, so Dictionary.Add does not meet an existing key here
                    // while the lock is held.
                    this.m_QuickIndex.Add(GetPhotoKey(photo.PhotoProperty.FilePath, photo.PhotoProperty.PhotoIDProperty.ToString(), photo.PhotoProperty.AlbumTypeProperty == AlbumType.Web), photo);
                    // If PhotoCombinObjectManager has a right-side copy of the same photo, its
                    // in-basket marker is set.
                    RightShowPhoto rsPhoto = PhotoCombinObjectManager.UniqueInstance.GetRightPhoto(photo.PhotoProperty);
                    if (rsPhoto != null)//选中图片对应的右侧图片的状态更改.
                    {
                        rsPhoto.HasInBasket = true;
                    }
                    return true;
                }
                else if (bIsContain == true)
                {
                    return true;
                }
                else if (bIsContain == null)
                {
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// 增加图片到信息中心(冲印篮).
        /// </summary>
        /// <param name="photo"></param>
        /// <returns></returns>
        public bool AddPhotoToBasket(BasketPhoto photo)
        {
            // Refuses null photos and every add while Expanded, then refuses when the right-side
            // list shows a Fantaty, Scene or Crop album, whatever the photo's own type is.
            if (photo == null)
            {
                return false;
            }
            //缩放状态不允许添加.
            if (this.ExpandState == PhotosBasketStates.Expanded)
            {
                return false;
            }
            //Fantaty,Scene,Crop类型的图片不允许加入篮中.
            if (FManagerDatas.s_lstPhotosShow.AlbumType == AlbumType.Fantaty
                || FManagerDatas.s_lstPhotosShow.AlbumType == AlbumType.Scene
                || FManagerDatas.s_lstPhotosShow.AlbumType == AlbumType.Crop)
            {
                return false;
            }


            lock (s_lockData)
            {
                bool? bIsContain = ContainPhoto(photo.PhotoProperty);

                if (!bIsContain == true && bIsContain != null)
                {
                    photo.PhotoProperty.SetValue(ListBoxItem.IsSelectedProperty, false);
                    this.PhotosData.Insert(0, photo);
                    this.m_QuickIndex.Add(GetPhotoKey(photo.PhotoProperty.FilePath, photo.PhotoProperty.PhotoIDProperty.ToString(), photo.PhotoProperty.AlbumTypeProperty == AlbumType.Web), photo);
                    RightShowPhoto rsPhoto = PhotoCombinObjectManager.UniqueInstance.GetRightPhoto(photo.PhotoProperty);
                    if (rsPhoto != null)//选中图片对应的右侧图片的状态更改.
                    {
                        rsPhoto.HasInBasket = true;
                    }
                    return true;
                }
                else if (bIsContain == true)
                {
                    return true;
                }
                else if (bIsContain == null)
                {
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// 获取添加列表.
        /// </summary>
        /// <returns></returns>
        public ArrayList GetPrintAddPhotos()
        {
            // The ArrayList constructor copies the current elements, so the result is a snapshot
            // that later changes to the print-add list do not alter.
            return new ArrayList(this.PrintAddPhotosData);
        }
        /// <summary>
        /// 从信息中心(冲印篮)中删除此图片.
        /// </summary>
        /// <param name="photo"></param>
        /// <returns></returns>
        public bool RemovePhoto(BasketPhoto photo)
        {
            if (photo == null)
            {
                return false;
            }
            lock (s_lockData)
            {
                // The lookup uses the key for the current PrintState, so an entry added under the
                // other state is not found here and false is returned.
                bool? bIsContain = ContainPhoto(photo.PhotoProperty);
                if (bIsContain == true)
                {
                    string sKey = GetPhotoKey(photo.PhotoProperty.FilePath, photo.PhotoProperty.PhotoIDProperty.ToString(), photo.PhotoProperty.AlbumTypeProperty == AlbumType.Web);
                    // The indexed wrapper is removed rather than the argument, because a different
                    // BasketPhoto for the same photo maps to the same key.
                    BasketPhoto deletePhoto = this.m_QuickIndex[sKey];
                    // If the indexed item is not in the currently shown list, the method returns
                    // false and the index keeps its entry.
                    if (this.PhotosData.Remove(deletePhoto))
                    {
                        RightShowPhoto rsPhoto = PhotoCombinObjectManager.UniqueInstance.GetRightPhoto(photo.PhotoProperty);
                        if (rsPhoto != null)
                        {
                            rsPhoto.HasInBasket = false;
                        }
                        this.m_QuickIndex.Remove(sKey);
                        // Order is shown list, right-side flag, index, and then
                        // PhotoCombinObjectManager.Delete with DeletePhotoType.Basket.
                        PhotoCombinObjectManager.UniqueInstance.Delete(photo.PhotoProperty, DeletePhotoType.Basket);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// 从信息中心(冲印篮)中删除此图片.
        /// </summary>
        /// <param name="photo"></param>
        /// <returns></returns>
        public bool RemovePhotoAsOther(Photo photo)
        {
            if (photo == null)
            {
                return false;
            }
            lock (s_lockData)
            {
                // Builds the current-state key from a bare Photo and hands the indexed wrapper to
                // RemovePhoto. Monitor locks are reentrant, so the nested lock in RemovePhoto does
                // not block this thread.
                string sKey = GetPhotoKey(photo.FilePath, photo.PhotoIDProperty.ToString(), photo.AlbumTypeProperty == AlbumType.Web);
                if (this.m_QuickIndex.ContainsKey(sKey))
                {
                    BasketPhoto deletePhoto = this.m_QuickIndex[sKey];
                    if(deletePhoto!=null)
                    {
                        return RemovePhoto(deletePhoto);
                    }
                    return false;
                }
                return false;
            }
        }
        /// <summary>
        /// 从信息中心(冲印篮)中删除此图片.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="IsNeedDeleteAllStatus"></param>
        /// <returns></returns>
        public bool RemovePhotoAsPath(string path, bool IsNeedDeleteAllStatus)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
                lock (s_lockData)
                {
                    // With IsNeedDeleteAllStatus set, every Local entry for the path is dropped in
                    // all print states, and the result is true even when none matched.
                    if (IsNeedDeleteAllStatus)//如果需要删除所有包含此文件的图片,则删除.
                    {
                        List<string> lsKeys = this.GetKeys(path,AlbumType.Local);
                       return this.RemoveAllPhoto(lsKeys);
                    }
                    else
                    {
                        // Otherwise only the Local key for the current state is tried, e.g. path
                        // C:\p.jpg in Normal gives Local:C:\p.jpg;Normal. TryGetValue leaves
                        // deletePhoto null when the key is absent.
                        string sKey = GetPhotoKey(path, "", false);
                        BasketPhoto deletePhoto;
                        this.m_QuickIndex.TryGetValue(sKey, out deletePhoto);
                        if(deletePhoto!=null)
                        {
                            return RemovePhoto(deletePhoto);
                        }
                        return false;
                    }
                    
                }
        }
        /// <summary>
        /// 从信息中心(冲印篮)中清除所有的photo.
        /// </summary>
        public void CleanPhotos()
        {
            // The loop walks backward so a removal does not shift indexes still to be visited, and
            // the bound check skips an index that is no longer valid. Items whose current-state
            // key is missing stay in the list.
            for (int i = this.PhotosData.Count - 1; i >= 0; i--)
            {
                if (i < this.PhotosData.Count)
                {
                    this.RemovePhoto(this.PhotosData[i]);
                }
            }
        }
        /// <summary>
        /// 切换状态，发生状态转换,在快速查询表中，更换Basket状态.
        /// </summary>
        /// <param name="photo"></param>
        public void UpdatePhotoToQuickIndex(BasketPhoto photo)
        {
            lock (s_lockData)
            {
                // A new wrapper for the photo takes the old one's position, which keeps list order
                // and points the index at the new object. Nothing happens if the key is missing or
                // its item is not in the shown list.
                string sKey = GetPhotoKey(photo.PhotoProperty.FilePath, photo.PhotoProperty.PhotoIDProperty.ToString(), photo.PhotoProperty.AlbumTypeProperty == AlbumType.Web);
                if (this.m_QuickIndex.ContainsKey(sKey))
                {
                    int iPos = this.PhotosData.IndexOf(this.m_QuickIndex[sKey]);
                    if (iPos >= 0)
                    {
                        this.PhotosData.RemoveAt(iPos);
                        this.PhotosData.Insert(iPos, photo);
                        this.m_QuickIndex[sKey] = photo;
                    }
                }
            }
        }
        /// <summary>
        /// 检查图片是否存在于信息中心(冲印篮).
        /// </summary>
        /// <param name="photo"></param>
        /// <returns></returns>
        public bool? ContainPhoto(Photo photo)
        {
            if (photo == null)
            {
                return null;
            }
            // Only the current PrintState's key is checked; web photos match by ID alone and local
            // ones by path alone.
            string sKey = GetPhotoKey(photo.FilePath, photo.PhotoIDProperty.ToString(), photo.AlbumTypeProperty == AlbumType.Web);
            return this.m_QuickIndex.ContainsKey(sKey);
        }
        /// <summary>
        /// 检查图片是否存在于信息中心（冲印篮).
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool? ContainPhoto(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            // Path lookups always build a Local key, so web photos are never matched here.
            string sKey = GetPhotoKey(path, "",false);
            return this.m_QuickIndex.ContainsKey(sKey);
        }
        /// <summary>
        /// 更新信息中(冲印篮)图片对应的匹配信息.
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="netId"></param>
        /// <param name="isWebPhoto"></param>
        /// <returns></returns>
        private string GetPhotoKey(string filePath, string netId, bool isWebPhoto)
        {
            // Keys end with the current PrintState name, e.g. Web:42;PrintAdd or
            // Local:C:\p.jpg;Normal, so the same photo can be indexed once per state; reading
            // PrintState goes through the dispatcher.
            if (isWebPhoto)
            {
                return string.Format("Web:{0};{1}", netId, this.PrintState.ToString());
            }
            else
            {
                return string.Format("Local:{0};{1}", filePath, this.PrintState.ToString());
            }
        }
        /// <summary>
        /// 维护所有选中状态.
        /// </summary>
        private void MaintainHasInBasketIcon()
        {

        }
        /// <summary>
        /// 强制删除在图片组和图片两处删除需要同步的图片.
        /// </summary>
        /// <param name="photo"></param>
        public void EnforceRemovePhoto(BasketPhoto photo)
        {
            lock (s_lockData)
            {
                List<string> lsKeys = null;
                // Web photos are matched by PhotoID and all others by FilePath. Unlike
                // RemovePhoto, this removes the photo's entries for every print state.
                if (photo.PhotoProperty.AlbumTypeProperty == AlbumType.Web)
                {
                    lsKeys = this.GetKeys(photo.PhotoProperty.PhotoIDProperty.ToString(), photo.PhotoProperty.AlbumTypeProperty);
                }
                else
                {
                    lsKeys = this.GetKeys(photo.PhotoProperty.FilePath,photo.PhotoProperty.AlbumTypeProperty);
                }
                this.RemoveAllPhoto(lsKeys);
            }
        }
        /// <summary>
        /// 获取所有与图组关联的图片列表.
        /// 本地类型的图片列表以图片的存储位置为索引项.
        /// 线上类型的图片列表以图片的Netid索引项.
        /// </summary>
        /// <param name="sId">索引项</param>
        /// <param name="type">图片类型</param>
        private List<string> GetKeys(string sId, AlbumType type)
        {
            List<string> keys = new List<string>();
            // The prefix stops at the semicolon, so it matches keys for every PrintState: sId
            // C:\p.jpg builds Local:C:\p.jpg;, which is found in both Local:C:\p.jpg;Normal and
            // Local:C:\p.jpg;PrintAdd.
            string sKey = string.Empty;//命名准则如下.
            if (type == AlbumType.Web)
            {
                sKey = string.Format("Web:{0};",sId);
            }
            else
            {
                sKey = string.Format("Local:{0};",sId);
            }
            // Keys are copied into a separate list so the caller can remove them from the
            // dictionary afterward. Any exception during enumeration is swallowed, and the keys
            // gathered so far are returned.
            try
            {
                foreach (string key in this.m_QuickIndex.Keys)
                {
                    if(key.Contains(sKey))
                    {
                        keys.Add(key);
                    }
                }
            }
            catch (Exception)
            {
            }
            return keys;
        }
        /// <summary>
        /// 从信息中心（冲印篮）中删除Id相关的所有图片.
        /// </summary>
        /// <param name="sKeys"></param>
        /// <returns></returns>
        private bool RemoveAllPhoto(List<string> sKeys)
        {
            // Returns false only for a null list; an empty list returns true.
            if (sKeys == null)
            {
                return false;
            }
            if (sKeys.Count > 0)
            {
                for (int i = sKeys.Count - 1; i >= 0; i--)
                {
                    // The keys come from GetKeys within the same locked call, so each one is
                    // expected in the index. The entry is dropped even when neither list held the
                    // item.
                    BasketPhoto deletePhoto = this.m_QuickIndex[sKeys[i]];
                    // The item is removed from DataSource and from the shown list. When both are
                    // the same list, the second Remove finds nothing, so either removal clears the
                    // right-side photo's in-basket flag.
                    bool bRemoved = this.DataSource.Remove(deletePhoto);
                    if (this.PhotosData.Remove(deletePhoto) || bRemoved)
                    {
                        RightShowPhoto rsPhoto = PhotoCombinObjectManager.UniqueInstance.GetRightPhoto(deletePhoto.PhotoProperty);
                        if (rsPhoto != null)
                        {
                            rsPhoto.HasInBasket = false;
                        }
                    }
                    this.m_QuickIndex.Remove(sKeys[i]);
                }
            }
            return true;
        }
    }
}
