namespace Cashier.Model.Enums.Member;

/// <summary>
/// 优惠券渠道
/// </summary>
public enum CouponChannel
{
}
