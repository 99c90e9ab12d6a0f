/*
 * Reports whether a group-buy coupon or a voucher has been used.
 */
namespace Cashier.Interfaces.GroupBuy
{
    public interface ICouponUsageChecker
    {
        bool UsedGroupBuyCoupon();

        bool UsedVoucher();
    }
}
