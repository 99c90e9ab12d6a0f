using PropertyChanged;
using System.Collections.ObjectModel;

namespace Cashier.Main.Models
{
    /// <summary>
    /// 支付来源Model
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class PaySourceDataModel
    {
        /// <summary>
        /// 名称标题
        /// </summary>
        public string SourceTitle { get; set; }
        /// <summary>
        /// 金额标题
        /// </summary>
        public string AmtTitle { get; set; }
        /// <summary>
        /// 总金额名称
        /// </summary>
        public string SumAmtName { get; set; }
        /// <summary>
        /// 总金额
        /// </summary>
        public decimal SumAmt { get; set; }
        /// <summary>
        /// 是否显示空白描述
        /// </summary>
        public bool IsShowNoData { get; set; }
        /// <summary>
        /// 支付来源集合
        /// </summary>
        public ObservableCollection<PaySourceInfo> PayInfoList { get; set; } =
            new();
        /// <summary>
        /// 会员储值集合
        /// </summary>
        public ObservableCollection<MemberStataicInfo> MemberStataicInfoList { get; set; } =
            new();
    }

    /// <summary>
    /// 支付来源信息
    /// </summary>
    public class PaySourceInfo
    {
        /// <summary>
        /// 支付来源标识
        /// </summary>
        public string OrderSource { get; set; }
        /// <summary>
        /// 支付来源名称
        /// </summary>
        public string OrderSourceName { get; set; }
        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal PaymentAmount { get; set; }
        /// <summary>
        /// 支付金额占比
        /// </summary>
        public decimal Proportion { get; set; }
        /// <summary>
        /// 实付金额
        /// </summary>
        public decimal PaidAmt { get; set; }
    }

    /// <summary>
    /// 会员储值Model
    /// </summary>
    public class MemberStataicInfo
    {
        /// <summary>
        /// 类型
        /// </summary>
        public int PayType { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string PayTypeName { get; set; }
        /// <summary>
        /// 占比
        /// </summary>
        public decimal Proportion { get; set; }
        /// <summary>
        /// 总金额
        /// </summary>
        public decimal TotalFee { get; set; }
    }
}
