/*
 * Groups print products under one integer type; the list starts empty and keeps insertion order.
 */
using System.Collections.Generic;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 购物车：一种尺寸和相纸的冲印产品
    /// </summary>
    public class PrintPhotoCart
    {
        /// <summary>
        /// 冲印尺寸，柯达相纸加10
        /// </summary>
        public int type;

        public List<PrintPhotoProduct> m_printphotoproducts = new List<PrintPhotoProduct>();
    }
}
