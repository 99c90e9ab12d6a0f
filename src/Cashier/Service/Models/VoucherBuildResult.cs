using Cashier.Model.Pay;
using System.Collections.Generic;

namespace Cashier.Service.Models
{
    /// <summary>
    /// 批量券构建结果（内部使用）
    /// </summary>
    public class VoucherBuildResult
    {
        /// <summary>
        /// 循环多次充值的赠送总额（按渠道累加的总金额）
        /// </summary>
        public decimal TotalAmount { get; set; }

        /// <summary>
        /// 券列表（渠道列表，包含充值和赠送，包括循环金额）
        /// </summary>
        public List<GroupVoucherInfo> Vouchers { get; set; } = new List<GroupVoucherInfo>();
    }
}
