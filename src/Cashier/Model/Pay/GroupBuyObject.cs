/*
 * Pairs one group-buy voucher's details with its coupon check data, which is held as a
 * GroupBuyQueryCouponResp.
 */
using Cashier.ApplicationLayer.Models.Coupon.Response;

namespace Cashier.Model.Pay
{
    public class GroupBuyObject
    {
        /// <summary>
        /// 团购券信息
        /// </summary>
        public GroupVoucherInfo groupVoucherInfo { get; set; }
        
        /// <summary>
        /// 券效验数据
        /// </summary>
        public GroupBuyQueryCouponResp CouponData { get; set; }
    }
}
