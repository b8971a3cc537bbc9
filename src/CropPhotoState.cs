namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 裁剪状态
    /// </summary>
    public class CropPhotoState
    {
        /// <summary>
        /// 冲印的像素尺寸（方向随原图）
        /// </summary>
        public PhotoRulySize StatePhotoRuly = new PhotoRulySize();
    }
}
