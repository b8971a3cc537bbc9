namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 弹出大小选择框时用到的类型
    /// </summary>
    public enum ShowSizeWindowType
    {
        /// <summary>
        /// 添加照片到打印文件夹中时的弹出框
        /// </summary>
        AddPhotobyPrint,

        /// <summary>
        /// 拖动照片到打印工程时弹出的框
        /// </summary>
        AddPhotobyDragtoPrintProject,
        /// <summary>
        /// Implicit value 2; inserting members above it would change this number wherever it is
        /// stored.
        /// </summary>
        ShowDifferent,
    }
}
