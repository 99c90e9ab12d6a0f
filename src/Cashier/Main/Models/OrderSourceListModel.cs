using Cashier.Common.Enums;
using PropertyChanged;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Cashier.Main.Models
{
    /// <summary>
    /// 订单来源集合模型,继承INotifyPropertyChanged
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class OrderSourceListModel
    {
        /// <summary>
        /// 是否显示实售合计
        /// </summary>
        public bool IsNetSaleAmt { get; set; }
        /// <summary>
        /// 总订单金额
        /// </summary>
        public decimal SumNetSaleAmt { get; set; }
        /// <summary>
        /// 订单量合计
        /// </summary>
        public decimal OrderSumCount { get; set; }
        /// <summary>
        /// 日期范围
        /// </summary>
        public string DateRange { get; set; }
        /// <summary>
        /// 日期类型
        /// </summary>
        public DateType DateType { get; set; }
        /// <summary>
        /// 选择日期类型集合
        /// </summary>
        public List<ComboxInfo> Dates { get; set; }
        /// <summary>
        /// 订单来源集合
        /// </summary>
        public ObservableCollection<OrderSourceInfo> OrderSourceInfosList { get; set; } =
            new();

        /// <summary>
        /// 是否显示空白提示
        /// </summary>
        public bool IsShowMessage { get; set; }
    }

    /// <summary>
    /// 订单来源信息
    /// </summary>
    public class OrderSourceInfo
    {
        /// <summary>
        /// 来源标识
        /// </summary>
        public int Sources { get; set; }
        /// <summary>
        /// 来源数量
        /// </summary>
        public int OrderNum { get; set; }
        /// <summary>
        /// 来源名称
        /// </summary>
        public string OrderSourceName { get; set; }
        /// <summary>
        /// 来源实售总金额
        /// </summary>
        public decimal NetSalesAmt { get; set; }
        /// <summary>
        /// 订单量占比
        /// </summary>
        public decimal OrderNumProportion { get; set; }
        /// <summary>
        /// 实售合计占比
        /// </summary>
        public decimal Proportion { get; set; }
    }
}
