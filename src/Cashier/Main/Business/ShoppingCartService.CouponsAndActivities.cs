/*
 * Handles coupons and promotions on the shopping cart. Cancelling a group-buy coupon undoes its
 * cart lines, cache entry, discount, pay flow and preferential rows, then publishes an event.
 * Scanned group-buy products are checked against cart lines by comparing child-product make-up. A
 * cached voucher's products are compared with the cart lines that carry its verify number, and on
 * an exact match the voucher payment runs and the full-pay button state is re-published.
 * Cancelling an activity strips the matching discounts, recalculates line prices and then
 * refreshes the cart.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using System.Collections.Generic;
using System;
using NLog;
using Cashier.Core.Event;
using Cashier.Dtos.Order;
using Cashier.Interfaces.Pay;
using Cashier.Main.ViewModels.Goods;
using Cashier.Model.ViewBindable;
using Cashier.Model.Pay;
using Cashier.Core.Model;
using Cashier.Model.Home;
using Cashier.Main.Extens;
using Cashier.Service.Interface;
using Cashier.Model.Promotion;
using System.Linq;
using Cashier.Common.Extens;
using Infrastructure.Product;
using Infrastructure.DTO.Product;
using Cashier.Common.Global;
using Cashier.Main.ViewModels.Share;
using Cashier.Model;
using Cashier.Main.ViewModels.Pay.Home;
using Order.Core.Interfaces;
using Prism.Ioc;
using Prism.Events;
using Infrastructure.Enums;
using Member.Share;
using Cashier.Model.Order;

namespace Cashier.Main.Business
{
    /// <summary>
    /// 购物车业务服务类
    /// </summary>
    public partial class ShoppingCartService
    {
        /// <summary>
        /// 取消券成功
        /// </summary>
        /// <param name="verifyNo"></param>
        private void SuccessCancelCoupon(string verifyNo, GroupBuyCouponType voucherType)
        {
            // Times-card coupons keep their cart lines. Every other coupon type has its lines
            // deleted by verify number before the cache and discounts are cleared.
            if (voucherType != GroupBuyCouponType.TimesCard)
            {
                //删除当前购物车产品
                this.DeleteCouponItems(verifyNo);
            }

            //删除团购缓存
            this.AddOrRemoveVoucherInfo2Cache(verifyNo, null, false);
            // The order service is resolved from the container on each call instead of being held
            // in a field.
            IAppOrderService _shoppingService = _containerProvider.Resolve<IAppOrderService>();

            //移除该券对应的优惠
            _shoppingService.RemoveDiscountByActivityNumber(verifyNo);

            // A null OrderFlows gives false here, so the pay-flow lookup is skipped instead of
            // throwing.
            if (_shoppingService.OrderFlows?.Any() ?? false)
            {
                // Only the first group-buy flow whose OutTradeNo equals the verify number is
                // removed. Any further matching flows stay.
                SymeDorOrderFlowDto orderFlow = _shoppingService.OrderFlows.FirstOrDefault(o => o.PmSign.IsGroupBuy() && o.OutTradeNo == verifyNo);
                if (orderFlow != null)
                {
                    _shoppingService.RemovePayFlow(orderFlow.PayFlowNo);
                }
            }

            var _preferentialViewModel =
                    _containerProvider.Resolve<OrderPreferentialViewModel>();

            if (_preferentialViewModel.PreferentialItems?.Any() ?? false)
            {
                // Only 兑换券 and 次数卡 rows for this verify number are removed. Other preferential
                // rows that share the same ActivityNumber remain.
                _preferentialViewModel.PreferentialItems.RemoveAll(o => o.ActivityNumber == verifyNo && (o.ActivityType == ActivityType.兑换券 || o.ActivityType == ActivityType.次数卡));
            }

            var _cancelGroupCouponEvent = _containerProvider.Resolve<IEventAggregator>()
                .GetEvent<CancelGroupCouponEvent>();

            // Subscribers get the verify number only after the cart, cache, discount, flow and
            // preferential cleanup above has finished.
            _cancelGroupCouponEvent.Publish(verifyNo);
        }


        /// <summary>
        /// Always returns false and never uses its arguments.
        /// </summary>
        private bool ManualConfirmCoupon(string verifyNo, GroupBuyCouponType voucherType)
        {
            return false;
        }

        /// <summary>
        /// An empty list or an index past the end gives zero instead of throwing. For example, with
        /// [5, 8], i = 1 returns 8 and i = 2 returns 0.
        /// </summary>
        private decimal GetIndexMoney(List<decimal> lst, int i)
        {
            if (lst.IsNullOrEmpty() || lst.Count - 1 < i) return decimal.Zero;
            return lst[i];
        }


        /// <summary>
        /// Returns false when the cart can't be ensured, the scan list is empty, or any scanned
        /// SpecId is unknown locally. Otherwise it returns true at the first qualifying cart line
        /// whose child make-up matches the scan.
        /// </summary>
        public bool HasTgCouponProduct(List<ProductAtomicInfo> lstProductAtomicInfo)
        {
            if (!EnsureShoppingCart()) return false;

            if (lstProductAtomicInfo.IsNullOrEmpty())
            {
                return false;
            }

            // 1.先把团购扫描回来的东西全部放到查询集合（键：特售商品编码（SpecId），值：扫描出多个则是多个）
            var lstScanSpecId = lstProductAtomicInfo.Select(x => x.SpecId).Distinct().ToList();
            // 2.根据查询集合到商品服务创建商品信息字典（根据团购扫描信息）
            var dicProductInfoFromScanResult = _productService.GetProductByIds(lstScanSpecId);
            // 团购扫描回来的商品本地没有
            foreach (var specId in lstScanSpecId)
            {
                // Every distinct scanned SpecId must be found. One missing SpecId makes the whole
                // check fail, even if all the others were found.
                var curProductInfo = dicProductInfoFromScanResult.Where(x => x.SpecId == specId).FirstOrDefault();

                if (curProductInfo == null)
                {
                    _logger.Error($"团购商品本地无法查到specId {specId}");
                    return false;
                }
            }


            // 3.逐个比对购物车商品与团购扫描商品的子商品构成
            foreach (var item in _shoppingCart.ShoppingCartItems)
            {
                // Lines already bound to a coupon, or priced by hand, are never matched.
                if (item.VerifyNo.IsNullOrEmpty() && !item.IsManualPrice)
                {
                    if (lstScanSpecId.Contains(item.SpecId))
                    {
                        var curProductAtomicInfo = lstProductAtomicInfo.FirstOrDefault(a => a.SpecId == item.SpecId);

                        if (curProductAtomicInfo != null)
                        {
                            // A qualifying line with no child products counts as a match at once,
                            // without any composition check.
                            if (item.ChildProduct?.Children == null) return true;

                            // Each child's quantity is the selected count when it is positive,
                            // otherwise the combo default. Quantities are summed per SpecId and
                            // sorted, so child order doesn't matter. For example, children A×2,
                            // B×1 and A×1 become [(A,3),(B,1)].
                            var lstCartItemResult =
                            item.ChildProduct.Children.Select(a => new ProductAtomicInfo { SpecId = a.Product.specId, Quantity = a.Product.ChildProductSelectCount > 0 ? a.Product.ChildProductSelectCount : a.Product.ComboChildProductNum })
                                .ToList()
                                .GroupBy(x => x.SpecId)
                                .Select(g => new
                                {
                                    SpecId = g.Key,
                                    TotalQuantity = g.Sum(x => x.Quantity)
                                })
                                .OrderBy(x => x.SpecId)
                                .Select(x => (x.SpecId, x.TotalQuantity))
                                .ToList();

                            // The scanned child products are grouped, summed and sorted the same
                            // way, so the two lists can be compared element by element.
                            var lstBarcodeResult =
                            curProductAtomicInfo.ChildProducts.GroupBy(x => x.SpecId)
                                .Select(g => new
                                {
                                    SpecId = g.Key,
                                    TotalQuantity = g.Sum(x => x.Quantity)
                                })
                                .OrderBy(x => x.SpecId)
                                .Select(x => (x.SpecId, x.TotalQuantity))
                                .ToList();



                            // Equal only when every SpecId and total quantity agree. A mismatch
                            // moves on to the next cart line instead of returning false.
                            if (lstCartItemResult.SequenceEqual(lstBarcodeResult))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            // Reached only when no cart line qualified and matched.
            return false;
        }

        /// <summary>
        /// 校验购物车中的团购券商品，匹配时执行团购券支付
        /// </summary>
        public void IsExistsVoucherProduct()
        {
            // An empty cart also clears the voucher cache, so no pending voucher survives into the
            // next cart.
            if (_shoppingCart.ShoppingCartItems == null
                || !_shoppingCart.ShoppingCartItems.Any())
            {
                ClearGroupVoucherCache();
                return;
            }

            //新增存在无团购券的情况下展示全额支付按钮 2021-06-10
            var voucherInNull = !_shoppingCart.ShoppingCartItems.Any(s => s.VerifyNo.IsNullOrEmpty());
            // voucherInNull is true only when every cart line has a verify number. The refresh
            // event is published only when the flag actually changes.
            if (GlobalData.IsShowVoucherFullPayBtn != voucherInNull)
            {
                GlobalData.IsShowVoucherFullPayBtn = voucherInNull;
                _eventAggregator.GetEvent<RefreshVocherPayBtnStatus>().Publish(voucherInNull);
            }

            // Only one cached voucher key is processed per call. With an empty cache the method
            // stops after the button refresh.
            var verifyNo = voucherProductDic.Keys.FirstOrDefault();

            if (string.IsNullOrEmpty(verifyNo)) return;

            //选择的团购券参与的团购商品
            ProductGroupVoucherData productGroupVoucher = voucherProductDic[verifyNo];

            //购物车内，券对应的商品；注意：由于线上的时候，就把团购券的商品混进去购物车了，所以这里需要做一次筛选。2021-12-21
            var items = _shoppingCart.ShoppingCartItems.Where(f => f.VerifyNo == verifyNo);
            // When the cart has no lines for this voucher, or the voucher data is null, the case
            // is only logged and the cache is left as it is.
            if (items == null
                || !items.Any()
                || productGroupVoucher == null)
            {
                _logger.Debug($"【团购券】商品不对应.票券号：{verifyNo}");
                return;
            }

            //key：商品id；value：数量
            List<(long Pid, long Sid, decimal QTY)> items_groupList = items.GroupBy(x => new { x.ProductId, x.SpecId })
                .Select(g => (Pid: g.Key.ProductId, Sid: g.Key.SpecId, QTY: g.Sum(x => x.SaleQuantity)))
                .OrderBy(x => x.Pid)
                .ThenBy(x => x.Sid)
                .ToList();

            // The voucher's products are keyed, summed and sorted exactly like the cart lines, so
            // SequenceEqual is true only on identical product, spec and quantity sets. For
            // example, cart lines (1,10,2) and (1,10,1) become (1,10,3), which must equal the
            // voucher's TgProdNum total for that pair.
            List<(long Pid, long Sid, decimal QTY)> voucher_groupList = productGroupVoucher.posProductModelDtos
                .GroupBy(x => new { x.id, x.specId })
                .Select(g => (Pid: g.Key.id, Sid: g.Key.specId, QTY: g.Sum(x => x.TgProdNum)))
                .OrderBy(x => x.Pid)
                .ThenBy(x => x.Sid)
                .ToList();

            // On a mismatch nothing is paid and the cache is kept.
            if (items_groupList.SequenceEqual(voucher_groupList))
            {
                decimal originalPrice = items.Sum(s => s.ProdSubtotalAmt);
                //更新团购信息
                productGroupVoucher.GroupVoucherInfo.VoucherProductSumAmt = originalPrice;
                // The discount is the cart subtotal minus the voucher sale price. For example,
                // lines totalling 100 with a sale price of 80 give a discount of 20.
                productGroupVoucher.GroupVoucherInfo.VoucherDiscAmt = originalPrice - productGroupVoucher.GroupVoucherInfo.VoucherSalePrice;
                // Both amounts are written to GroupVoucherInfo before it is handed to the payment
                // command.
                _containerProvider.Resolve<PayCommandManager>().ExcuteGroupVoucher(PaySource.MainRight, productGroupVoucher.GroupVoucherInfo);

                var source = _shoppingCart.ShopCartOrder.Coupons;

                //更新团购险信息原始金额
                if (source.ContainsKey(verifyNo))
                {
                    // Keeps the stored coupon entry's original price equal to the subtotal just
                    // used for the payment.
                    source[verifyNo].groupVoucherInfo.TotalOriginalPrice = originalPrice;
                }
                _eventAggregator.GetEvent<GroupBuyFlowChanged>().Publish(source);

                //团购券支付计算是否剩余金额为0,剩余金额为0,直接刷新全额支付按钮状态（后期需要结合单团购使用制定，目前是所有的支付按钮都统一刷新） 2021-06-10
                ShopCartOrder.CurOrderStillNeedAmt = _containerProvider.Resolve<IAmountCalculator>().GetPendingAmount();
                if (ShopCartOrder.CurOrderStillNeedAmt == decimal.Zero)
                {
                    if (!GlobalData.IsShowVoucherFullPayBtn)
                    {
                        GlobalData.IsShowVoucherFullPayBtn = true;
                        _eventAggregator.GetEvent<RefreshVocherPayBtnStatus>().Publish(GlobalData.IsShowVoucherFullPayBtn);
                    }
                }
                else
                {
                    if (GlobalData.IsShowVoucherFullPayBtn)
                    {
                        GlobalData.IsShowVoucherFullPayBtn = false;
                        _eventAggregator.GetEvent<RefreshVocherPayBtnStatus>().Publish(GlobalData.IsShowVoucherFullPayBtn);
                    }
                }

                //加入成功之后，清槽
                ClearGroupVoucherCache();
                return;
            }
        }

        /// <summary>
        /// Shoppings the cart is exists prodcut.
        /// </summary>
        /// <returns>The cart is exists prodcut.</returns>
        public bool ShoppingCartIsExistsProcut()
        {
            // Returns false when the cart can't be ensured, or when the order or its item list is
            // null.
            if (!EnsureShoppingCart()) return false;

            return _shoppingCart.ShopCartOrder?.ShoppingCartItems?.Any() ?? false;
        }

        /// <summary>
        /// 取消活动
        /// </summary>
        public void CancelCartActive(PreferentialItem couponSingleItem)
        {
            if (!EnsureShoppingCart()) return;
            // 赠券 resets every line whose FirstActivityType is 赠券. All of that line's discounts are
            // cleared, any manual subtotal is dropped, and the price goes back to the unit amount.
            if (couponSingleItem.ActivityType == ActivityType.赠券)
            {
                var memberRightItemList = _shoppingCart.ShoppingCartItems.Where(x => x.FirstActivityType == ActivityType.赠券);
                foreach (var productDiscount in memberRightItemList)
                {
                    productDiscount.DiscountList = new List<SymeDorOrderDiscountDto>();
                    productDiscount.ManualPriceSubtotalAmt = null;
                    productDiscount.ProdPrice = productDiscount.ProdUnitAmt;
                    productDiscount.CalcFinalPrice();
                }
            }
            else if (couponSingleItem.ActivityType == ActivityType.赠人民币)
            {
                foreach (var shopCartItem in _shoppingCart.ShoppingCartItems)
                {
                    if (shopCartItem.DiscountList.IsNotNullAndEmpty())
                    {
                        // Only the first 赠人民币 discount on each line is removed, then that line's
                        // final price is recalculated.
                        var discountItem = shopCartItem.DiscountList.Where(x => x.GetActivityTypeEnum() == ActivityType.赠人民币)?.FirstOrDefault();
                        if (discountItem != null)
                        {
                            shopCartItem.DiscountList.Remove(discountItem);
                            shopCartItem.CalcFinalPrice();
                        }
                    }
                }

                // Turns the member right off and lets activities show again after the 赠人民币
                // discount is gone.
                MemberManager.Instance.IsUseMemberRight = false;
                _shoppingCart.IsShowActivity = true;
            }
            else if (couponSingleItem.ActivityType.IsPromotionActivity())
            {
                //调减
                foreach (var shopCartItem in _shoppingCart.ShoppingCartItems)
                {
                    if (shopCartItem.DiscountList.IsNotNullAndEmpty())
                    {
                        // Promotion discounts are matched by ActivityNumber, and at most one is
                        // removed per line.
                        var discountItem = shopCartItem.DiscountList.Where(x => x.ActivityNumber == couponSingleItem.ActivityNumber)?.FirstOrDefault();
                        if (discountItem != null)
                        {
                            shopCartItem.DiscountList.Remove(discountItem);
                            shopCartItem.CalcFinalPrice();
                        }
                    }
                }

                if (_shoppingCart.ActivityContext.ProductPromotionInfos.IsNotNullAndEmpty())
                {
                    var preferentialList = _shoppingCart.ActivityContext.ProductPromotionInfos.Where(x => x.ActivityId == couponSingleItem.ActivityNumber)?.FirstOrDefault();
                    if (preferentialList != null)
                    {
                        // Switches off automatic activity use and deselects the matching promotion
                        // info.
                        _shoppingCart.ActivityContext.IsAutoUseAct = false;
                        //清空指定订单优惠信息
                        preferentialList.IsSelected = false;
                    }
                }
            }
            // Runs for every activity type, including types that matched none of the branches
            // above.
            RefreshShoppingCartItem(true);
        }

        /// <summary>
        /// 获取冲突的可叠加活动
        /// </summary>
        /// <returns></returns>
        public List<PromotionActivityItem> GetConflictPromotions(DiscountResult calResult)
        {
            // Init runs before ActivityContext is read.
            Init();
            if (calResult?.IsSuccess == true)
            {
                if (calResult.Output?.ActivityArrats?.Count > 0)
                {
                    var useActList = calResult.Output.ActivityArrats;//计算后的活动id
                    // Activities found in the result's rule details, with type "10" excluded,
                    // count as applied. Joined activities whose ids are not among them are
                    // returned as conflicting. For example, joined A, B and C with rule details A
                    // and C returns B.
                    var target = calResult.Output.CartItems.SelectMany(x => x.RuleDetail).Where(x => x.ActivityType != "10").Distinct().ToList();
                    var allJoinedActives = _shoppingCart.ActivityContext.JoinedActivityItems.ToList();//限制活动门槛后的活动列表
                    var existIds = new HashSet<string>(target.Select(x => x.ActivityId));
                    return allJoinedActives.Where(x => !existIds.Contains(x.ActivityId)).ToList();
                }
            }
            // A failed or empty calculation returns a new empty list, never null.
            return new List<PromotionActivityItem>();
        }

        #region 私有方法

        /// <summary>
        /// Returns the joined activities whose pay-method limit does not match payWayId, or all of
        /// them when isAll is true. With no joined activities it returns an empty list without
        /// querying the promotion service.
        /// </summary>
        private List<PromotionActivity> GetLimitActList(string payWayId, bool isAll = false)
        {
            Init();
            if (_shoppingCart.ActivityContext.JoinedActivityItems.Count == 0)
            {
                return new List<PromotionActivity>();
            }

            var actIds = _shoppingCart.ActivityContext.JoinedActivityItems.Select(x => x.ActivityId).ToList();
            var activityConditions = _promotionService.GetPromotionActivitys(actIds);
            var list = new List<PromotionActivity>();

            foreach (var activity in activityConditions)
            {
                if (!PromotionExtensions.IsMatchPayWay(payWayId, activity.LimitCondition?.PayMethods) || isAll)
                {
                    list.Add(activity);
                }
            }
            return list;
        }

        #endregion
    }
}
