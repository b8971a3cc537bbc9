/*
 * Serializable record of one print project; XmlSerializer writes its public fields, including the
 * Carts list, which starts empty and keeps insertion order.
 */
using System.Collections.Generic;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 打印工程（保存在PrintPhoto.xml中）
    /// </summary>
    public class PrintProjectXML
    {
        public string guid;
        public string Name;
        public string OrderName;
        public uint TotalProductCount;
        public uint TotalPrintCount;
        public double TotalPrice;
        public string ExcuteState;
        public string isAnonyCommuniwithYXP;
        public string Pphoto;
        public string URL;
        public string YXPuserName;
        public string sContainNetPhoto;
        public string NetUserName;
        public List<PrintPhotoCart> Carts = new List<PrintPhotoCart>();

        /// <summary>
        /// Appends without checking for an existing cart of the same type.
        /// </summary>
        public void AddItem(PrintPhotoCart cart)
        {
            Carts.Add(cart);
        }
    }
}
