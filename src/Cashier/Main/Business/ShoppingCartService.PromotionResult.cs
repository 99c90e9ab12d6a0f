/*
 * Turns a promotion-engine calculation into the visible shopping cart. CalcPromotion builds the
 * engine input, runs the V8 engine calculation under a semaphore and discards the result if a
 * newer request cancels the token. LoadCalResult then applies either the discounted lines or a
 * plain cart on the dispatcher thread. FillShopCart and FillShopCartItems merge the new lines into
 * the existing cart collection in place, then restore the selected row. BuildGiftItems fills the
 * engine input's gift list from the chosen gift activities, or from gift lines already in the
 * cart.
 */
using Cashier.Common;
using Cashier.Common.Event;
using Cashier.Common.Extens;
using Cashier.Dtos.Order;
using Cashier.Interfaces;
using Cashier.Main.Extens;
using Cashier.Main.ViewModels.Goods;
using Cashier.Service.Interface;
using Cashier.Model.Promotion;
using Cashier.Model.ViewBindable;
using Cashier.Service;
using Newtonsoft.Json;
using NLog;
using Prism.Events;
using Cashier.Model.Order;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Mime;
using System.Threading.Tasks;
using System.Windows;
using Prism.Regions;
using System.Threading;
using Cashier.Dtos;
using System.Reflection;
using Infrastructure;
using Cashier.Model.Context;
using System.Runtime.Intrinsics.Arm;

namespace Cashier.Main.Business
{
    public partial class ShoppingCartService
    {
        /// <summary>
        /// 生成赠品
        /// </summary>

        private List<ShoppingCartItem>? BuildGiftItems(DiscountInput promotionInput, List<ShoppingCartItem>? calcLst, List<ShoppingCartItem> promotionLst, List<PromotionCartItem> cartItems, bool? memberRight)
        {
            // Selected give-activities that carry gift definitions decide which branch runs: with
            // any, gifts come from the activity definitions; without any, gifts come only from
            // gift lines already present.
            List<PromotionActivityItem> selGiftLst = _shoppingCart.ActivityContext.JoinedActivityItems.Where(x => x.IsGiveAct && x.IsSelected && x.Gifts != null).ToList();
            if (selGiftLst.Any())
            {

                // Existing gift lines go in first so the rule-index lookup below can find them.
                // CartNo keeps counting after the cart items: with 3 cart items, the first gift
                // gets "4" and the next "5".
                foreach (ShoppingCartItem giftItem in calcLst.Where(x => x.IsPromoGiveProduct).ToList())
                {
                    promotionInput.GiftItems.Add(new PromotionCartItem
                    {
                        CartNo = (cartItems.Count + promotionInput.GiftItems.Count + 1).ToString(),
                        ProductSaleNo = giftItem.ProductSaleNo,
                        ProductId = giftItem.ProductId.ToString(),
                        SpecId = giftItem.SpecId.ToString(),
                        BrandId = giftItem.BrandId.ToString(),
                        CategoryId = giftItem.CategoryId.ToString(),
                        OriginAmount = giftItem.ProdPrice,
                        SalesNum = giftItem.SaleQuantity,
                        GiftProductRuleIndex = giftItem.GiftProductRuleIndex,
                    });
                }
                foreach (PromotionActivityItem item in selGiftLst)
                {
                    foreach (var gift in item.Gifts)
                    {
                        if (gift.ProductInfo != null && gift.ProductInfo.Any())
                        {
                            GiftProduct info = gift.ProductInfo.First();
                            // Gifts are merged by rule index. If a gift line with RuleIndex 2 and
                            // quantity 1 was just added from calcLst, a definition with RuleIndex
                            // 2 and GiftNum 1 raises it to 2 rather than adding a second row.
                            PromotionCartItem giftItem = promotionInput.GiftItems.FirstOrDefault(x => x.GiftProductRuleIndex == gift.RuleIndex);
                            if (giftItem != null)
                            {
                                // GiftNum is converted with a fallback of 0, so an unconvertible
                                // value adds nothing.
                                giftItem.SalesNum += gift.GiftNum.ToDecimal(0);
                            }
                            else
                            {
                                // The template supplies the sale number, brand, category and price
                                // the gift row needs. It is the cart line with the same product
                                // and spec, or else the first non-gift line. If neither exists,
                                // the gift is skipped.
                                ShoppingCartItem? templete = promotionLst.FirstOrDefault(x => x.ProductId.ToString() == info.GiftProductId && x.SpecId.ToString() == info.GiftSpecId);
                                templete ??= promotionLst.FirstOrDefault(x => !x.IsPromoGiveProduct);
                                if (templete != null)
                                {
                                    promotionInput.GiftItems.Add(new PromotionCartItem
                                    {
                                        CartNo = (cartItems.Count + promotionInput.GiftItems.Count + 1).ToString(),
                                        ProductSaleNo = templete.ProductSaleNo,
                                        ProductId = info.GiftProductId,
                                        SpecId = info.GiftSpecId,
                                        BrandId = templete.BrandId.ToString(),
                                        CategoryId = templete.CategoryId.ToString(),
                                        OriginAmount = templete.ProdPrice,
                                        SalesNum = gift.GiftNum.ToDecimal(0),
                                        GiftProductRuleIndex = gift.RuleIndex,
                                    });
                                }
                            }
                        }

                    }
                }
            }
            else
            {
                // Unlike the branch above, this set holds every joined give-activity, selected or
                // not.
                HashSet<string?> selectedGiveActIds = new HashSet<string>(
          _shoppingCart.ActivityContext.JoinedActivityItems
              .Where(x => x.IsGiveAct)
              .Select(x => x.ActivityId));
                List<ShoppingCartItem> newItems = promotionLst.Where(x => x.IsPromoGiveProduct).ToList();
                if (newItems.Any())
                {
                    List<ShoppingCartItem> newSelItems = newItems.Where(x => selectedGiveActIds.Contains(x.ActivityNumber)).ToList();
                    if (newSelItems.Any())
                    {
                        // Numbering for the converted gift lines starts right after the cart
                        // items, matching the CartNo scheme above.
                        List<PromotionCartItem> giftPromCartItems = ConvertCartItem(newSelItems, cartItems.Count + 1, memberRight);
                        promotionInput.GiftItems.AddRange(giftPromCartItems);
                    }
                    // Gift lines whose activity is no longer joined are dropped from the returned
                    // list. Non-gift lines are always kept. This filtering only happens when
                    // promotionLst holds gift lines.
                    calcLst = calcLst.Where(x => !x.IsPromoGiveProduct || selectedGiveActIds.Contains(x.ActivityNumber)).ToList();
                }
            }
            // In the first branch calcLst is returned unchanged; only the else branch may have
            // filtered it.
            return calcLst;
        }

        private async Task CalcPromotion(CancellationToken curToken)
        {
            // Without any promotion product the engine is skipped entirely and no semaphore is
            // taken. Activities are cleared and the cart is refilled with the plain lines.
            PromInParamsDetail inParaResult = PackageInPara();
            if (!inParaResult.HasPromotionProduct)
            {
                _dispatcherService.Invoke(() =>
                {
                    ClearActivity();
                    FillShopCart(inParaResult.Lst, inParaResult.SelectItem);
                    _eventAggregator.GetEvent<RefreshActivityEvent>().Publish();
                });

                return;
            }
            // The flag records whether the semaphore was really acquired, so the finally block
            // releases it only when WaitAsync succeeded. If the token is cancelled while waiting,
            // WaitAsync throws, the catch logs it, and nothing is released.
            bool entered = false;
            try
            {
                // The semaphore serialises engine runs so results from overlapping calculations
                // are not applied at once.
                await _semaphore.WaitAsync(curToken);
                entered = true;
                // Checked again after acquiring, because a newer request may have cancelled this
                // one while it waited.
                if (curToken.IsCancellationRequested)
                {
                    _logger.Info("【计算优惠】【丢弃】【有新的任务】【V8计算前】");
                    return;
                }
                DiscountResult? discountResult = await _promotionService.V8EngineCalculate(inParaResult.InPara);
                // The engine call does not take the token, so cancellation is checked afterwards
                // to keep a stale result off the UI.
                if (curToken.IsCancellationRequested)
                {
                    _logger.Info("【计算优惠】【丢弃】【有新的任务】【更新UI前】");
                    return;
                }
                _logger.Info($" V8 计算完成: IsSuccess={discountResult?.IsSuccess}, 商品数={discountResult?.Output?.CartItems?.Count}, 活动数={discountResult?.Output?.ActivityArrats?.Count}");
                LoadCalResult(discountResult, inParaResult.Lst, inParaResult.SelectItem);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "【计算优惠】主流程");
            }
            finally
            {
                if (entered)
                {
                    _semaphore.Release();
                }
            }
        }
#nullable enable
        /// <summary>
        /// The cart is changed only inside dispatcher calls, so the bound collection is always
        /// updated on the UI thread. A null result, or one without IsSuccess, falls back to
        /// clearing activities and showing the lines without discounts.
        /// </summary>
        public void LoadCalResult(DiscountResult? calResult, List<ShoppingCartItem> lst, ShoppingCartItem? selectItem)
        {
            if (calResult?.IsSuccess == true)
            {
                _dispatcherService.Invoke(() =>
                {
                    try
                    {
                        // Promotion data is loaded into the lines before they are merged, so
                        // FillShopCart copies the discounted values.
                        LoadCartPromotionData(calResult, lst, selectItem);
                        FillShopCart(lst, selectItem);
                        _eventAggregator.GetEvent<RefreshActivityEvent>().Publish();
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex, "LoadCalResult 执行出错");
                    }
                });
            }
            else
            {
                _dispatcherService.Invoke(() =>
                {
                    ClearActivity();
                    FillShopCart(lst, selectItem);
                    _eventAggregator.GetEvent<RefreshActivityEvent>().Publish();
                });
            }

        }

        /// <summary>
        /// The order's item list is set to the same collection the cart shows, not a copy.
        /// </summary>
        private void FillShopCart(List<ShoppingCartItem> lst, ShoppingCartItem? selectItem)
        {
            FillShopCartItems(lst, selectItem);
            _shoppingCart.ShopCartOrder.ShoppingCartItems = _shoppingCart.ShoppingCartItems;

            // The previous selection is found by sale number first. Failing that, the last row
            // with the same product and spec is used, then the first row, or none if the cart is
            // empty.
            ShoppingCartItem? selItem = _shoppingCart.ShoppingCartItems.Where(x => x.ProductSaleNo == selectItem?.ProductSaleNo).FirstOrDefault();
            if (selItem == null)
            {
                selItem = _shoppingCart.ShoppingCartItems.Where(x => x.ProductId == selectItem?.ProductId && x.SpecId == selectItem?.SpecId).LastOrDefault();
            }
            if (selItem != null)
            {
                _shoppingCart.SelectedOrderItem = selItem;
            }
            else
            {
                _shoppingCart.SelectedOrderItem = _shoppingCart.ShoppingCartItems.FirstOrDefault();
            }
            // A fresh queue empties any cached pending lines once the cart reflects the
            // calculation.
            _shoppingCart.ShoppingCartItemCache = new ConcurrentQueue<ShoppingCartItem>();

            // 统一刷新
            RefreshOrderDataAndNotify();
        }


        /// <summary>
        /// The merge works in place on the existing collection, so rows that survive keep their
        /// identity and bindings.
        /// </summary>
        private void FillShopCartItems(List<ShoppingCartItem> lst, ShoppingCartItem? selectItem)
        {
            List<string> psnLst = lst.Select(x => x.ProductSaleNo).ToList();

            // Rows missing from the new list are removed, except the row sharing the selected
            // item's sale number, which stays even when the list no longer contains it.
            foreach (ShoppingCartItem needRemove in _shoppingCart.ShoppingCartItems.Where(r => !psnLst.Contains(r.ProductSaleNo) && r.ProductSaleNo != selectItem?.ProductSaleNo).ToList())
            {
                _shoppingCart.ShoppingCartItems.Remove(needRemove);
            }

            foreach (ShoppingCartItem item in lst)
            {
                // Rows are matched by sale number first. When that fails, the last row with the
                // same product and spec serves as the anchor for placement.
                ShoppingCartItem? cartItem = _shoppingCart.ShoppingCartItems.Where(x => x.ProductSaleNo == item.ProductSaleNo).FirstOrDefault();
                if (cartItem == null)
                {
                    cartItem = _shoppingCart.ShoppingCartItems.Where(x => x.ProductId == item.ProductId && x.SpecId == item.SpecId).LastOrDefault();
                    // A new line is appended unless it is promotion-excluded and has a matching
                    // product row. In that case it is inserted directly below that row.
                    if (cartItem == null || !item.IsPromotionExclude())
                    {
                        _shoppingCart.ShoppingCartItems.Add(item);
                    }
                    else
                    {
                        // 原行打折排除不变,将商品插在原行下面
                        _shoppingCart.ShoppingCartItems.Insert(_shoppingCart.ShoppingCartItems.IndexOf(cartItem) + 1, item);
                    }
                }
                else
                {
                    // For a matched row, only quantity, sales amount, rule tag and discounts are
                    // copied, then Recalculate refreshes its derived values.
                    cartItem.SaleQuantity = item.SaleQuantity;
                    cartItem.ProdSalesAmt = item.ProdSalesAmt;
                    cartItem.PromotionRuleTag = item.PromotionRuleTag;
                    // The discount list is replaced with a new list holding the incoming entries,
                    // so discounts from an earlier calculation do not linger. A null or empty
                    // incoming list leaves it empty.
                    cartItem.DiscountList = new List<SymeDorOrderDiscountDto>();
                    if (item.DiscountList.IsNotNullAndEmpty())
                    {
                        foreach (SymeDorOrderDiscountDto discount in item.DiscountList)
                        {
                            cartItem.DiscountList.Add(discount);
                        }
                    }

                    // 刷新行的折扣单据
                    cartItem.Recalculate();
                }
            }
        }
    }
}
