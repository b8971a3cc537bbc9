/*
 * Carries one flag telling a clear of the right-hand photo list whether to also reset the list's
 * ID and album type.
 */
namespace Com.Zenvalor.Phoebe.PhoebeGlobal
{
    /// <summary>
    /// 清空右侧照片列表的参数
    /// </summary>
    public class CleanPhotosShowArgs
    {
        /// <summary>
        /// 是否同时清除列表的ID和相册类型
        /// </summary>
        public readonly bool IsResetShowInfo;

        /// <summary>
        /// The flag is readonly, so it is fixed when the arguments are created.
        /// </summary>
        public CleanPhotosShowArgs(bool isResetShowInfo)
        {
            IsResetShowInfo = isResetShowInfo;
        }
    }
}
