using System;
using System.Collections.Generic;
using System.Linq;

namespace Cashier.Common.Util
{
    /// <summary>
    /// 分摊金额计算
    /// </summary>
    public static class CalcShareMoneyUtil
    {
        /// <summary>
        /// 按各行金额占比分摊优惠，每份保留两位小数，尾差归最后一行，返回的份数与行数相同、顺序一致。
        /// 没有行或各行金额合计不大于 0 时无法分摊，返回空列表。
        /// </summary>
        /// <param name="amounts">各行金额（权重）</param>
        /// <param name="discount">要分摊的总额</param>
        public static List<decimal> AllocateDiscount(List<decimal> amounts, decimal discount)
        {
            var shares = new List<decimal>();
            if (amounts == null || amounts.Count == 0)
            {
                return shares;
            }
            var total = amounts.Sum();
            if (total <= 0)
            {
                return shares;
            }
            decimal allocated = 0;
            for (var i = 0; i < amounts.Count - 1; i++)
            {
                var share = Math.Round(discount * amounts[i] / total, 2, MidpointRounding.AwayFromZero);
                shares.Add(share);
                allocated += share;
            }
            shares.Add(discount - allocated);
            return shares;
        }
    }
}
