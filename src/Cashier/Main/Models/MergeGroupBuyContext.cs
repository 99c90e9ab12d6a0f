using Cashier.Model.Pay;
using System.Collections.Generic;

namespace Cashier.Main.Models
{
    /// <summary>
    /// 拼团券聚合消息传递上下文
    /// </summary>
    public class MergeGroupBuyContext
    {
        /// <summary>
        /// 是否是混合支付
        /// </summary>
        public bool isMorePay { get; set; }
        /// <summary>
        /// 是否是拼团
        /// </summary>
        public bool isGroupBuy { get; set; }
        /// <summary>
        /// 拼团券支付金额
        /// </summary>
        public decimal voucherSumAmt { get; set; }
        /// <summary>
        /// 支付使用拼团券列表
        /// </summary>
        public List<GroupVoucherInfo> payVoucherLst { get; set; }
    }
}
