/*
 * Base picture object holding a file path, album type, net photo ID and the original pixel size.
 * The size is read from the file header at construction when the file exists and is left at 0
 * otherwise. It derives from DependencyObject so its thumbnail path can be a bindable dependency
 * property. Like any DependencyObject, that property may only be read or set on the thread that
 * created the object.
 */
using System.Drawing;
using System.IO;
using System.Windows;
using Com.Zenvalor.Phoebe.PhoebeGlobal;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 基础图片：文件、所属相册类型、网络照片ID和原图尺寸
    /// </summary>
    public class Photo : DependencyObject
    {
        private readonly string m_sFilePath;
        private readonly AlbumType m_AlbumType;
        private readonly long m_lPhotoID;

        /// <summary>
        /// 原图像素宽度（文件不存在时为0）
        /// </summary>
        public int m_iOriWidth;

        /// <summary>
        /// 原图像素高度（文件不存在时为0）
        /// </summary>
        public int m_iOriHeight;

        public Photo(string filePath, AlbumType albumType, long photoID)
        {
            m_sFilePath = filePath;
            m_AlbumType = albumType;
            m_lPhotoID = photoID;
            // For a missing file, the width and height stay 0, which CropPhoto treats as a
            // landscape image.
            if (File.Exists(filePath))
            {
                using (FileStream stream = File.OpenRead(filePath))
                using (Image image = Image.FromStream(stream, false, false))
                {
                    m_iOriWidth = image.Width;
                    m_iOriHeight = image.Height;
                }
            }
        }

        /// <summary>
        /// Photos without a net identity get photo ID 0.
        /// </summary>
        public Photo(string filePath, AlbumType albumType)
            : this(filePath, albumType, 0)
        {
        }

        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath
        {
            get
            {
                return m_sFilePath;
            }
        }

        /// <summary>
        /// 网络照片ID
        /// </summary>
        public long PhotoIDProperty
        {
            get
            {
                return m_lPhotoID;
            }
        }

        /// <summary>
        /// 所属相册类型
        /// </summary>
        public AlbumType AlbumTypeProperty
        {
            get
            {
                return m_AlbumType;
            }
        }

        /// <summary>
        /// 缩略图文件路径
        /// </summary>
        public string ThumbnailDataFileProperty
        {
            get
            {
                return (string)GetValue(ThumbnailDataFilePropertyProperty);
            }
            set
            {
                SetValue(ThumbnailDataFilePropertyProperty, value);
            }
        }

        /// <summary>
        /// Registered with an empty-string default and no change callback, so an unset thumbnail
        /// reads as "" rather than null.
        /// </summary>
        public static readonly DependencyProperty ThumbnailDataFilePropertyProperty =
            DependencyProperty.Register("ThumbnailDataFileProperty", typeof(string), typeof(Photo), new PropertyMetadata(string.Empty, null));
    }
}
