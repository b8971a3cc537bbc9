/*
 * Row model for the print project list. Seven string properties share SetField, which stores the
 * value and raises PropertyChanged with the property's name so bound views refresh.
 * CopyDataInfofromXML fills a row from a stored project and turns its numeric counts and price
 * into display strings.
 */
using System.ComponentModel;

namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 打印工程列表中的一项
    /// </summary>
    public class PrintProject : INotifyPropertyChanged
    {
        /// <summary>
        /// The backing fields stay null until they are set or copied from XML.
        /// </summary>
        private string m_sPrintProjectId;
        private string m_sName;
        private string m_sOrderName;
        private string m_sTotalPrintCount;
        private string m_sTotalProductCount;
        private string m_sExecuteState;
        private string m_sTotalCost;

        /// <summary>
        /// 属性变更事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event whenever there is a subscriber, even if the value did not change;
        /// propertyName must match the property exactly, or bindings will not refresh.
        /// </summary>
        private void SetField(ref string field, string value, string propertyName)
        {
            field = value;
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 打印工程ID
        /// </summary>
        public string PrintProjectId
        {
            get { return m_sPrintProjectId; }
            set { SetField(ref m_sPrintProjectId, value, "PrintProjectId"); }
        }

        /// <summary>
        /// 打印工程名称
        /// </summary>
        public string Name
        {
            get { return m_sName; }
            set { SetField(ref m_sName, value, "Name"); }
        }

        /// <summary>
        /// 订单名称
        /// </summary>
        public string OrderName
        {
            get { return m_sOrderName; }
            set { SetField(ref m_sOrderName, value, "OrderName"); }
        }

        /// <summary>
        /// 打印份数
        /// </summary>
        public string TotalPrintCount
        {
            get { return m_sTotalPrintCount; }
            set { SetField(ref m_sTotalPrintCount, value, "TotalPrintCount"); }
        }

        /// <summary>
        /// 照片数
        /// </summary>
        public string TotalProductCount
        {
            get { return m_sTotalProductCount; }
            set { SetField(ref m_sTotalProductCount, value, "TotalProductCount"); }
        }

        /// <summary>
        /// 执行状态
        /// </summary>
        public string ExecuteState
        {
            get { return m_sExecuteState; }
            set { SetField(ref m_sExecuteState, value, "ExecuteState"); }
        }

        /// <summary>
        /// 总费用
        /// </summary>
        public string TotalCost
        {
            get { return m_sTotalCost; }
            set { SetField(ref m_sTotalCost, value, "TotalCost"); }
        }

        /// <summary>
        /// 从打印工程XML复制显示的内容
        /// </summary>
        public void CopyDataInfofromXML(PrintProjectXML xml)
        {
            // Each line goes through a setter, so one call raises seven PropertyChanged events,
            // and the guid becomes PrintProjectId.
            PrintProjectId = xml.guid;
            Name = xml.Name;
            OrderName = xml.OrderName;
            // uint values format as plain digits, so 12 becomes "12".
            TotalPrintCount = xml.TotalPrintCount.ToString();
            TotalProductCount = xml.TotalProductCount.ToString();
            ExecuteState = xml.ExcuteState;
            // double.ToString uses the current culture, so a price of 12.5 can show as "12,5".
            TotalCost = xml.TotalPrice.ToString();
        }
    }
}
