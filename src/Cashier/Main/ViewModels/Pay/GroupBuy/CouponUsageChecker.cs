/*
 * Answers two yes/no questions about the current order for group-buy payment: whether any shopping
 * cart line carries a verification number, and whether the order service reports a group flow.
 * Both dependencies are resolved from the container on each call, not held as fields.
 */
using Cashier.Interfaces.GroupBuy; // 使用定义的接口命名空间
using Cashier.Main.ViewModels.Goods;
using Cashier.Model.ViewBindable;
using Order.Core.Interfaces;
using Prism.Ioc;
using System.Linq;

namespace Cashier.Main.ViewModels.Pay.GroupBuy
{
    /// <summary>
    /// 团购券使用检查器
    /// </summary>
    public class CouponUsageChecker : ICouponUsageChecker
    {
        private readonly IContainerProvider _containerProvider;

        public CouponUsageChecker(IContainerProvider containerProvider)
        {
            _containerProvider = containerProvider;
        }

        /// <summary>
        /// 检查是否使用了团购券
        /// </summary>
        /// <returns>如果使用了团购券返回true，否则返回false</returns>
        public bool UsedGroupBuyCoupon()
        {
            var shoppingCartViewModel = _containerProvider.Resolve<ShoppingCartViewModel>();
            // A null anywhere in the chain (view model, order or item list) makes the comparison
            // with true fail, so the result is false, as it is for an empty item list; only a
            // non-blank VerifyNo on at least one item gives true.
            bool verifyNo = shoppingCartViewModel?.ShopCartOrder?.ShoppingCartItems?
                .Any(o => !string.IsNullOrWhiteSpace(o.VerifyNo)) == true;
            if (verifyNo)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 检查是否使用了抖音券
        /// </summary>
        /// <returns>如果使用了抖音券返回true，否则返回false</returns>
        public bool UsedVoucher()
        {
            // Delegates the answer entirely to the order service; no cart data is inspected here.
            if (_containerProvider.Resolve<IAppOrderService>().IsExistGroupFlow())
            {
                return true;
            }

            return false;
        }
    }
}
