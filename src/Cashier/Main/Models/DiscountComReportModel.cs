using PropertyChanged;
using System.Collections.ObjectModel;

namespace Cashier.Main.Models
{
    /// <summary>
    /// SumDiscountAmt is text and is shown as given. ItemSourceList starts empty, never null.
    /// </summary>
    public class DiscountComReportModel:StatisticsBase
    {
        /// <summary>
        /// 大类总折扣额
        /// </summary>
        public string SumDiscountAmt { get; set; }
        /// <summary>
        /// 显示数据
        /// </summary>
        public ObservableCollection<DiscountList> ItemSourceList { get; set; } = new ObservableCollection<DiscountList>();
    }

    /// <summary>
    /// Groups the rows for one DiscountType. Each row repeats DiscountType and DiscountTypeName, so
    /// keep them equal to the group's own values. Neither this class nor its rows raise change
    /// notifications, so replace a row or group rather than editing it in place.
    /// </summary>
    public class DiscountList
    {
        /// <summary>
        /// 交易类型（0：销售；1：退货；2：挂单取消）
        /// </summary>
        public int DiscountType { get; set; }

        /// <summary>
        /// 优惠类型名称
        /// </summary>
        public string DiscountTypeName { get; set; }

        /// <summary>
        /// 显示数据
        /// </summary>
        public ObservableCollection<DiscountCompositionInfo> DiscountDataList { get; set; } = new ObservableCollection<DiscountCompositionInfo>();
    }

    /// <summary>
    /// 优惠构成表数据
    /// </summary>
    public class DiscountCompositionInfo
    {
        /// <summary>
        /// 营销活动类型
        /// </summary>
        public int ActivityType { get; set; }

        /// <summary>
        /// 标签
        /// </summary>
        public string ActivityTypeName { get; set; }

        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal DiscountAmount { get; set; }

        /// <summary>
        /// 交易类型（0：销售；1：退货；2：挂单取消）
        /// </summary>
        public int DiscountType { get; set; }

        /// <summary>
        /// 优惠类型名称
        /// </summary>
        public string DiscountTypeName { get; set; }

        /// <summary>
        /// 占比
        /// </summary>
        public decimal Proportion { get; set; }
    }
}
