/*
 * Prepares cart data for the V8 promotion engine and maps its results back.
 * GetCalcShoppingCartItems clones the live cart lines, strips their promotion discounts and merges
 * matching lines through MergeProductItems. ConvertCartItem then turns those lines into numbered
 * engine items tagged with pricing types. GetLocalActList supplies the stored activities after
 * NormalizePromotionActivityForV8 fills in missing rule fields. GetActProductDetail and
 * AddEnabledGiveActivities read engine output back into cart-facing lists. Most methods share the
 * partial class's _shoppingCart and _promotionService, and the public entry points call Init
 * before touching the cart.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Main.Extens;
using Cashier.Main.Promotion;
using Cashier.Main.ViewModels.Goods;
using Cashier.Model.Promotion;
using Cashier.Model.ViewBindable;
using Cashier.Service.Interface;
using LiveCharts.Defaults;
using Member.Share;
using ServiceMark.Share;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Printer.Core;
using Product.Infrastructure.Enums;

namespace Cashier.Main.Business
{
    /// <summary>
    /// 购物车
    /// </summary>
    public partial class ShoppingCartService
    {
        /// <summary>
        /// A product node made of a spec id and a quantity, with child nodes forming a tree under
        /// it; the child list starts empty rather than null.
        /// </summary>
        public class ProductAtomicInfo
        {
            public long SpecId { get; set; }
            public decimal Quantity { get; set; }
            public List<ProductAtomicInfo> ChildProducts { get; set; } = new List<ProductAtomicInfo>();
        }

        /// <summary>
        /// Static, so this flag is shared by every ShoppingCartService instance in the process.
        /// </summary>
        private static bool isInit = false;
        /// <summary>
        /// Semaphores keyed by string, held statically and safe for concurrent access, so all
        /// instances share the same set.
        /// </summary>
        private static readonly ConcurrentDictionary<string, SemaphoreSlim> _productLocks = new ConcurrentDictionary<string, SemaphoreSlim>();


        #region 私有方法
        /// <summary>
        /// 添加赠送活动
        /// </summary>
        /// <param name="joinActList"></param>
        /// <param name="outputActivityArrats"></param>
        /// <param name="activityDict"></param>
        private void AddEnabledGiveActivities(List<PromotionActivityItem> joinActList, List<ActivityReport> outputActivityArrats, Dictionary<string, ActivityReport> activityDict)
        {
            // If either list is null the method does nothing, and an empty output list adds
            // nothing.
            if (joinActList == null || outputActivityArrats == null)
            {
                return;
            }
            // Keeps only enabled engine outputs whose activity resolves to ActGive; each check may
            // look the activity up through the promotion service.
            foreach (var output in outputActivityArrats.Where(x =>
                         x.Enabled && GetDiscountTypeByActId(x.ActivityId) == PromotionActivityType.ActGive))
            {
                // Skips activities already in the join list, so calling this again on the same
                // list adds no duplicates.
                if (joinActList.Any(x => x.ActivityId == output.ActivityId))
                {
                    continue;
                }

                // When the activity is not stored locally, its name falls back to the activity id.
                // The entry is marked applicable and selected, and Gifts stays null when the
                // output carries no gifts.
                var act = _promotionService.GetPromotionActivity(output.ActivityId);
                joinActList.Add(new PromotionActivityItem
                {
                    ActivityId = output.ActivityId,
                    ActivityName = act?.ActivityName??output.ActivityId,
                    ActivityTypeName = PromotionActivityType.ActGive.GetDescription(),
                    TotalDiscount = output.DiscountFee.ToDecimal(),
                    DiscountType = (int)PromotionActivityType.ActGive,
                    IsGiveAct = true,
                    Applicable = true,
                    IsSelected = true,
                    Gifts = output.Gifts?.Select(item => new GiftProductItem
                    {
                        RuleIndex = item.GiftProductRuleIndex,
                        Text = item.Text,
                        ProductInfo = item.ProductInfo,
                        GiftNum = item.GiftNum
                    }).ToList()
                });
            }
        }

        private PromotionActivityType GetDiscountTypeByActId(string activityId)
        {
            // The id "10" maps straight to Fenqi without a lookup.
            if (activityId == "10")
            {
                return PromotionActivityType.Fenqi;
            }

            PromotionActivity act = _promotionService.GetPromotionActivity(activityId);
            // A stored DiscountType is used only if it is a defined enum value; a missing activity
            // or an undefined value gives None, which keeps the activity out of the ActGive filter
            // above.
            if (act != null && Enum.IsDefined(typeof(PromotionActivityType), act.DiscountType))
            {
                return (PromotionActivityType) act.DiscountType;
            }

            return PromotionActivityType.None;
        }

        public void ClearActivity()
        {
            PromotionDataSync.Instance.ResetCalActivityContext();
        }

        /// <summary>
        /// 转换单品计算
        /// </summary>
        /// <param name="products"></param>
        /// <param name="beginIndex"></param>
        /// <returns></returns>
        private List<PromotionCartItem> ConvertCartItem(List<ShoppingCartItem> products, int beginIndex, bool? memberRight = null)

        {
            var result = new List<PromotionCartItem>();
            // An explicit memberRight wins. Otherwise member pricing applies only when a member is
            // loaded and IsUseMemberRight is set; when it does not apply, MemberPrice is sent as
            // null.
            bool useMemberRight = memberRight.HasValue ? memberRight.Value : MemberManager.Instance.GetMember() != null && MemberManager.Instance.IsUseMemberRight;
            foreach (var product in products)
            {
                var item = new PromotionCartItem
                {
                    CartNo = beginIndex.ToString(),
                    OrderProductNo = product.OrderProductNo,
                    ProductSaleNo = product.ProductSaleNo,
                    ProductId = product.ProductId.ToString(),
                    BrandId = product.BrandId.ToString(),
                    SpecId = product.SpecId.ToString(),
                    CategoryId = product.CategoryId.ToString(),
                    MemberPrice = useMemberRight?product.VipPrice:null,
                    SalesNum = product.SaleQuantity,
                    OriginAmount = product.ProdPrice,
                    GiftProductRuleIndex = product.GiftProductRuleIndex,
                };
                // CartNo numbers run on from beginIndex: three products with beginIndex 5 get "5",
                // "6" and "7".
                beginIndex++;

                // The first three tags can stack, so a weighed service product gets both 服务 and
                // 称重.
                item.PType = new List<string>();
                if (product.PriceVolatile == 1)
                {
                    item.PType.Add(PTYPE.细码价.ToString());
                }

                if (product.ProductType == (int)ProductTypeEnum.Service)
                {
                    item.PType.Add(PTYPE.服务.ToString());
                }

                if (product.IsWeight())
                {
                    item.PType.Add(PTYPE.称重.ToString());
                }

                // The fallback runs only when none of the tags above applied: WeightWay 0 gives
                // 计件, and any other value gives 计重.
                if (item.PType.IsNullOrEmpty())
                {
                    if (product.WeightWay == 0)
                    {
                        item.PType.Add(PTYPE.计件.ToString());
                    }
                    else
                    {
                        item.PType.Add(PTYPE.计重.ToString());
                    }
                }

                result.Add(item);
            }

            return result;
        }

        private (List<ShoppingCartItem> calcItems, ShoppingCartItem existsItem) GetCalcShoppingCartItems()
        {
            //待计算购物车数据
            var calcItems = new List<ShoppingCartItem>();
            // Works on a snapshot of clones, so clearing discounts and merging never changes the
            // live cart lines.
            foreach (var item in (_shoppingCart?.ShoppingCartItems?.ToList()
                         ?? new List<ShoppingCartItem>()).AdaptClone())
            {
                ShoppingCartItemClearDiscount(item);
                MergeProductItems(calcItems, item);
            }

            ShoppingCartItem existsItem = null;

            // By default the existing item is a clone of the selected order line.
            if (_shoppingCart?.SelectedOrderItem != null)
            {
                existsItem = _shoppingCart?.SelectedOrderItem.AdaptClone();
            }

            ShoppingCartItem mergedCacheItem = null;
            // Cache items are merged without cloning, after the cart lines. Only the merge result
            // of the last cache item is kept, and it replaces the selected line as existsItem.
            var shoppingCartItemCaches = _shoppingCart?.ShoppingCartItemCache?.ToArray()
                                         ?? Array.Empty<ShoppingCartItem>();
            foreach (var item in shoppingCartItemCaches)
            {
                mergedCacheItem = MergeProductItems(calcItems, item);
            }

            if (mergedCacheItem != null)
            {
                existsItem = mergedCacheItem;
            }

            return (calcItems, existsItem);
        }

        public List<ActProductDetail> GetActProductDetail(string actId)
        {
            var returnData = new List<ActProductDetail>();

            // Builds engine input for the current cart. An empty list is returned whenever input,
            // cart lines, activities, the id or the engine response is missing.
            var inParas = PackageInPara(null, true);
            
            if (inParas.InPara == null || inParas.Lst.IsNullOrEmpty() || inParas.InPara.ActivityInfo.IsNullOrEmpty()|| string.IsNullOrEmpty(actId))
            {
                return returnData;
            }
            // Narrows the engine request to the requested activity only.
            inParas.InPara.ActivityInfo = inParas.InPara.ActivityInfo.Where(i => i.ActivityId == actId).ToList();
            if (!inParas.HasPromotionProduct)
            {
                return returnData;
            }
            var response = _promotionService.V8EngineAvailableProducts(inParas.InPara);
            if (!response.IsSuccess || response.Output == null || response.Output.ActivityArrats.IsNullOrEmpty())
            {
                return returnData;
            }
            var item = response.Output.ActivityArrats.Where(i => i.ActivityId == actId).FirstOrDefault();
            if (item == null || item.RawCandidates.IsNullOrEmpty())
            {
                return returnData;
            }
            // Maps the engine's candidate sale numbers back to cart lines. Distinct on the
            // anonymous type compares spec name and product name by value, so repeated lines of
            // one product are listed once.
            var lst = item.RawCandidates.Select(i => i.ProductSaleNo).ToList();
            foreach (var product in inParas.Lst.Where(r=> lst.Contains(r.ProductSaleNo)).Select(i => new { i.SpecName, i.ProductName }).Distinct().ToList())
            {
                returnData.Add(new ActProductDetail
                {
                    SpectName = product.SpecName,
                    ProductName = product.ProductName
                });
            }
            return returnData;
        }

        /// <summary>
        /// 清除商品上的折扣信息
        /// </summary>
        /// <param name="item"></param>
        public void ShoppingCartItemClearDiscount(ShoppingCartItem item)
        {
            // Only lines whose first activity type is a promotion have their discount lists and
            // amounts reset. Every line has its rule tag cleared and its final price recalculated.
            if (item.FirstActivityType.IsPromotionActivity())
            {
                item.DiscountList = new List<Cashier.Dtos.Order.SymeDorOrderDiscountDto>();
                item.DiscountShowList = new List<global::Infrastructure.DTO.Promotion.DiscountShowItem>();

                item.ProdSubtotalDiscAmt = 0;

                item.ProdDiscAmt = 0;

                item.ProdSubtotalAmt = item.ProdSalesAmt;

                // The unit price is derived again from the undiscounted sales amount: sales 30
                // over quantity 3 gives 10. A zero quantity gives 0 instead of dividing by zero.
                item.ProdPrice = item.SaleQuantity == 0 ? 0 : item.ProdSubtotalAmt / item.SaleQuantity;
                item.IsShowOriPrice = false;
                item.FinalPrice = item.ProdPrice;
            }
            item.PromotionRuleTag = "";
            item.CalcFinalPrice();
            return;
        }


        /// <summary>
        /// 获取本地存储的促销活动
        /// </summary>
        /// <returns></returns>
        private List<Cashier.Model.Promotion.ActivityItemInfo> GetLocalActList()
        {
            List<PromotionActivity> actList = _promotionService.GetPromotionActivitys(null);
            if (!actList.Any())
            {
                // If no activities are stored, the method logs this and returns an empty list.
                _logger.Info("没有获取到促销活动");

                return new List<Cashier.Model.Promotion.ActivityItemInfo>();
            }

            var result = new List<Cashier.Model.Promotion.ActivityItemInfo>();
            actList.ForEach(act =>
            {
                // Each activity is normalized for the engine, and its use count and discount
                // amount are passed as running totals.
                var normalized = NormalizePromotionActivityForV8(act);
                var item = new Cashier.Model.Promotion.ActivityItemInfo
                {
                    ActivityId = act.ActivityId,
                    ActivityRules = normalized,
                    TotalUsedCount = act.UseCount,
                    TotalUsedBudget = act.DiscountAmount
                };
                result.Add(item);
            });


            return result;
        }

        /// <summary>
        /// V8 引擎要求 benefit.sillDiscountRule.ruleType 与实际折扣结构（阶梯/循环）一致；
        /// 否则会出现 RuleType 为空、LadderDiscount 丢失，从而无法解析 3230-3234 等阶梯满折。
        /// </summary>
        private static PromotionActivity NormalizePromotionActivityForV8(PromotionActivity src)
        {
            if (src?.Benefit == null)
            {
                // Without a Benefit the source is returned as is; otherwise edits go to a clone,
                // so the stored activity is not changed.
                return src;
            }

            PromotionActivity act = src.AdaptClone();
            if (act.Benefit == null)
            {
                return act;
            }

            SillDiscountRule rule = act.Benefit.SillDiscountRule;
            if (rule == null)
            {
                return act;
            }

            // A non-empty ladder is checked first, so when both ladder and cycle are present the
            // rule type becomes "steps".
            if (rule.LadderDiscount != null && rule.LadderDiscount.Count > 0 && string.IsNullOrEmpty(rule.RuleType))
            {
                rule.RuleType = "steps";
            }

            if (rule.CycleDiscount != null && string.IsNullOrEmpty(rule.RuleType))
            {
                rule.RuleType = "cycle";
            }

            // An empty DiscountValue is filled from the first ladder step's value, provided that
            // value is not empty.
            if (string.IsNullOrEmpty(act.Benefit.DiscountValue) &&
                rule.LadderDiscount != null &&
                rule.LadderDiscount.Count > 0 &&
                !string.IsNullOrEmpty(rule.LadderDiscount[0].Value))
            {
                act.Benefit.DiscountValue = rule.LadderDiscount[0].Value;
            }

            return act;
        }

        public bool CartShopJoinedAct()
        {
            // Init runs first so that the cart and its activity context exist before the joined
            // count is read.
            Init();
            return _shoppingCart.ActivityContext.JoinedActNum > 0;
        }

        /// <summary>
        /// 确保购物车实例已初始化
        /// </summary>
        private bool EnsureShoppingCart()
        {
            Init();
            return _shoppingCart != null;
        }
        #endregion
        /// <summary>
        /// 合并商品项
        /// </summary>
        /// <param name="calcItems">计算项</param>
        /// <param name="item">更改项</param>
        /// <param name="addShoppingCart">同步购物车</param>
        /// <returns></returns>
        private ShoppingCartItem MergeProductItems(List<ShoppingCartItem> calcItems, ShoppingCartItem item,
            bool addShoppingCart = false)
        {
            // Returns the line that now holds the item. With addShoppingCart, any new line is also
            // appended to the live cart. The first item goes in as is, without CalcFinalPrice.
            if (calcItems.IsNullOrEmpty())
            {
                calcItems.Add(item);
                if (addShoppingCart)
                {
                    _shoppingCart.ShoppingCartItems.Add(item);
                }

                return item;
            }

            // Weighed items and promotional gift items are never merged; each always gets its own
            // line.
            if (item.WeightWay > 0 || item.IsWeight() || item.IsPromoGiveProduct)
            {
                calcItems.Add(item);
                if (addShoppingCart)
                {
                    _shoppingCart.ShoppingCartItems.Add(item);
                }

                return item;
            }

            // Combo-option items merge only when the list already holds an exact combo match.
            if (item.IsComboOptioonProduct && !calcItems.HasExactComboMatch(item))
            {
                calcItems.Add(item);
                if (addShoppingCart)
                {
                    _shoppingCart.ShoppingCartItems.Add(item);
                }

                return item;
            }


            // A line matches on product, spec, unit price and verify number, and only while it
            // carries no discount (sales amount equals subtotal).
            var existsItem = calcItems
                .Where(x => x.ProductId == item.ProductId && x.SpecId == item.SpecId && x.ProdPrice == item.ProdPrice 
                && x.ProdSalesAmt == x.ProdSubtotalAmt
                && x.VerifyNo == item.VerifyNo)
                .FirstOrDefault();
            if (addShoppingCart)

            {
                // When syncing to the cart, the undiscounted test compares against
                // OriginalSubtotalAmt instead of the subtotal.
                existsItem = calcItems.Where(x => x.ProductId == item.ProductId && x.SpecId == item.SpecId && x.ProdPrice == item.ProdPrice
                && x.ProdSalesAmt == x.OriginalSubtotalAmt
                && x.VerifyNo == item.VerifyNo)
                 .FirstOrDefault();
            }

            if (existsItem == null)
            {
                calcItems.Add(item);
                if (addShoppingCart)
                {
                    _shoppingCart.ShoppingCartItems.Add(item);
                }

                item.CalcFinalPrice();
                return item;
            }

            // Quantities and amounts add up: an existing line of 2 with sales 20, merged with 1 at
            // sales 10, becomes 3 with sales 30. Recalculate supplies the display fields, then
            // ShowQuantity is reset to the smallest-unit quantity.
            existsItem.SaleQuantity += item.SaleQuantity;
            var recalculated = existsItem.Recalculate();
            existsItem.ShowQuantity = recalculated.ShowQuantity;
            existsItem.ShowWeightUnitName = recalculated.ShowWeightUnitName;
            existsItem.FinalPrice = recalculated.FinalPrice;
            existsItem.Quantity = recalculated.Quantity;
            existsItem.OriginalSubtotalAmt += item.OriginalSubtotalAmt;
            existsItem.ProdSalesAmt += item.ProdSalesAmt;
            existsItem.ProdSubtotalAmt += item.ProdSubtotalAmt;
            existsItem.ShowQuantity = existsItem.SaleQuantity; //最小单位
            existsItem.CalcFinalPrice();

            if (existsItem.ShoppingCartComboChildProduct != null && existsItem.ShoppingCartComboChildProduct.Any())
            {
                foreach (ShoppingCartItem child in existsItem.ShoppingCartComboChildProduct.ToList())
                {
                    // Each combo child is rescaled from the merged parent: a parent quantity of 3
                    // with DefaultQuantity 2 gives a child quantity of 6.
                    child.SaleQuantity = existsItem.SaleQuantity * child.DefaultQuantity; //最小单位
                    child.ShowQuantity = child.SaleQuantity; //最小单位
                    child.Quantity = child.Quantity;
                }
            }

            return existsItem;
        }
    }
}
