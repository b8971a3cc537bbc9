/*
 * Plain record of one photo printed at one size, with its source path, album type, copy count and
 * user name.
 */
namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 冲印产品：一张照片按一种尺寸冲印
    /// </summary>
    public class PrintPhotoProduct
    {
        public string netUserName;
        public string Id;
        public string oriFilaPath;
        public int count;
        public Info info;
        public int RulySize;
        public int oriAlbumType;
        public long OriPhotoTicks;
    }
}
