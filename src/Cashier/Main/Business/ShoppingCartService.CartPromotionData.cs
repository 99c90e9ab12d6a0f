/*
 * Turns a promotion calculation result into cart state: it rebuilds the cart lines, decides which
 * activities count as joined, derives discount totals and refreshes the promotion activity list
 * shown to the cashier. Cart lines go through ProcessCartItems, which also receives the map of
 * joined activities. Gift activities are then adjusted by AddEnabledGiveActivities and by gift
 * quantities summed from the result's gift lines. ActivityContext is both read and overwritten, so
 * its previous selection must be read before the activity list is replaced. A null or unsuccessful
 * result goes to ClearActivity instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cashier.Main.ViewModels.Goods;
using Cashier.Model.Promotion;
using Cashier.Model.ViewBindable;
using Cashier.Service;
using Cashier.Service.Interface;
using Mapster;
namespace Cashier.Main.Business
{
    /// <summary>
    /// 购物车服务
    /// </summary>
    public partial class ShoppingCartService
    {
        /// <summary>
        /// 处理优惠计算加载数据
        /// </summary>
        /// <param name="calResult"></param>
        /// <param name="lst"></param>
        /// <param name="selectItem"></param>
        public void LoadCartPromotionData(DiscountResult calResult, List<ShoppingCartItem> lst, ShoppingCartItem selectItem)
        {
            try
            {
                // Both a null result and one flagged unsuccessful fall through to the else branch.
                if (calResult != null && calResult.IsSuccess)
                {
                    var output_activityArrats = calResult.Output.ActivityArrats;
                    var cartItems = calResult.Output.CartItems;
                    var gitfList = calResult.Output.GiftItems;
                    // Gift lines are appended to the same list that cartItems refers to, so the
                    // grouping below sees paid and gift lines together.
                    if (calResult.Output.GiftItems.IsNotNullAndEmpty())
                    {
                        calResult.Output.CartItems.AddRange(gitfList);
                    }
                    // Lines are bucketed by ProductSaleNo, so a paid line and a gift line with the
                    // same sale number share one key; a null CartItems gives an empty dictionary.
                    var matchedCartItems = cartItems?.GroupBy(i => i.ProductSaleNo).ToDictionary(g => g.Key, g => g.ToList()) ?? new Dictionary<string, List<CalculatedCartItem>>();
                    // ToDictionary throws on a repeated ActivityId, and that exception reaches the
                    // catch below.
                    var activityPromoData = output_activityArrats?.ToDictionary(a => a.ActivityId, a => a) ?? new Dictionary<string, ActivityReport>();
                    // Starts empty, and ProcessCartItems is the only call that receives it before
                    // its values are read, so the joined activities used from here on come from
                    // that call.
                    var joinedActivityItemsMap = new Dictionary<string, PromotionActivityItem>();
                    
                    // joined子项
                    List<PromotionActivityItem> joinedActivityItems = _shoppingCart.ActivityContext.JoinedActivityItems?.ToList() ?? new List<PromotionActivityItem>();
                    // 购物车项
                    List<ShoppingCartItem> shoppingCartItems = _shoppingCart.ShoppingCartItems?.ToList() ?? new List<ShoppingCartItem>();
                    // 活动子项与赠品名称对应
                    var actItemMb = GetDiscountProductNamesByActivity(shoppingCartItems, joinedActivityItems);
                    // 处理购物车数据，计算最大折扣等
                    var itemProcessResult = ProcessCartItems(matchedCartItems, activityPromoData, joinedActivityItemsMap, lst, selectItem);
                    // 移除非套餐主项的赠品行
                    lst.RemoveAll(i => !i.IsPackageMaster && (i.IsGift ?? false));
                    // Non-master gift lines were dropped just above, so gift lines now come only
                    // from what ProcessCartItems returned, appended after the remaining lines.
                    foreach (var newItem in itemProcessResult)
                    {
                        lst.Add(newItem);
                    }

                    // Copied once so AddEnabledGiveActivities and the filters below all work on
                    // the same set.
                    var allJoinedActivities = joinedActivityItemsMap.Values.ToList();

                    // 参与活动优惠计算，赠送子项优惠的处理.
                    AddEnabledGiveActivities(allJoinedActivities, calResult.Output.ActivityArrats, activityPromoData);


                    // For each gift line, every rule detail marked IsGift is summed under the
                    // rule's RelationId; two gift details under RelationId "A" with SalesNum 1 and
                    // 2 give GiftId "A" with TotalSalesNum 3.
                    var allCartItemGiftProducts = gitfList?.SelectMany(cartItem => cartItem.Rule.RuleDetails.Where(rule => rule.IsGift).Select(gift => new
                    {
                        GiftProducts = gift,
                        RelationId = cartItem.Rule.RelationId
                    })).GroupBy(p => p.RelationId)
                    .Select(group => new
                    {
                        GiftId = group.Key,
                        TotalSalesNum = group.Sum(p => p.GiftProducts.SalesNum)
                    }).ToList();

                    if (allJoinedActivities.Any())
                    {
                        var giveActs = allJoinedActivities.Where(act => (ServiceMark.Share.ENUM_PROMOTION_DISCOUNT_TYPE)act.DiscountType ==
                                                                        ServiceMark.Share.ENUM_PROMOTION_DISCOUNT_TYPE.POSA_MIX_PROMO_DISC_GIFT);
                        foreach (var act in giveActs.ToList())
                        {
                            // A gift activity whose id matches no RelationId gets 0, and any gift
                            // products chosen earlier are discarded.
                            act.SelectGiveProductNum = allCartItemGiftProducts?.FirstOrDefault(p => p.GiftId == act.ActivityId)?.TotalSalesNum ?? 0;
                            act.SelectGiveProducts = new List<GiftProductItem>();
                        }
                    }

                    // Only activities with Enable 1 or 2 become the joined list, while
                    // allJoinedActivities keeps the rest for IsExpandPromo below.
                    _shoppingCart.ActivityContext.JoinedActivityItems = allJoinedActivities.Where(act => act.Enable == 1 || act.Enable == 2).ToList().ToObservableCollection();
                    var allGiveActIds = allJoinedActivities.Where(act => (ServiceMark.Share.ENUM_PROMOTION_DISCOUNT_TYPE)act.DiscountType ==
                                                                    ServiceMark.Share.ENUM_PROMOTION_DISCOUNT_TYPE.POSA_MIX_PROMO_DISC_GIFT)?.Select(act => act.ActivityId).ToHashSet();
                
                    // Without automatic use, a gift activity stays joined only if it was selected;
                    // ProductPromotionInfos still holds the previous load's list here, because it
                    // is replaced further down.
                    if ((!_shoppingCart.ActivityContext.IsAutoUseAct) && allGiveActIds.Any())
                    {
                        var selectedGiveIds = _shoppingCart.ActivityContext.ProductPromotionInfos.Where(p => allGiveActIds.Contains(p.ActivityId) && p.IsSelected == true).Select(p => p.ActivityId).ToHashSet();
                        // Candidates are copied with ToList before removal, so the observable
                        // collection is not changed while it is enumerated.
                        var removableActIds = _shoppingCart.ActivityContext.JoinedActivityItems.Where(act => allGiveActIds.Contains(act.ActivityId) && !selectedGiveIds.Contains(act.ActivityId)).ToList();
                        foreach (var actId in removableActIds)
                        {
                            _shoppingCart.ActivityContext.JoinedActivityItems.Remove(actId);
                        }
                    }

                    // Sums every DiscAmt on every line; with discounts 5 and 3 the total is 8, and
                    // a MaxDiscount of 10 leaves a MorePromoAmt of 2.
                    decimal bestPromoAmt = 0;

                    foreach (var item in lst)
                    {
                        if (item.DiscountList.IsNotNullAndEmpty())
                        {
                            bestPromoAmt += item.DiscountList.Sum(d => d.DiscAmt);
                        }
                    }

                    // Counts every reported activity with Enabled set, joined or not, while
                    // JoinedActNum is counted after the gift removal above.
                    _shoppingCart.ActivityContext.CanJoinActNum = output_activityArrats?.Where(a => a.Enabled).Count() ?? 0;
                    _shoppingCart.ActivityContext.JoinedActNum = _shoppingCart.ActivityContext.JoinedActivityItems.Count;
                    _shoppingCart.ActivityContext.MaxDiscount = calResult.Output.MaxDiscount.ToDecimal();
                    _shoppingCart.ActivityContext.BestPromoAmt = bestPromoAmt;
                    _shoppingCart.ActivityContext.MorePromoAmt = _shoppingCart.ActivityContext.MaxDiscount - _shoppingCart.ActivityContext.BestPromoAmt;
                    // If the lines already carry more discount than MaxDiscount, say 12 against
                    // 10, the negative difference is clamped to 0.
                    if (_shoppingCart.ActivityContext.MorePromoAmt < decimal.Zero)
                    {
                        _shoppingCart.ActivityContext.MorePromoAmt = decimal.Zero;
                    }
                    // Checks the full joined set, including activities dropped by the Enable
                    // filter or the gift removal.
                    _shoppingCart.ActivityContext.IsExpandPromo = allJoinedActivities.Any(a => a.IsSelected == true);

                    var activitys = _promotionService.GetPromotionActivitys(null);
                    // When this exits early, the counters above are already set and only the
                    // promotion list is cleared.
                    if (activitys == null || activitys.Count == 0)
                    {
                        // 降级：清空所有包含促销的界面状态
                        _logger.Info($"活动列表为空，清空界面活动列表; Joined={_shoppingCart.ActivityContext.JoinedActivityItems?.Count}, Arrats={calResult.Output?.ActivityArrats?.Count ?? 0}");
                        _shoppingCart.ActivityContext.ProductPromotionInfos.Clear();
                        // joinedActivityItems was captured before processing, so the message gets
                        // the old joined set beside the new one.
                        ShowEndedPromotionMessage(joinedActivityItems, _shoppingCart.ActivityContext.JoinedActivityItems.ToList(), actItemMb);
                        return;
                    }
                    // Mapster maps the service's activities to PromotionActivityItem objects,
                    // which are annotated below and become the displayed list.
                    var promotionActivitys = activitys.Adapt<List<PromotionActivityItem>>();

                    //促销 V8 返回状态
                    if (calResult.Output.ActivityArrats == null)
                    {
                        // Same early exit when the result carries no activity reports, after the
                        // joined state has already been written.
                        _shoppingCart.ActivityContext.ProductPromotionInfos.Clear();
                        ShowEndedPromotionMessage(joinedActivityItems, _shoppingCart.ActivityContext.JoinedActivityItems.ToList(), actItemMb);
                        return;
                    }

                    // Activities whose StartDateTime is still in the future are left out, and a
                    // repeated ActivityId makes ToDictionary throw.
                    var dictPromotionActivity = promotionActivitys.Where(a => a.StartDateTime <= DateTime.Now).ToDictionary(a => a.ActivityId, a => a);

                    if (cartItems != null)
                    {
                        var matchedCartItemKey = cartItems.SelectMany(
                                                       cartItem => cartItem.PrivilegeDetails.Select(
                                                           priviledgeItem => new
                                                           {
                                                               Key = $"{priviledgeItem.ActivityId}-{priviledgeItem.OfferId}",
                                                               CartItem = cartItem
                                                           })).GroupBy(p => p.Key, p => p.CartItem)
                                                       .ToDictionary(
                                                           k => k.Key,
                                                           v => v.ToList());
                    }

                    // Reports with no matching started activity are ignored, and started
                    // activities without a report keep only their mapped values.
                    foreach (var ac in calResult.Output.ActivityArrats)
                    {
                        var activityId = ac.ActivityId;
                        if (dictPromotionActivity.TryGetValue(activityId, out var activity))
                        {
                            activity.Applicable = ac.Enabled;
                            activity.Msg = ac.Msg;
                            activity.ActivityTypeName = GetDiscountTypeByActId(activityId).GetDescription();
                            activity.TotalDiscount = ac.DiscountFee.ToDecimal();
                            // Selection here follows the map filled by ProcessCartItems, not the
                            // Enable filter or the gift removal above.
                            activity.IsSelected = joinedActivityItemsMap.Keys.Contains(activityId);
                        }
                    }

                    // Must run before the next line replaces ProductPromotionInfos, or the
                    // previous gift selection would be lost.
                    var selectedActivityIds = new HashSet<string>(_shoppingCart.ActivityContext.ProductPromotionInfos.Where(p => allGiveActIds.Contains(p.ActivityId) && p.IsSelected == true).Select(p => p.ActivityId));
                    _shoppingCart.ActivityContext.ProductPromotionInfos = dictPromotionActivity.Values.ToList().ToObservableCollection();
                    // For gift activities the earlier selection overrides the value set from the
                    // joined map; other activities keep that value.
                    foreach (var act in _shoppingCart.ActivityContext.ProductPromotionInfos.Where(p => allGiveActIds.Contains(p.ActivityId)))
                    {
                        act.IsSelected = selectedActivityIds.Contains(act.ActivityId);
                    }

                    _logger.Info($" 加载完成: 活动数={_shoppingCart.ActivityContext.ProductPromotionInfos.Count}, "
                                 + $"已参与={_shoppingCart.ActivityContext.JoinedActivityItems.Count}, "
                                 + $"最大优惠={_shoppingCart.ActivityContext.MaxDiscount}");
                    ShowEndedPromotionMessage(joinedActivityItems, _shoppingCart.ActivityContext.JoinedActivityItems.ToList(), actItemMb);
                }
                else
                {
                    _logger.Info(" V8 计算失败，清空活动");
                    ClearActivity();
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, " 加载促销结果异常");
                // Rethrown after logging, so callers still see the failure, and context fields
                // already assigned keep their new values.
                throw;
            }
        }
    }
}
