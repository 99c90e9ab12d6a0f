/*
 * Computes the checkout amounts for the pay screen, resolving the shopping cart view model and
 * order service from the container on every call. GetPendingAmount builds on GetPayableAmount,
 * which builds on GetOriginPrice: cart item subtotals, minus merchant order discounts, then minus
 * paid flows and pay discounts. A missing cart or cart order yields zero.
 */
using Cashier.Interfaces.Pay;
using Cashier.Main.ViewModels.Goods;
using NLog;
using Order.Core.Interfaces;
using Prism.Ioc;
using System.Linq;

namespace Cashier.Main.ViewModels.Pay.Home
{
  public class AmountCalculator : IAmountCalculator
  {
    /// <summary>
    /// Services are resolved per call, so each result reflects the current cart and order state.
    /// </summary>
    private readonly IContainerProvider _containerProvider;

    private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

    public AmountCalculator(IContainerProvider provider)
    {
      _containerProvider = provider;
    }

    public decimal GetOriginPrice()
    {
      var shoppingCart = _containerProvider.Resolve<ShoppingCartViewModel>();

      //到支付界面时，购物车可能为空
      if (shoppingCart == null || shoppingCart.ShopCartOrder == null)
        return 0;
      // An order with no items sums to 0.
      return shoppingCart.ShopCartOrder.ShoppingCartItems.Sum(x => x.ProdSubtotalAmt);
    }

    public decimal GetOrderOriAmount()
    {
      var shoppingCart = _containerProvider.Resolve<ShoppingCartViewModel>();

      //到支付界面时，购物车可能为空
      if (shoppingCart == null || shoppingCart.ShopCartOrder == null)
        return 0;
      return shoppingCart.ShopCartOrder.CurOrderOriAmount;
    }

    public decimal GetPayableAmount()//总原价 - 不支付订单级优惠
    {
      var appOrderService = _containerProvider.Resolve<IAppOrderService>();
      decimal totalOriPrice = GetOriginPrice();

      // An empty order skips discount subtraction and returns the raw origin price.
      if (appOrderService.IsEmptyOrder())
      {
        return totalOriPrice;
      }

      decimal discTotalAmount = 0;
      // Only discounts with both SubtotalDisc and PayDisc equal to 0 count here, e.g. origin 100
      // minus merchant discount 10 gives 90.
      if (appOrderService.OrderDiscounts != null && appOrderService.OrderDiscounts.Any())
      {
        //不支付优惠，只算商家优惠
        discTotalAmount = appOrderService.OrderDiscounts.Where(x => x.SubtotalDisc == 0 && x.PayDisc == 0).Sum(o => o.DiscAmt); //总订单优惠
      }

      _logger.Info($"商品总原价：{totalOriPrice}，订单总优惠金额(不含支付优惠)：{discTotalAmount},应收金额为{totalOriPrice - discTotalAmount}");
      return totalOriPrice - discTotalAmount;

    }


    /// <summary>
    /// 除去已支付，剩下的应收金额 = 应收 - 已支付 - 支付优惠金额
    /// </summary>
    /// <returns></returns>
    public decimal GetPendingAmount()
    {
      var appOrderService = _containerProvider.Resolve<IAppOrderService>();
      var payableAmount = GetPayableAmount();
      decimal paidAmount = 0; //已支付总金额

      decimal payDisTotal = 0;
      // Pay discounts (PayDisc 1) are taken off here rather than in GetPayableAmount, so none is
      // subtracted twice.
      if (appOrderService.OrderDiscounts != null && appOrderService.OrderDiscounts.Any())
      {
        payDisTotal = appOrderService.OrderDiscounts.Where(x => x.PayDisc == 1).Sum(o => o.DiscAmt); //支付订单优惠
      }

      // Only flows with PayStatusCode 1 count as paid.
      if (appOrderService.OrderFlows?.Any() == true)
      {
        //实际支付总金额
        paidAmount = appOrderService.OrderFlows.Where(o => o.PayStatusCode == 1).Sum(o => o.PaidAmt);
      }

      // E.g. payable 90, paid 50, pay discount 5 gives 35; the result goes below zero if payments
      // and pay discounts exceed the payable amount.
      return payableAmount - paidAmount - payDisTotal;
    }
  }
}
