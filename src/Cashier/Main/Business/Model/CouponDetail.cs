/*
 * Holds a coupon's verification number as a single string.
 */
namespace Cashier.Main.Business.Model
{
    public class CouponDetail
    {
        public string verifyNo { get; set; }
    }
}
