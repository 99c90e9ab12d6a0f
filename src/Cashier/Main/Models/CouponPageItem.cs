/*
 * Holds one coupon page's column name and completion flag, and raises change notifications on
 * every property so bindings stay current.
 */
using PropertyChanged;

namespace Cashier.Main.Models
{
    [AddINotifyPropertyChangedInterface]
    public class CouponPageItem
    {
        /// <summary>
        /// 列名
        /// </summary>
        public string PageName { get; set; }

        /// <summary>
        /// 是否完成
        /// </summary>
        public bool IsDone { get; set; }
    }
}
