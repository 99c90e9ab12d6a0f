/*
 * Holds one settable string and nothing else; no JSON attribute renames it.
 */
namespace Cashier.Model.Pay.Coupon;

public class QueryCouponRequest
{
	public string couponNo { get; set; }
}
