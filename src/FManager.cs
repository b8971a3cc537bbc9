using System;
using System.Windows;
using System.Collections.ObjectModel;
using System.Threading;
using Com.Zenvalor.Phoebe.PhoebeGlobal;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 选中相册的数据集合
    /// </summary>
    public class ChoseAlbumDataCollection : ObservableCollection<ChoseAlbumDataInfo>
    {
        /// <summary>
        /// 查找与增删项目共用的锁
        /// </summary>
        private readonly object m_LockData = new object();

        /// <summary>
        /// 构造函数
        /// </summary>
        public ChoseAlbumDataCollection()
        {
        }

        /// <summary>
        /// 增加项目，与查找互斥
        /// </summary>
        protected override void InsertItem(int index, ChoseAlbumDataInfo item)
        {
            lock (m_LockData)
            {
                base.InsertItem(index, item);
            }
        }

        /// <summary>
        /// 删除项目，与查找互斥
        /// </summary>
        protected override void RemoveItem(int index)
        {
            lock (m_LockData)
            {
                base.RemoveItem(index);
            }
        }

        /// <summary>
        /// 相册数据集合增加项目
        /// </summary>
        /// <param name="choseAlbumName"></param>
        /// <param name="count"></param>
        /// <param name="guid"></param>
        /// <param name="syn"></param>
        public void AddChoseAlbumDataInfo(string choseAlbumName, int count, string guid, int syn)
        {
            // With no running WPF application there is no dispatcher, so the add is silently
            // dropped rather than thrown or run on the calling thread.
            if (Application.Current != null)
            {
                // Every change to this ObservableCollection goes through the application
                // dispatcher because bound WPF views must only see CollectionChanged raised on the
                // thread that owns them.
                PhoebeGlobalUtil.Invoke_s(Application.Current.Dispatcher, System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    // Duplicate guids are not rejected here, so the same album can be added twice;
                    // lookups by guid then only ever see the first match.
                    this.Add(new ChoseAlbumDataInfo(choseAlbumName, count, guid, syn));
                }));
            }
        }

        /// <summary>
        /// 相册数据集合删除项目
        /// </summary>
        /// <param name="deleteChoseAlbumDataInfo"></param>
        public void DeleteChoseAlbumDataInfo(ChoseAlbumDataInfo deleteChoseAlbumDataInfo)
        {
            // As with adding, the removal is skipped entirely when no application is running.
            if (Application.Current != null)
            {
                PhoebeGlobalUtil.Invoke_s(Application.Current.Dispatcher, System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    // Removing an item that is not in the collection does nothing, so deleting
                    // twice or deleting a stale reference is harmless.
                    Remove(deleteChoseAlbumDataInfo);
                }));
            }
        }

        /// <summary>
        /// 借助guid查询指定的选中相册节点
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public ChoseAlbumDataInfo FindeChoseAlbumDataInfo(string guid)
        {
            // The scan runs on the caller's thread under the lock that adding and removing items
            // take, so a worker thread never enumerates while the dispatcher changes the collection.
            lock (m_LockData)
            {
                foreach (ChoseAlbumDataInfo data in this)
                {
                    // Guid comparison is ordinal and case-sensitive string equality, and a null guid
                    // only matches an item whose guid is also null.
                    if (data.ChoseAlbumGuid == guid)
                    {
                        return data;
                    }
                }
            }
            // Null means no album with that guid, including when the collection is empty.
            return null;
        }

        /// <summary>
        /// 借助guid查询指定的选中相册节点并删除
        /// </summary>
        /// <param name="guid"></param>
        public void DeleteChoseAlbumDataInfo(string guid)
        {
            // The item is found before dispatching so the queued removal acts on that exact
            // object, even if another item with the same guid is added later.
            ChoseAlbumDataInfo sd = FindeChoseAlbumDataInfo(guid);
            // An unknown guid is ignored rather than reported.
            if (sd != null)
            {
                if (Application.Current != null)
                {
                    PhoebeGlobalUtil.Invoke_s(Application.Current.Dispatcher, System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        Remove(sd);
                    }));
                }
            }
        }

        /// <summary>
        /// 修改数据集合中相册的同步状态
        /// </summary>
        /// <param name="guid"></param>
        public void ModifyChoseAlbumNodeSyn(string guid, int synState)
        {
            // An unknown guid or a missing application leaves the state unchanged with no error.
            ChoseAlbumDataInfo sd = FindeChoseAlbumDataInfo(guid);
            if (sd != null)
            {
                if (Application.Current != null)
                {
                    PhoebeGlobalUtil.Invoke_s(Application.Current.Dispatcher, System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        // Only the property is set, so the item stays in place and raises its own
                        // change notification rather than a collection change.
                        sd.SyncStateProperty = synState;
                    }));
                }
            }
        }

        /// <summary>
        /// 修改相册数量
        /// </summary>
        /// <param name="guid"></param>
        public void ModifyChoseAlbumFileCount(string guid, int count)
        {
            // Lookup and dispatch follow the same pattern as the sync-state change; an unknown
            // guid is ignored.
            ChoseAlbumDataInfo sd = FindeChoseAlbumDataInfo(guid);
            if (sd != null)
            {
                if (Application.Current != null)
                {
                    PhoebeGlobalUtil.Invoke_s(Application.Current.Dispatcher, System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        // The count is stored as given, without any range check, so zero or
                        // negative values pass through unchanged.
                        sd.FilesCountProperty = count;
                    }));
                }
            }
        }
    }

    /// <summary>
    /// 新增片结果类型
    /// </summary>
    public enum AddPhotoResult
    {
        /// <summary>
        /// 指定相册不存在
        /// </summary>
        AlbumNotExist = 0,
        /// <summary>
        /// 新增成功
        /// </summary>
        Success = 1,
        /// <summary>
        /// 相册已存在相同的
        /// </summary>
        ExistPhoto = 2,
    }

    /// <summary>
    /// Each constant is the schema version for one kind of saved XML file; all are 1.0. Being
    /// const, the value is compiled into every assembly that reads it, so changing one needs those
    /// assemblies rebuilt too.
    /// </summary>
    public static class AlbumXmlVersionDefine
    {
        /// <summary>
        /// 网络相册XML版本信息
        /// </summary>
        public const double m_dNetAlbumXmlVersion = 1.0;
        /// <summary>
        /// 选中相册XML版本信息
        /// </summary>
        public const double m_dChoseAlbumXmlVersion = 1.0;
        /// <summary>
        /// 本地目录XML版本信息
        /// </summary>
        public const double m_dLocalFolderXmlVersion = 1.0;
        /// <summary>
        /// 打印项目XML版本信息
        /// </summary>
        public const double m_dPrintProjectXmlVersion = 1.0;
        /// <summary>
        /// 拍拍项目XML版本信息
        /// </summary>
        public const double m_dPaiPaiProjectXmlVersion = 1.0;
        /// <summary>
        /// 共享用户XML版本信息
        /// </summary>
        public const double m_dShareUserXmlVersion = 1.0;
        /// <summary>
        /// 好友列表XML版本信息
        /// </summary>
        public const double m_dFriendXmlVersion = 1.0;
    }

    /// <summary>
    /// 匿名用户与拍拍表示用户枚举
    /// </summary>
    public enum AnonyorUserCommuniwithYXP
    {
        /// <summary>
        /// 匿名
        /// </summary>
        Anony = 0,
        /// <summary>
        /// 用户
        /// </summary>
        User = 1
    }

    /// <summary>
    /// 窗体用户关闭的原因
    /// </summary>
    public enum CloseType
    {
        /// <summary>
        /// 确定
        /// </summary>
        OK = 0,
        /// <summary>
        /// 取消
        /// </summary>
        Cancel = 1,
        /// <summary>
        /// 是
        /// </summary>
        resTrue = 2,
        /// <summary>
        /// 否
        /// </summary>
        resfalse = 3
    }

    /// <summary>
    /// 判决是否包含云照片
    /// </summary>
    public enum ContainNetPhoto
    {
        /// <summary>
        /// 包含
        /// </summary>
        Contain = 0,
        /// <summary>
        /// 不包含
        /// </summary>
        NotContain = 1
    }

    /// <summary>
    /// 裁剪解释
    /// </summary>
    public enum CropType
    {
        /// <summary>
        /// 不需要裁剪
        /// </summary>
        NoNeedCrop = 0,
        /// <summary>
        /// 留白
        /// </summary>
        BlankSpace = 1,
        /// <summary>
        /// 自动裁剪
        /// </summary>
        CroppedbyAuto = 2,
        /// <summary>
        /// 手动裁剪
        /// </summary>
        CroppedbyUser = 3
    }

    /// <summary>
    /// Album and photo thumbnails are identified by numeric ids, while the path-based variant takes
    /// a file path.
    /// </summary>
    public delegate void DelegateDeleteAlbumThumbnail(long albumID);
    public delegate void DelegateDeletePhtotoThumbnail(long albumID, long photoID);
    public delegate void DelegateDeleteThumbnail(string sPath);

    /// <summary>
    /// Folders are identified by a string id, unlike the numeric album ids above.
    /// </summary>
    public delegate void DeleteFolderDelegate(string id);

    /// <summary>
    /// 删除照片或终止任务类型
    /// </summary>
    public enum DeletePhotoOrTerminateTask
    {
        /// <summary>
        /// 删除照片
        /// </summary>
        DeletePhoto = 0,
        /// <summary>
        /// 终止任务
        /// </summary>
        TerminateTask = 1
    }

    /// <summary>
    /// 照片删除类型
    /// </summary>
    public enum DeletePhotoType
    {
        /// <summary>
        /// 正式照片
        /// </summary>
        Right = 0,
        /// <summary>
        /// 准备照片篮
        /// </summary>
        Basket = 1,
        /// <summary>
        /// 打印项目
        /// </summary>
        Print = 2
    }

    /// <summary>
    /// 拖拽方向
    /// </summary>
    public enum DragDirection
    {
        /// <summary>
        /// 拖拽到下方
        /// </summary>
        Down = 0,
        /// <summary>
        /// 拖拽到上方
        /// </summary>
        Up = 1
    }
    /// <summary>
    ///请求获取打印项目状态操作类型
    /// </summary>
    public enum GetPrintProjectStateOpType
    {
        /// <summary>
        /// 当拍拍客户端重新获取焦点时
        /// </summary>
        byGetFocus = 0,
        /// <summary>
        /// 当定时补丁到达120秒时
        /// </summary>
        byTimerPatch = 1,
        /// <summary>
        /// 当订阅订单任务结束
        /// </summary>
        byLoginCompleted = 2,
        /// <summary>
        /// 当上传结束，非手工进行的上传，主要是打印上传和分享上传
        /// </summary>
        byUploadCompleted = 3,
        /// <summary>
        /// 当用户在订单列表界面点击刷新时
        /// </summary>
        byUserClick = 4,
        /// <summary>
        /// 当订单列表界面中来了新项目时
        /// </summary>
        byDragNew = 5,
        /// <summary>
        /// 当拖拽模型菜单打开和关闭
        /// </summary>
        byMenuOpen = 6
    }

    /// <summary>
    /// 相册Tab项索引
    /// </summary>
    public enum ImportFileOpTypeEnum
    {
        /// <summary>
        /// These values are import operation kinds, despite the tab-index summary above.
        /// </summary>
        ADD = 0,
        DELETE = 1,
        WAITING = 2
    }
    /// <summary>
    /// 打印照片尺寸索引
    /// </summary>
    public enum InchTabItemIndex
    {
        /// <summary>
        /// 全部尺寸
        /// </summary>
        AllInch = 0,
        /// <summary>
        /// 6寸尺寸
        /// </summary>
        SixInch = 1,
        /// <summary>
        /// 全幅6寸
        /// </summary>
        FullSixInch = 2,
        /// <summary>
        /// 7寸尺寸
        /// </summary>
        SevenInch = 3,
        /// <summary>
        /// 8寸尺寸
        /// </summary>
        EightInch = 4,
        /// <summary>
        /// 10寸尺寸
        /// </summary>
        TenInch = 5,
    }

    /// <summary>
    /// 打印照片集合更新来源标志
    /// </summary>
    public enum IndexErrorFlag
    {
        /// <summary>
        /// These two values only mark whether an index is right or in error, despite the summary
        /// about update sources.
        /// </summary>
        Right = 0,
        Error = 1
    }

    /// <summary>
    /// 加载相册和新增相册和重命名相册和删除相册的导入状态枚举
    /// </summary>
    public enum LoadNetAlbumStateEnum
    {
        /// <summary>
        /// 首次开始相册下相片的加载
        /// </summary>
        BeginLoad = 0,
        /// <summary>
        /// 相册加载成功
        /// </summary>
        SuccessLoad = 1,
        /// <summary>
        /// 加载下载大图失败
        /// </summary>
        BigFailLoad = 2,
        /// <summary>
        /// 加载下载缩略图失败
        /// </summary>
        SmallFailLoad = 3,
        /// <summary>
        /// 加载下载小图中
        /// </summary>
        Loading = 4,
        /// <summary>
        /// 加载网络加载错误
        /// </summary>
        NetErrorLoad = 5,
        /// <summary>
        /// 加载无状态
        /// </summary>
        None = 6,
        /// <summary>
        /// 磁盘空间满了
        /// </summary>
        DiskFullSpace = 7
    }
    /// <summary>
    /// 掩码类型
    /// </summary>
    public enum MaskType
    {
        /// <summary>
        /// 任意字符
        /// </summary>
        Any = 0,
        /// <summary>
        /// 只允许整数
        /// </summary>
        Integer = 1,
        /// <summary>
        /// 只允许小数
        /// </summary>
        Decimal = 2
    }

    /// <summary>
    /// 指示网络照片分类数组对象到指定类别数组对象
    /// </summary>
    public enum NetSynTo
    {
        /// <summary>
        /// 正常原片
        /// </summary>
        None = 0,
        /// <summary>
        /// 选中相册
        /// </summary>
        Chose = 1,
        /// <summary>
        /// 本地目录
        /// </summary>
        Local = 2
    }

    /// <summary>
    /// 编辑照片操作类型
    /// </summary>
    public enum OperateType
    {
        /// <summary>
        /// 第一次加载初始化窗口
        /// </summary>
        InitWindowbyFirstLoad = 0,
        /// <summary>
        /// 第二次加载初始化窗口
        /// </summary>
        InitWindowbySecondLoad = 1,
        /// <summary>
        /// 滑块旋转
        /// </summary>
        ResizebySlider = 2,
        /// <summary>
        /// 图片旋转
        /// </summary>
        ResizebyRotate = 3,
        /// <summary>
        /// 图片拖动
        /// </summary>
        RelocatebyDrag = 4,
        /// <summary>
        /// 留白操作
        /// </summary>
        BlankSpace = 5,
        /// <summary>
        /// 鼠标在图片上乱滑
        /// </summary>
        Nothing = 6
    }

    /// <summary>
    /// 图片来源
    /// </summary>
    public enum OriType
    {
        /// <summary>
        /// 从XML读
        /// </summary>
        fromXML = 0,
        /// <summary>
        /// 从原片读
        /// </summary>
        fromPhoto = 1,
        /// <summary>
        /// 从裁剪片读
        /// </summary>
        fromCropPhoto = 2
    }

    /// <summary>
    /// 打印媒介
    /// </summary>
    public enum PaperMeterial
    {
        /// <summary>
        /// No explicit values are given, so smooth is 0 and suede is 1; reordering them changes any
        /// stored numbers.
        /// </summary>
        smooth,
        suede
    }

    /// <summary>
    /// 打印媒介默认设置
    /// </summary>
    public enum PaperMeterialRadioSet
    {
        /// <summary>
        /// The first two entries share numbers with PaperMeterial (smooth 0, suede 1), and
        /// independent is 2; keep that order if values are cast between the two types.
        /// </summary>
        smooth,
        suede,
        independent
    }

    /// <summary>
    /// 打印项目相纸类型
    /// </summary>
    public enum PaperType
    {
        /// <summary>
        /// 数字相纸
        /// </summary>
        FuShi = 0,
        /// <summary>
        /// 克达相纸
        /// </summary>
        KeDa = 1
    }

    /// <summary>
    /// The callback takes no arguments and returns nothing, so any state it needs must be captured
    /// by the caller.
    /// </summary>
    public delegate void PhotoIdleCallBack();

    /// <summary>
    /// 打印照片篮打印状态
    /// </summary>
    public enum PhotosBasketPrintStates
    {
        /// <summary>
        /// 正常
        /// </summary>
        Normal = 0,
        /// <summary>
        /// 加入了打印
        /// </summary>
        PrintAdd = 1
    }

    /// <summary>
    /// 打印项目执行状态
    /// </summary>
    public enum PrintProjectExecuteStates
    {
        /// <summary>
        /// 购买前取消
        /// </summary>
        CancelbeforePurchase = -3,
        /// <summary>
        /// 确认购买URL
        /// </summary>
        CheckingPurURL = -2,
        /// <summary>
        /// 错误
        /// </summary>
        error = -1,
        /// <summary>
        /// 无
        /// </summary>
        None = 0,
        /// <summary>
        /// 未上传
        /// </summary>
        NotUpload = 1,
        /// <summary>
        /// 上传中
        /// </summary>
        Uploading = 2,
        /// <summary>
        /// 已上传
        /// </summary>
        Uploaded = 3,
        /// <summary>
        /// 等待付款
        /// </summary>
        WaitPay = 4,
        /// <summary>
        /// 无需付款订单
        /// </summary>
        GetOrderwithoutPayment = 5,
        /// <summary>
        /// 获取产品后无需付款
        /// </summary>
        NoPayafterGetProduct = 6,
        /// <summary>
        /// 生产中
        /// </summary>
        Producing = 7,
        /// <summary>
        /// 一般错误
        /// </summary>
        GeneralError = 8,
        /// <summary>
        /// 非法
        /// </summary>
        Illegal = 9,
        /// <summary>
        /// 已取消
        /// </summary>
        Canceled = 10,
        /// <summary>
        /// 已发货
        /// </summary>
        Expressed = 11,
        /// <summary>
        /// 已成功
        /// </summary>
        Success = 12
    }

    /// <summary>
    /// 采用IE浏览器进行购买所遇到的错误类型
    /// </summary>
    public enum PrintProjectPurchaseURLerrorType
    {
        /// <summary>
        /// 已取消
        /// </summary>
        Canceled = 0,
        /// <summary>
        /// 启动IE错误
        /// </summary>
        OpenIEError = 1,
        /// <summary>
        /// 株洲网络不通
        /// </summary>
        TransError = 2
    }
    /// <summary>
    /// 打印项目列表上下文菜单项
    /// </summary>
    public enum PrintProjectsContextMenuItems
    {
        /// <summary>
        /// 暂停-CheckUpdate
        /// </summary>
        CheckUpdate = 0,
        /// <summary>
        /// 继续
        /// </summary>
        Continue = 1,
        /// <summary>
        /// 查看购物车
        /// </summary>
        Checkout = 2,
        /// <summary>
        /// 刷新
        /// </summary>
        Refresh = 3,
        /// <summary>
        /// 重命名
        /// </summary>
        Rename = 5,
        /// <summary>
        /// 删除
        /// </summary>
        Delete = 6
    }
    /// <summary>
    /// 打印照片篮上传加载类型
    /// </summary>
    public enum PrintTaskType
    {
        /// <summary>
        /// 新加载
        /// </summary>
        NotUpload = 0,
        /// <summary>
        /// 正在上传
        /// </summary>
        Uploading = 1
    }
    /// <summary>
    /// 打印照片上传位置
    /// </summary>
    public enum PrintUploadDest
    {
        /// <summary>
        /// 匿名
        /// </summary>
        Anonymous = 0,
        /// <summary>
        /// 新建相册
        /// </summary>
        CreatNewAlbum = 1,
        /// <summary>
        /// 存在相册
        /// </summary>
        ExistAlbum = 2,
        /// <summary>
        /// 用户
        /// </summary>
        LoggedonUser = 3
    }
}
