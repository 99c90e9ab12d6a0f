/*
 * Extension helpers for cart line items and POS product DTOs. Recalculate refreshes a cart item's
 * display quantity, unit and integer Quantity plus its combo children's quantities, and calls
 * CalcFinalPrice. CalcFinalPrice derives the subtotal, discount total and per-unit final price,
 * then rebuilds the badges through DiscountConvert2ShowItem. IsWeight and IsCountGoods classify
 * items, which decides both the unit conversion and the integer quantity. HasExactComboMatch and
 * the two IsSame overloads decide whether an item matches an existing entry: by spec, and for
 * combos by child keys or by child specs and TgProdNum. Weight display reads the shared
 * GlobalObject.SaleConfig weigh unit.
 */
using Cashier.Common.Enums;
using Cashier.Common.Extens;
using Cashier.Dtos.Order;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Model;
using Cashier.Model.ViewBindable;
using global::Infrastructure.DTO.Product;
using global::Infrastructure.DTO.Promotion;
using global::Infrastructure.Enums;
using Shared.Language.Helper;
using HardwareDevice.Common.Enums;

namespace Cashier.Main.Extens
{
    public static class ShoppingCartItemExtensions
    {
        /// <summary>
        /// 计算展示项
        /// </summary>
        public static ShoppingCartItem Recalculate(this ShoppingCartItem current)
        {
            // A weighted item shows SaleQuantity and the tare weight converted from its UnitName
            // into the configured weigh unit by GetRatio; for example, 0.5 with a ratio of 1000
            // shows 500. Other items show the raw values with an empty unit name.
            if (current.IsWeight())
            {
                current.ShowWeightUnitName = GlobalObject.SaleConfig.WeighUnitTypeNew;
                current.ShowQuantity = current.SaleQuantity * current.UnitName.GetRatio(current.ShowWeightUnitName);
                current.ShowTareNotDeductedWeight = current.TareNotDeductedWeight * current.UnitName.GetRatio(current.ShowWeightUnitName);
            }
            else
            {
                current.ShowWeightUnitName = string.Empty;
                current.ShowQuantity = current.SaleQuantity;
                current.ShowTareNotDeductedWeight = current.TareNotDeductedWeight;
            }
            // Pricing uses SaleQuantity, not ShowQuantity, so the unit conversion above has no
            // effect on prices.
            current.CalcFinalPrice();
            // Quantity is an int count. Weighted and count goods always get 1, and other items
            // truncate SaleQuantity, so 2.9 becomes 2.
            if (current.IsWeight() || current.IsCountGoods())
            {
                current.Quantity = 1;
            }
            else
            {
                current.Quantity = (int)current.SaleQuantity;
            }
            // Child quantities scale with the parent's SaleQuantity. CalcFinalPrice is not called
            // for the children here, so their price fields keep their earlier values.
            if (current.ShoppingCartComboChildProduct != null && current.ShoppingCartComboChildProduct.Any())
            {
                foreach (var cartItem in current.ShoppingCartComboChildProduct.ToList())
                {
                    // For option combos each child also multiplies by ChildProductSelectCount, and
                    // the result is copied to ShopCardSaleNum. For example, parent 2,
                    // DefaultQuantity 1 and select count 3 give 6. Plain combos use parent times
                    // DefaultQuantity only.
                    if (current.IsComboOptioonProduct)
                    {
                        cartItem.SaleQuantity = current.SaleQuantity * cartItem.DefaultQuantity * cartItem.ChildProductSelectCount;
                        cartItem.ShopCardSaleNum = cartItem.SaleQuantity;
                    }
                    else
                    {
                        cartItem.SaleQuantity = current.SaleQuantity * cartItem.DefaultQuantity;
                    }

                    // Children get the same unit conversion and integer Quantity rules as the
                    // parent, but no tare weight conversion.
                    if (cartItem.IsWeight())
                    {
                        cartItem.ShowWeightUnitName = GlobalObject.SaleConfig.WeighUnitTypeNew;
                        cartItem.ShowQuantity = cartItem.SaleQuantity * cartItem.UnitName.GetRatio(cartItem.ShowWeightUnitName);
                    }
                    else
                    {
                        cartItem.ShowWeightUnitName = string.Empty;
                        cartItem.ShowQuantity = cartItem.SaleQuantity;
                    }
                    if (cartItem.IsWeight() || cartItem.IsCountGoods())
                    {
                        cartItem.Quantity = 1;
                    }
                    else
                    {
                        cartItem.Quantity = (int)cartItem.SaleQuantity;
                    }
                }
            }

            return current;
        }

        /// <summary>
        /// 是否为称重品
        /// </summary>
        public static bool IsWeight(this ShoppingCartItem cartItem)
        {
            // A type 2 item is weighted only when slaveProductType is "11". An item of any other
            // type is weighted when WeightWay equals ProductWeightWay.Weight.
            if (cartItem.ProductType != 2 && cartItem.WeightWay == (int)ProductWeightWay.Weight)
            {
                return true;
            }

            if (cartItem.ProductType == 2 && cartItem.slaveProductType == "11")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 是否为计数单品
        /// </summary>
        public static bool IsCountGoods(this ShoppingCartItem cartItem)
        {
            // Only ProductType 1 with count weighing qualifies, so a type 2 item is never a count
            // good here.
            return cartItem.ProductType == 1
                && cartItem.WeightWay == (int)ProductWeightWay.Count;
        }

        /// <summary>
        /// Applies the same two rules as the cart-item overload, reading ptype and weightWay from
        /// the DTO.
        /// </summary>
        public static bool IsWeight(this PosProductModelDto Item)
        {
            if (Item.ptype != 2 && Item.weightWay == (int)ProductWeightWay.Weight)
            {
                return true;
            }

            if (Item.ptype == 2 && Item.slaveProductType == "11")
            {
                return true;
            }

            return false;
        }

        public static bool IsPromotionExclude(this ShoppingCartItem cartItem)
        {
            // Returns true only when none of the checks below hold. The two listed barcodes, a
            // single MLM discount, a non-empty VerifyNo, a positive ProductTag or the weight sale
            // type each give false.
            if (cartItem.BarCode == "999998" || cartItem.BarCode == "999999")
                return false;

            if (cartItem.DiscountList?.Count == 1 && cartItem.DiscountList[0].ActivityType == (int)ActivityType.MLM)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(cartItem.VerifyNo) || cartItem.ProductTag > 0 || cartItem.ProductSaleType == (int)ProductSaleType.Weight)
            {
                return false;
            }

            return true;
        }

        public static void CalcFinalPrice(this ShoppingCartItem cartItem)
        {
            // A zero quantity returns before any field is touched. Earlier prices and badges stay
            // in place, and the division by SaleQuantity below is never reached.
            if (cartItem.SaleQuantity == 0)
                return;

            // bIsNotDoIt marks that FinalPrice is already fixed, as the list price or the VIP
            // price, and must not be derived from the subtotal.
            bool bIsNotDoIt = false;

            // && binds tighter than ||, so this branch means no discounts or exactly one Custom
            // discount. Both cases keep the list price and a zero discount amount.
            if (cartItem.DiscountList.IsNullOrEmpty() || cartItem.DiscountList.Count == 1 && cartItem.DiscountList[0].ActivityType == (int)ActivityType.Custom)
            {
                cartItem.FinalPrice = cartItem.ProdPrice;
                bIsNotDoIt = true;

                cartItem.ProdSubtotalDiscAmt = 0;
                cartItem.FirstActivityType = ActivityType.None;
            }
            else
            {
                // A lone MemberPrice discount with a VipPrice takes that price directly, yet the
                // discount sum below still reduces the subtotal.
                if (cartItem.DiscountList.Count == 1 && cartItem.VipPrice.HasValue && cartItem.DiscountList[0].ActivityType == (int)ActivityType.MemberPrice)
                {
                    cartItem.FinalPrice = cartItem.VipPrice.Value;
                    bIsNotDoIt = true;
                }

                // FirstActivityType is taken from the first discount in the list only.
                cartItem.FirstActivityType = cartItem.DiscountList[0].GetActivityTypeEnum();

                cartItem.ProdSubtotalDiscAmt = cartItem.DiscountList.Sum(x => x.DiscAmt).Round2Money();
            }

            cartItem.ProdSalesAmt = cartItem.ProdSalesAmt.Round2Money();
            // Example: ProdSalesAmt 30 with discounts of 5 and 1 gives ProdSubtotalDiscAmt 6 and
            // ProdSubtotalAmt 24. With SaleQuantity 2, FinalPrice becomes 12.
            cartItem.ProdSubtotalAmt = cartItem.ProdSalesAmt - cartItem.ProdSubtotalDiscAmt;

            if (!bIsNotDoIt)
            {
                cartItem.FinalPrice = (cartItem.ProdSubtotalAmt / cartItem.SaleQuantity).Round2Money();
            }

            // OriginalSubtotalAmt is quantity times ProdUnitAmt. For 2 at 15 it is 30, so the 24
            // subtotal above sets IsShowOriPrice. IsManualPrice needs a ManualPriceSubtotalAmt
            // that differs from this original amount.
            cartItem.OriginalSubtotalAmt = (cartItem.SaleQuantity * cartItem.ProdUnitAmt).Round2Money();
            cartItem.IsManualPrice = cartItem.ManualPriceSubtotalAmt.HasValue && cartItem.ManualPriceSubtotalAmt != cartItem.OriginalSubtotalAmt;

            cartItem.IsShowOriPrice = cartItem.ProdSubtotalAmt != cartItem.OriginalSubtotalAmt;

            // The old badge list is cleared before a freshly built list replaces it.
            cartItem.DiscountShowList?.Clear();
            cartItem.DiscountShowList = DiscountConvert2ShowItem(cartItem);
        }

        private static List<DiscountShowItem> DiscountConvert2ShowItem(ShoppingCartItem cartItem)
        {
            var showList = new List<DiscountShowItem>();

            // A "促" rule tag puts a name-only badge first; otherwise the list starts empty.
            if (cartItem.PromotionRuleTag == "促")
            {
                showList.Add(new DiscountShowItem() { Name = "促" });
            }
            else
            {
                showList = new List<DiscountShowItem>();
            }

            if (cartItem.DiscountList.IsNullOrEmpty())
            {
                return showList;
            }

            foreach (var item in cartItem.DiscountList)
            {
                // Only product-level discounts that are not Custom become badges, in list order.
                // Each badge gets its name from SetActivityName. Member-price entries in the
                // Member business version then have Name overridden with the localized "会" text.
                if (item.DiscountType == (int)DiscountObject.ProductDiscount && item.ActivityType != (int)ActivityType.Custom)
                {
                    var discountShown = new DiscountShowItem()
                    {
                        ActivityName = item.ActivityName,
                        DiscountRatio = item.DiscountRatio.ToDecimal()
                    };

                    discountShown.ActivityType = item.ActivityType;
                    discountShown.LabelType = item.LabelType;
                    discountShown.SetActivityName();

                    if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Member && item.GetActivityTypeEnum() == ActivityType.MemberPrice)
                    {
                        discountShown.Name = LocalizationHelper.GetString("会");
                    }

                    showList.Add(discountShown);
                }
            }

            return showList;
        }

        public static bool HasExactComboMatch(this List<ShoppingCartItem> calcItems, ShoppingCartItem item)
        {
            // A null list or a null item gives false.
            if (calcItems == null || item == null)
                return false;

            //购物车组合子商品集合
            var itemChilds = item.ShoppingCartComboChildProduct;

            //购物车组合子商品数量
            var itemChildCount = itemChilds?.Count ?? 0;

            // 组合子商品的唯一键使用 ProductId_SpecId 复合拼接
            var childKeySet = new HashSet<string>(StringComparer.Ordinal);
            // A child's identity is the string ProductId_SpecId. Two children with the same
            // product and spec count once in the set, and child quantities are never compared.
            if (itemChildCount > 0)
            {
                // itemChilds 是购物车项真实的组合子商品列表
                foreach (var child in itemChilds)
                {
                    childKeySet.Add($"{child.ProductId}_{child.SpecId}");
                }
            }

            // An entry matches when ProductId and SpecId agree, the child counts agree, and every
            // one of the entry's child keys is in the cart item's set; the first match returns
            // true. When both sides have no children, product and spec alone decide.
            foreach (var calcItem in calcItems)
            {
                if (calcItem.ProductId == item.ProductId && calcItem.SpecId == item.SpecId)
                {
                    // 结算项中该组合的子商品列表
                    var calcChilds = calcItem.ShoppingCartComboChildProduct;
                    var calcChildCount = calcChilds?.Count ?? 0;

                    // 只有子数量相同的组合才有可能匹配
                    if (calcChildCount == itemChildCount)
                    {
                        if (itemChildCount == 0)
                        {
                            return true;
                        }

                        bool allMatch = true;
                        foreach (var calcChild in calcChilds)
                        {
                            // 与 childKeySet 构建规则保持一致
                            if (!childKeySet.Contains($"{calcChild.ProductId}_{calcChild.SpecId}"))
                            {
                                allMatch = false;
                                break;
                            }
                        }
                        if (allMatch)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 判断和购物车原有项是不是同一个商品
        /// </summary>
        public static bool IsSame(this PosProductModelDto item, PosProductModelDto compareItem)
        {
            // Items that are not option combos compare specId only. Option combos need non-empty
            // child lists of equal length on both sides. Each child of item must find a child with
            // the same specId and an equal TgProdNum, and only the first child with that specId is
            // checked. A child with a null Product gives false.
            if (item == null || compareItem == null)
                return false;

            if (!item.IsComboOptioonProduct)
                return item.specId == compareItem.specId;

            if (item.ChildProduct == null || item.ChildProduct.Children.IsNullOrEmpty() ||
                compareItem.ChildProduct == null || compareItem.ChildProduct.Children.IsNullOrEmpty())
                return false;

            if (item.ChildProduct.Children.Count != compareItem.ChildProduct.Children.Count)
                return false;

            foreach (var child in item.ChildProduct.Children)
            {
                if (child.Product == null)
                    return false;

                var compareChild = compareItem.ChildProduct.Children
                    .Where(x => x.Product != null && x.Product.specId == child.Product.specId)
                    .FirstOrDefault();

                if (compareChild == null || compareChild.Product.TgProdNum != child.Product.TgProdNum)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// 判断和购物车原有项是不是同一个商品
        /// </summary>
        public static bool IsSame(this ShoppingCartItem item, PosProductModelDto compareItem)
        {
            // Same rules as the PosProductModelDto overload, reading the cart item's SpecId for
            // the case that is not an option combo.
            if (item == null || compareItem == null)
                return false;

            if (!item.IsComboOptioonProduct)
                return item.SpecId == compareItem.specId;

            if (item.ChildProduct == null || item.ChildProduct.Children.IsNullOrEmpty() ||
                compareItem.ChildProduct == null || compareItem.ChildProduct.Children.IsNullOrEmpty())
                return false;

            if (item.ChildProduct.Children.Count != compareItem.ChildProduct.Children.Count)
                return false;

            foreach (var child in item.ChildProduct.Children)
            {
                if (child.Product == null)
                    return false;

                var compareChild = compareItem.ChildProduct.Children
                    .Where(x => x.Product != null && x.Product.specId == child.Product.specId)
                    .FirstOrDefault();

                if (compareChild == null || compareChild.Product.TgProdNum != child.Product.TgProdNum)
                    return false;
            }

            return true;
        }
    }
}
