/*
 * Folds the promotion engine's calculated lines back into the shopping cart and reports promotions
 * that have ended. ProcessCartItems matches each calculated line to an original cart item, either
 * updating it in place or cloning a template, and builds the new item list. For each applied rule
 * it calls ApplyPromotionToProduct, which writes a discount record and adds to the per-activity
 * totals in joinActDict. Originals with no calculated line have their promotion discounts
 * stripped. Once the flag PendingIotPromotionEndedAlert is set, ShowEndedPromotionMessage compares
 * the previous and current joined activities and names the affected products, using
 * GetDiscountProductNamesByActivity.
 */
using Cashier.Common.Enums;
using Cashier.Common.Extens;
using Cashier.Core.Enums;
using Cashier.Core.Event;
using Cashier.Device;
using Cashier.Dtos.Order;
using Cashier.Infrastructure;
using Cashier.Main.Extens;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.ViewModels.Member;
using Cashier.Main.ViewModels.Pay;
using Cashier.Main.Views;
using Cashier.Main.Views.Pay;
using Cashier.Main.Views.Promotion;
using Cashier.Model.Promotion;
using Cashier.Model.ViewBindable;
using Cashier.Service.Pay;
using Cashier.UIPro.Extensions;
using Cashier.UIPro.Windows;
using HandyControl.Controls;
using Microsoft.Extensions.Configuration;
using NLog;
using Prism.Events;
using Prism.Ioc;
using Scales.Share;
using Scales.Share;
using Shared.Language.Helper;

namespace Cashier.Main.Business
{
    public partial class ShoppingCartService
    {
        #region 促销计算
        /// <summary>
        /// 处理购物车商品（提取为纯函数，不依赖外部变量）
        /// </summary>
        private List<ShoppingCartItem> ProcessCartItems(
            Dictionary<string, List<CalculatedCartItem>> cartItemsByOrderNo,
            Dictionary<string, ActivityReport> activityDict,
            Dictionary<string, PromotionActivityItem> joinActDict,
            List<ShoppingCartItem> lst,
            ShoppingCartItem selectItem)
        {
            // Matched originals go into this list as the same instances, so the result and lst
            // share objects; only clones made for unmatched lines are new.
            var result = new List<ShoppingCartItem>();

            // Only originals that pass IsPromotionExclude() take part in matching, grouped by
            // ProductSaleNo so each calculated key can find its candidates.
            var originalGrouped = lst
                .Where(x => x.IsPromotionExclude())
                .GroupBy(p => p.ProductSaleNo)
                .ToDictionary(g => g.Key!, g => g.ToList());

            foreach (var kvp in cartItemsByOrderNo)
            {
                var productSaleNo = kvp.Key;
                // A null list still leaves its key in cartItemsByOrderNo, so the originals under
                // that key are not treated as unmatched further down.
                var outputItems = kvp.Value ?? [];

                // 取出原始数据（可能为空）
                originalGrouped.TryGetValue(productSaleNo, out var inputItems);
                inputItems = inputItems ?? [];

                // 每个 productSaleNo 内部维护已使用的原始实例集合，避免多次 Clone 复用
                var usedOriginals = new HashSet<ShoppingCartItem>();

                // 匹配输出项并应用促销
                foreach (var outItem in outputItems) {
                    // Matching tries three tiers in turn, and every tier skips originals already
                    // in usedOriginals. For example, two originals share a sale number and carry
                    // CartNo A and B, and two output lines come back as A and B: each line claims
                    // its own original, and neither is reused.
                    ShoppingCartItem? target = null;

                    // 优先级 1：精确 CartNo 匹配（最稳定）
                    if (!string.IsNullOrEmpty(outItem.CartNo)) {
                        target = inputItems.FirstOrDefault(o =>
                            !string.IsNullOrEmpty(o.CartNo) &&
                            o.CartNo == outItem.CartNo &&
                            !usedOriginals.Contains(o));
                    }

                    // 优先级 2：按单号匹配（兼容老数据）
                    target ??= inputItems.FirstOrDefault(o =>
                        !usedOriginals.Contains(o) && o.ProductSaleNo == outItem.ProductSaleNo);

                    // 优先级 3：按商品+规格匹配（兜底）
                    target ??= inputItems.FirstOrDefault(o =>
                        !usedOriginals.Contains(o) &&
                        o.ProductId.ToString() == outItem.ProductId &&
                        o.SpecId.ToString() == outItem.SpecId);

                    // 如果找到匹配的商品，直接就地修改
                    if (target != null) {
                        // 更新数量信息
                        target.CartNo = outItem.CartNo;
                        // Quantity comes from the engine's SalesNum and the line amount is rebuilt
                        // from it; for example 2 × 4.50 gives ProdSalesAmt 9.00 before the
                        // discounts are recalculated.
                        target.SaleQuantity = outItem.SalesNum.ToDecimal();
                        target.ProdSalesAmt = (target.SaleQuantity * target.ProdPrice).Round2Money();

                        var promotionRules = outItem.RuleDetail;
                        foreach (var rule in promotionRules) {
                            // Rules whose activity type fails IsPromotionActivity are ignored
                            // here, so only promotion discounts are written onto the item.
                            if (GetDiscountTypeByActId(rule.ActivityId).IsPromotionActivity()) {
                                ApplyPromotionToProduct(target, rule, outItem, activityDict, joinActDict);
                            }
                        }

                        // 可能之前有记录是促销后的拷贝，并且单号已存在，避免重复因此重写单号
                        if (result.Any(x => x.ProductSaleNo == target.ProductSaleNo)) {
                            // An earlier result entry, such as a clone, may already hold this sale
                            // number, so the item gets a fresh 32-character hex Guid to keep
                            // ProductSaleNo unique within the result.
                            target.ProductSaleNo = Guid.NewGuid().ToString("N");
                        }

                        // 重新计算购物车项的金额
                        target.Recalculate(); // 重新计算购物车项的金额

                        result.Add(target);
                        // Marking the instance stops the later output lines under this key from
                        // matching it again.
                        usedOriginals.Add(target); // 标记已使用
                    } else {
                        // 输出有，但原始列表没有该单号（新增促销赠品或数量拆分产生的新项）
                        // 应从原始列表中找一个相近的来 Clone（例如同一productId/specId 的项）
                        var template = inputItems.FirstOrDefault(p => p.ProductSaleNo == outItem.ProductSaleNo)
                                        ?? inputItems.FirstOrDefault();

                        if (template != null) {
                            var newProd = template.AdaptClone();
                            // The clone would otherwise carry the template's discount records, and
                            // ApplyPromotionToProduct skips any activity already on the list.
                            newProd.DiscountList = []; // 清空折扣记录，重新计算
                            if (result.Any(x => x.ProductSaleNo == newProd.ProductSaleNo)) {
                                newProd.ProductSaleNo = Guid.NewGuid().ToString("N");
                            }

                            newProd.CartNo = outItem.CartNo; // 确保出参的CartNo赋值
                            newProd.Quantity = outItem.SalesNum.ToDecimal();
                            newProd.SaleQuantity = outItem.SalesNum.ToDecimal();
                            // The template's price is used when it is positive; otherwise the
                            // clone's own price is used, and the amount is rounded afterwards.
                            newProd.ProdSalesAmt = (template.ProdPrice > 0 ? template.ProdPrice : newProd.ProdPrice) * outItem.SalesNum.ToDecimal();
                            newProd.ProdSalesAmt = newProd.ProdSalesAmt.Round2Money();

                            var promotionRules = outItem.RuleDetail;
                            foreach (var rule in promotionRules) {
                                if (GetDiscountTypeByActId(rule.ActivityId).IsPromotionActivity()) {
                                    ApplyPromotionToProduct(newProd, rule, outItem, activityDict, joinActDict);
                                    // A GiftProductRuleIndex on the output line marks the clone as
                                    // a promotion gift and ties it to the activity of the rule
                                    // just applied.
                                    if (!string.IsNullOrEmpty(outItem.GiftProductRuleIndex)) {
                                        newProd.IsPromoGiveProduct = true;
                                        newProd.ActivityNumber = rule.ActivityId;
                                        newProd.GiftProductRuleIndex = outItem.GiftProductRuleIndex;
                                    }

                                    // 可能之前有记录是促销后的拷贝，并且单号已存在，避免重复因此重写单号
                                    if (result.Any(x => x.ProductSaleNo == newProd.ProductSaleNo)) {
                                        newProd.ProductSaleNo = Guid.NewGuid().ToString("N");
                                    }
                                }
                            }

                            // 重新计算购物车项的金额
                            newProd.Recalculate(); // 重新计算购物车项的金额

                            result.Add(newProd);
                            usedOriginals.Add(newProd);
                        }
                    }
                }
            }

            // 处理 input 中存在但 output 中没有的单号（无匹配输出）
            var outputOrderNos = new HashSet<string>(cartItemsByOrderNo.Keys);
            // Keys that are in the originals but missing from the engine output are handled here:
            // non-gift items keep their non-promotion discounts and stay in the result, while gift
            // items are left out.
            foreach (var kv in originalGrouped) {
                var productSaleNo = kv.Key;
                if (!outputOrderNos.Contains(productSaleNo)) {
                    // 对于该单号下的每个原始项，若不是赠品则执行清除促销并添加到结果
                    foreach (var orig in kv.Value) {
                        if (!orig.IsPromoGiveProduct) {
                            HandleNoMatch(orig);
                            result.Add(orig);
                        }
                    }
                }
            }

            // 关键：先捕获原有无关联赠品，过滤后再还回去（还回去风险问题）
            var keepGifts = new HashSet<ShoppingCartItem>(result.Where(x => x.IsPromoGiveProduct));
            // This changes the caller's list: a gift item survives in lst only if it made it into
            // the result, so stale gifts from earlier calculations are removed.
            lst.RemoveAll(x => x.IsPromoGiveProduct && !keepGifts.Contains(x));

            return result;
        }

        /// <summary>
        /// 处理"输出中无匹配项"的情况
        /// </summary>
        private void HandleNoMatch(ShoppingCartItem cartProduct)
        {
            // Only discounts whose ActivityType counts as a promotion are removed, so other
            // discount records stay, and a null list becomes empty before the price is
            // recalculated.
            cartProduct.DiscountList = cartProduct.DiscountList?.Where(x => !((ActivityType)x.ActivityType).IsPromotionActivity())?.ToList() ?? []; // 没匹配项直接清除掉促销的列表(以免残留)
            cartProduct.CalcFinalPrice(); // 清除掉促销后重新计算下
        }

        /// <summary>
        /// 清除商品的折扣
        /// </summary>
        private void ClearDiscount(ShoppingCartItem product)
        {
            // Unlike HandleNoMatch, this drops every discount record, promotion or not.
            product.DiscountList = [];
            product.CalcFinalPrice();
        }

        /// <summary>
        /// Writes one discount record per activity onto the product and adds the rule's DiscountFee
        /// to that activity's entry in joinActDict, creating the entry the first time.
        /// </summary>
        private void ApplyPromotionToProduct(
            ShoppingCartItem product,
            RuleDetail? rule,
            CalculatedCartItem outputItem,    // 输出项，用于获取 SalesNum
            Dictionary<string, ActivityReport> activityDict,
            Dictionary<string, PromotionActivityItem> joinActDict)
        {
            if (rule == null) {
                // A null rule clears every discount on the product instead of applying one.
                ClearDiscount(product);
                return;
            }

            var actId = rule.ActivityId;
            var actType = GetDiscountTypeByActId(actId);

            product.PromotionRuleTag = rule.RuleTag;

            // 确保集合存在
            product.DiscountList ??= [];

            // 防止重复添加相同折扣
            if (product.DiscountList.Any(x => x.ActivityNumber == actId)) {
                // Returning here also skips the joinActDict update, so the same activity on the
                // same product is not counted twice in TotalDiscount.
                return; // 已应用相同促销活动
            }

            // A rule tagged "促" writes no discount record, but its activity is still recorded in
            // joinActDict below.
            if (rule.RuleTag != "促") {
                var dto = new SymeDorOrderDiscountDto {
                    PromotionActType = (int)actType,
                    ActivityType = rule.ActivityType.ToInt(),
                    ActivityName = rule.ActivityName,
                    DiscountType = (int)PosOrderDiscountType.Discount_activity,
                    ActivityNumber = actId,
                    DiscAmt = rule.DiscountFee.ToDecimal().Round2Money(),
                    ProductSaleNo = outputItem.ProductSaleNo,
                    LabelType = rule.RuleTagType,
                    CreateTime = DateTime.Now.DateToString()
                };

                if (actType == PromotionActivityType.ActDiscount) {
                    dto.DiscountMode = 2; // 商品折扣
                    // The ratio is DiscountValue scaled to a percentage; for example a
                    // DiscountValue of 0.85 gives a ratio of 85.
                    dto.DiscountRatio = rule.RuleTag == "促" ? "100" : (new decimal(100) * rule.DiscountValue).Round2Money().ToString();
                } else {
                    dto.DiscountMode = 1; // 单品优惠
                }

                product.DiscountList.Add(dto);
            }

            // 查找活动详情
            activityDict.TryGetValue(actId, out var actDetail);

            // 使用 TryGetValue 一次性查找并处理
            if (joinActDict.TryGetValue(actId, out var existingActivity)) {
                // Totals build up across all products that share the activity, so the entry ends
                // up holding the activity's total discount for the cart.
                existingActivity.TotalDiscount += rule.DiscountFee.ToDecimal();
            } else {
                var newActivity = new PromotionActivityItem {
                    ActivityId = actId,
                    ActivityName = rule.ActivityName,
                    ActivityTypeName = actType.GetDescription(),
                    TotalDiscount = rule.DiscountFee.ToDecimal(),
                    DiscountType = actType.ToInt(),
                    IsGiveAct = actType == PromotionActivityType.ActGive
                };

                // 赠品处理
                if (actDetail?.Gifts is { Count: > 0 }) {
                    newActivity.Gifts = [];
                    foreach (var giftItem in actDetail.Gifts) {
                        newActivity.Gifts.Add(new GiftProductItem {
                            RuleIndex = giftItem.GiftProductRuleIndex,
                            Text = giftItem.Text,
                            ProductInfo = giftItem.ProductInfo,
                            GiftNum = giftItem.GiftNum
                        });
                    }
                }

                joinActDict.Add(actId, newActivity);
            }
        }

        /// <summary>
        /// 统计购物车中指定活动关联的促销商品名称（按活动ID，去重）
        /// 数据来源：购物车项 DiscountList（促销成功后写入的折扣记录）
        /// 没有关联商品名称的活动不会出现在结果中。
        /// </summary>
        private Dictionary<string, string> GetDiscountProductNamesByActivity(List<ShoppingCartItem> items, List<PromotionActivityItem> activities)
        {
            var result = new Dictionary<string, string>();
            // Null inputs or an empty activity list give an empty map, which callers treat as no
            // names.
            if (items == null || activities == null || activities.Count == 0) {
                return result;
            }

            var validActivityIds = new HashSet<string>(activities.Where(x => !string.IsNullOrEmpty(x.ActivityId)).Select(x => x.ActivityId));
            foreach (var activityId in validActivityIds) {
                // Items are grouped by product and spec so that several cart lines of one product
                // give one name; ShowName is preferred over ProductName, and Distinct then merges
                // specs that share a display name.
                var names = items.Where(x => x != null && x.DiscountList != null && x.DiscountList.Any(d => d.ActivityNumber == activityId))
                                .GroupBy(x => new {
                                    x.ProductId,
                                    x.SpecId
                                })
                                .Select(g => {
                                    var rep = g.First();
                                    return !string.IsNullOrEmpty(rep.ShowName) ? rep.ShowName : rep.ProductName;
                                })
                                .Where(x => !string.IsNullOrEmpty(x))
                                .Distinct()
                                .ToList();
                if (names.Count > 0) {
                    // Names are joined with a separator from the localization resources, so the
                    // list follows the current UI language.
                    result[activityId] = string.Join(LocalizationHelper.GetString("PromotionDetail_ListSeparator"), names);
                }
            }

            return result;
        }

        private List<CyMessagePart> BuildRestoredOriginalPriceParts(string? productNames)
        {
            // With no names there are no bottom parts, and the message shows only the activity
            // name.
            if (string.IsNullOrEmpty(productNames)) {
                return [];
            }

            return
            [
                new CyMessagePart {
                    Text = productNames,
                    Color = CustomBrushes.Color666
                },
                new CyMessagePart {
                    Text = LocalizationHelper.GetString("PromotionRestoredOriginalPrice"),
                    Color = CustomBrushes.ColorF33B04
                }
            ];
        }

        private void ShowEndedPromotionMessage(
            List<PromotionActivityItem>? previousJoinedActivities,
            List<PromotionActivityItem>? currentJoinedActivities,
            Dictionary<string, string>? productNamesByActivity)
        {
            // The flag is cleared before any other check, so one request produces at most one
            // alert, even when nothing has ended or there were no previous activities.
            if (!PendingIotPromotionEndedAlert) {
                return;
            }
            PendingIotPromotionEndedAlert = false;

            if (previousJoinedActivities == null || previousJoinedActivities.Count == 0) {
                return;
            }

            // An activity has ended if its id was joined before but is absent from the current
            // list; GroupBy keeps one entry per id when the previous list repeats it.
            var currentIds = new HashSet<string>((currentJoinedActivities ?? []).Select(x => x.ActivityId));
            var endedActivities = previousJoinedActivities
                                  .Where(x => !string.IsNullOrEmpty(x.ActivityId) && !currentIds.Contains(x.ActivityId))
                                  .GroupBy(x => x.ActivityId)
                                  .Select(x => x.First())
                                  .ToList();

            if (endedActivities.Count == 0) {
                return;
            }

            var msgList = endedActivities
                .Select(x => {
                    // The product names found from the item discount records are shown under the
                    // activity name with the localized restored-price text; an activity with no
                    // names gets an empty bottom line.
                    var names = productNamesByActivity != null && productNamesByActivity.TryGetValue(x.ActivityId, out var found) ? found : string.Empty;

                    return new PromotionMsgContent {
                        MainMsg = x.ActivityName,
                        BottomMsgParts = BuildRestoredOriginalPriceParts(names)
                    };
                })
                .ToList();

            var titleParts = new CyMessagePart[] {
                new() {
                    Text = LocalizationHelper.GetString("PromotionActivityEndedTitlePrefix"),
                    Color = CustomBrushes.Color333
                },
                new() {
                    Text = LocalizationHelper.GetString("PromotionActivityEndedTitleEnded"),
                    Color = CustomBrushes.ColorF33B04
                },
                new() {
                    Text = LocalizationHelper.GetString("PromotionActivityEndedTitleSuffix"),
                    Color = CustomBrushes.Color333
                }
            };

            // After the message box, the extra pay view is closed and RefreshingShopcartEvent is
            // published so its subscribers reload the cart.
            PromotionMessageBox.Show(CyMessageBoxButton.Other, LocalizationHelper.GetString("Common_GotIt"), titleParts, msgList);
            _shoppingCart.CloseFreshMorePayView();

            _containerProvider.Resolve<IEventAggregator>().GetEvent<RefreshingShopcartEvent>().Publish();
        }
        #endregion
    }
}
