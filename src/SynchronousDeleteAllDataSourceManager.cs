/*
 * Removes one photo from the basket, the right-side list and the crop-photo print lists in a
 * single call, through a lazily created single instance. Delete looks up the photo's
 * PhotoCombinObject, which links the BasketPhoto, RightShowPhoto and CropPhoto list. Each link
 * that is present is removed by a delegate passed to PhoebeGlobalUtil.Invoke_s on the application
 * dispatcher, and the combin object is then deleted from PhotoCombinObjectManager.
 * DeletePrintSource skips print data sources that are null or hold no crop photos.
 */
using System.Collections.Generic;
using Com.Zenvalor.Phoebe.PhoebeGlobal;
using System.Windows;
using System.Threading;
using System.Windows.Threading;
using System.Windows.Controls;


namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 删除相关DataSource管理类.
    /// 删除图片时,会同时删除LeftList,RightList,fantaty的DataSource.
    /// </summary>
    public class SynchronousDeleteAllDataSourceManager
    {
        /// <summary>
        /// 构造函数.
        /// </summary>
        private SynchronousDeleteAllDataSourceManager()
        {
        }
        /// <summary>
        /// 全局实例访问点.
        /// </summary>
        public static SynchronousDeleteAllDataSourceManager UniqueInstance
        {
            get
            {
                // Returns the same instance on every call. It is created once by the nested
                // class's static field initializer, which the runtime runs at most once.
                return SynchronousDeleteAllDataSourceManagerCenter.uniqueInstance;
            }
        }
        /// <summary>
        /// 删除指定图片.
        /// </summary>
        /// <param name="photo"></param>
        public void Delete(Photo photo)
        {
            //得到和待删除的图片photo关联的photoCombinObject,该图片的相关信息都在此photoCombinObject对象中.
            PhotoCombinObject comObject = PhotoCombinObjectManager.UniqueInstance.GetPhotoCombinObject(photo);
            // Without a combin object only a log line is written, and nothing is removed.
            if (comObject == null)
            {
                PhoebeGlobalTrace.WriteMsgLog("Delete PhotoCombinObject is null", true);
                return;
            }

            /*
             * PhotoCombinObject有如下三种属性
             * 在删除res中的图片时,同时需要去掉LeftList和res中图片关联的BasketPhoto和RightShowPhoto对象.
             * m_BasketPhoto  res中的图片与BasketList中BasketPhoto对象关联的唯一标识;
             * m_RightShowPhoto res中的图片与RightList中的RightShowPhoto关联的唯一标识;
             * m_CropPhotoList res中的图片与DataSource(LeftList和FantatyList的图片列表,其数据类型统一为CropPhoto)关联的唯一标识列表;
             * 删除时,引用这三个对象对应的DataSource属性,将对应的数据结构中的包含此属性的对象都删除即可.
             **/



            //删除消息中心里待冲印列表对应的图片.
            if (comObject.m_BasketPhoto != null && Application.Current != null)
            {
                // EnforceRemovePhoto drops the photo's basket entries for every print state, not
                // only the current one.
                PhoebeGlobalUtil.Invoke_s(Application.Current.Dispatcher, DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        FManagerDatas.s_PhotosBasketDataSource.EnforceRemovePhoto(comObject.m_BasketPhoto);
                    }));
            }

            //删除右侧图片.
            if (comObject.m_RightShowPhoto != null && Application.Current != null)
            {
                PhoebeGlobalUtil.Invoke_s(Application.Current.Dispatcher, DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        FManagerDatas.s_lstPhotosShow.DataSource.Remove(comObject.m_RightShowPhoto);
                    }));
            }

            //删除关联的裁剪图片列表.
            if (comObject.m_CropPhotoList.Count > 0 && Application.Current != null)
            {
                // The same crop list is removed from each of the six print-size data sources.
                PhoebeGlobalUtil.Invoke_s(Application.Current.Dispatcher, DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        DeletePrintSource(FManagerDatas.s_AllPrintPhotoDataSource, comObject.m_CropPhotoList);
                        DeletePrintSource(FManagerDatas.s_SixPrintPhotoDataSource, comObject.m_CropPhotoList);
                        DeletePrintSource(FManagerDatas.s_FullSixPrintPhotoDataSource, comObject.m_CropPhotoList);
                        DeletePrintSource(FManagerDatas.s_SevenPrintPhotoDataSource, comObject.m_CropPhotoList);
                        DeletePrintSource(FManagerDatas.s_EightPrintPhotoDataSource, comObject.m_CropPhotoList);
                        DeletePrintSource(FManagerDatas.s_TenPrintPhotoDataSource, comObject.m_CropPhotoList);
                    }));
            }

            // This runs even when Application.Current is null and no list was touched, so the
            // combin object is deleted either way.
            PhotoCombinObjectManager.UniqueInstance.DeletePhotoCombinObject(photo);
        }

        /// <summary>
        /// 删除某个裁剪源列表中的指定的裁剪图片.
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="delList"></param>
        private static void DeletePrintSource(PrintPhotoDataSource dataSource, List<CropPhoto> delList)
        {
            if (dataSource == null)
            {
                return;
            }
            if (dataSource.CropPhotosData == null)
            {
                return;
            }
            if (dataSource.CropPhotosData.Count == 0)
            {
                return;
            }

            dataSource.DeleteCropPhotoList(delList);
        }

        /// <summary>
        /// 静态内部类实现单件模式.
        /// </summary>
        class SynchronousDeleteAllDataSourceManagerCenter
        {
            /// <summary>
            /// The empty static constructor keeps the nested class from being marked
            /// beforefieldinit, so the instance is created on first access to UniqueInstance and
            /// not earlier.
            /// </summary>
            static SynchronousDeleteAllDataSourceManagerCenter()
            {
            }
            //全局实例.
            internal static readonly SynchronousDeleteAllDataSourceManager uniqueInstance = new SynchronousDeleteAllDataSourceManager();
        }
    }
}
