using Cashier.Common.Enums;
using System.Collections.Generic;
using PropertyChanged;
using Cashier.Model;
using System.Collections.ObjectModel;

namespace Cashier.Main.Models
{
    /// <summary>
    /// Fody makes each setter raise PropertyChanged. InfosList starts empty, never null, so
    /// bindings have a list at once. Adding or removing rows raises the collection's own events,
    /// and assigning a new list raises PropertyChanged.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class CashierDataReportModel
    {
        /// <summary>
        /// 时间范围
        /// </summary>
        public string DateRange { get; set; }

        /// <summary>
        /// 日期类型数据源
        /// </summary>
        public List<ComboxInfo> Dates { get; set; }

        /// <summary>
        /// 所有收银员销售情况
        /// </summary>
        public ObservableCollection<CashierDataInfo> InfosList { get; set; } = new ObservableCollection<CashierDataInfo>();

        /// <summary>
        /// 是否显示错误信息
        /// </summary>
        public bool IsShowMessage { get; set; }
    }

    /// <summary>
    /// This row has no change notification. Editing a field of a row already in InfosList will not
    /// refresh the view, so replace the row instead.
    /// </summary>
    public class CashierDataInfo
    {
        /// <summary>
        /// 序号
        /// </summary>
        public int No { get; set; }

        /// <summary>
        /// 收银员Id
        /// </summary>
        public string CashierId { get; set; }

        /// <summary>
        /// 收银员名称
        /// </summary>
        public string CashierName { get; set; }

        /// <summary>
        /// 折扣额
        /// </summary>
        public decimal DiscountAmt { get; set; }

        /// <summary>
        /// 会员充值额
        /// </summary>
        public decimal MemberAmt { get; set; }

        /// <summary>
        /// 净销售额
        /// </summary>
        public decimal NetSalesAmt { get; set; }

        /// <summary>
        /// 订单数
        /// </summary>
        public int OrderNum { get; set; }

        /// <summary>
        /// 退货额
        /// </summary>
        public decimal RefundAmt { get; set; }

        /// <summary>
        /// 销售数量
        /// </summary>
        public decimal SaleAmt { get; set; }

        /// <summary>
        /// 门店ID
        /// </summary>
        public string StoreId { get; set; }

        /// <summary>
        /// 门店名称
        /// </summary>
        public string StoreName { get; set; }
    }
}
