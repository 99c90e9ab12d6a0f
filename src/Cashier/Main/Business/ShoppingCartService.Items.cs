/*
 * Adds products to the cashier's shopping cart, changes line quantities, removes lines and clears
 * the cart, while keeping a continuous-weighing scale total and the product-list quantity badges
 * in step. A scanned or picked product goes through AddNotTimePriceProduct, which chooses by weigh
 * mode between adding directly and opening a quantity window. Both routes end in
 * AddProductInternal, which checks refresh state, vouchers, tare and stock before building a cart
 * item. That item is then either queued for promotion processing or merged into the cart. Removal
 * and cancellation undo the scale weight each line added, and coupon lines sharing a VerifyNo are
 * handled as one group.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Cashier.ApplicationLayer.Models.Coupon.Response;
using Cashier.Common.Models;
using Cashier.Common.Share;
using Cashier.Infrastructure;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Invocation;
using Cashier.Main.Extens;
using Cashier.Main.Models;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.Views.Goods;
using Cashier.Model.DbEntity;
using Cashier.Model.Pay;
using Cashier.Model.Product;
using Cashier.Model.ViewBindable;
using Cashier.Service;
using Cashier.Service.Singleton;
using HardwareDevice;
using HardwareDevice.Common.Enums;
using HardwareDevice.EleScale;
using HardwareDevice.Enums;
using HardwareDevice.Model;
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using NLog;
using Cashier.UIPro.Prompt;
using Cashier.Common.Global;
using Cashier.UIPro.Utils;
using Cashier.Interfaces;
using IconTypeEnum = Cashier.UIPro.Prompt.IconTypeEnum;

namespace Cashier.Main.Business
{
    public partial class ShoppingCartService
    {
        /// <summary>
        /// Fills posProduct.ChildProduct with the combo children the customer picked in
        /// optionalProducts and returns posProduct, or returns null when no sub product has a count
        /// above zero or no default child carries a Product. Children are matched by product id,
        /// and a selected sub product with no matching default child is skipped.
        /// </summary>
        public PosProductModelDto GetProductModelDto(PosProductModelDto posProduct, OptionalProducts optionalProducts)
        {
            if (optionalProducts.SubProducts == null || !optionalProducts.SubProducts.Any())
            {
                return null;
            }
            // Only sub products with a positive count take part, so a child left at zero never
            // reaches ChildProduct.
            var subProductsNotZero = optionalProducts.SubProducts.Where(f => f.Count > 0);
            if (subProductsNotZero == null || !subProductsNotZero.Any())
            {
                return null;
            }

            // Keyed by product id for the lookups below. ToDictionary throws if two default
            // children share a product id.
            var childrenDtos = posProduct.DefaultChildProduct.Children.Where(c => c.Product != null).ToDictionary(c => c.Product.id, c => c);
            if (childrenDtos == null || childrenDtos.Count <= 0)
            {
                return null;
            }

            // A new ChildProduct list is built on each call, so earlier selections on this
            // posProduct are replaced, not added to.
            posProduct.ChildProduct = new ChildrenContactedProductDto();
            posProduct.ChildProduct.Children = new List<ContactedProductDto>();
            foreach (var sb in subProductsNotZero)
            {
                if (childrenDtos.TryGetValue(sb.ProductId, out var childDto))
                {
                    ContactedProductDto dto = new ContactedProductDto
                    {
                        Contact = childDto.Contact
                    };
                    // These writes go to the Product objects held in DefaultChildProduct, so the
                    // counts stay on those shared objects after this call.
                    childDto.Product.ChildProductSelectCount = sb.Count.ToInt();
                    // Sale quantity is the picked count times the child's units per combo. For
                    // example, a count of 2 with ComboChildProductNum 3 gives 6.
                    childDto.Product.ShopCardSaleNum = sb.Count * childDto.Product.ComboChildProductNum;
                    dto.Product = childDto.Product;
                    posProduct.ChildProduct.Children.Add(dto);
                }
            }
            return posProduct;
        }

        /// <summary>
        /// Parses a group rule of three dash-separated segments. The first segment being "1" sets
        /// IsMultiple, the second is the count, and the third being "1" sets the last flag. For
        /// example, "1-2-0" gives (true, 2, false). Any other segment count gives (false, 0,
        /// false).
        /// </summary>
        public (bool IsMultiple, int RepeatableCount, bool IsSelectFull) AnalyPackageRule(string input)
        {
            var segments = input.Split('-');
            if (segments.Length == 3)
            {
                return (segments[0] == "1", segments[1].ToInt(), segments[2] == "1");
            }
            return (false, 0, false);
        }

        /// <summary>
        /// Builds the selection model for one combo group from its default children, with one
        /// SubProduct per child. The group's rule, if present, decides whether the cashier chooses
        /// children and how many are needed.
        /// </summary>
        public OptionalProducts InitOptionalProducts(PosProductModelDto posProductModel)
        {
            bool isSelect;
            int totalCount;
            bool isRepeatable;
            if (posProductModel.groupRule != null)
            {
                // The third rule value is stored as isRepeatable and copied to the group and each
                // sub product.
                var result = AnalyPackageRule(posProductModel.groupRule);
                isSelect = result.IsMultiple;
                totalCount = result.RepeatableCount;
                isRepeatable = result.IsSelectFull;
            }
            else
            {
                // With no group rule nothing is chosen: the group needs as many items as it has
                // default children, and none repeat.
                isSelect = false;
                totalCount = posProductModel.DefaultChildProduct.Children.Count;
                isRepeatable = false;
            }
            OptionalProducts optionalProducts = new OptionalProducts
            {
                SubProducts = new ObservableCollection<SubProduct>(),
                IsSelect = isSelect,
                OptionalName = posProductModel.name,
                TotalCount = totalCount,
                GroupRule = posProductModel.groupRule,
                IsRepeatable = isRepeatable,
                GroupNo = posProductModel.id,
                SalePrice = posProductModel.salePrice,
            };
            // In a group without selection everything is preset, so the group is marked full. In a
            // selectable group, NeedNumb holds how many picks are still required, starting from
            // TotalCount.
            if (!optionalProducts.IsSelect)
            {
                optionalProducts.Count = optionalProducts.TotalCount;
                optionalProducts.IsSelectFull = true;
            }
            else
            {
                optionalProducts.NeedNumb = optionalProducts.TotalCount;
            }
            // dto.Product is read without a null check here, unlike GetProductModelDto, so each
            // default child is expected to carry a Product.
            foreach (var dto in posProductModel.DefaultChildProduct.Children)
            {
                SubProduct item = new SubProduct
                {
                    Parent = optionalProducts,
                    IsRepeatable= isRepeatable,
                    SlaveSpecId = posProductModel.specId,
                    Name = dto.Product.name,
                    ProductId = dto.Product.id,
                    SalePrice = dto.Product.salePrice,
                    SpecName = dto.Product.specName,
                    IsWeight = dto.Product.weightWay == ProductWeightWay.Weight.ToInt(),
                    UnitId = dto.Product.unitId,
                    overSellFlag = dto.Product.overSellFlag,
                    GroupNo = posProductModel.id,
                    UnitName = dto.Product.unitNameOld,
                    IsSelect = optionalProducts.IsSelect,
                    StockQty=dto.Product.stockQuantity
                };
                // Fixed groups preselect one of each child. Selectable groups keep the
                // SubProduct's own starting count.
                if (!optionalProducts.IsSelect)
                {
                    item.Count = 1;
                }
                optionalProducts.Count += item.Count.ToInt();
                optionalProducts.SubProducts.Add(item);
            }
            // Marks the group full once the summed counts reach the required total. This can also
            // be true for a selectable group whose children start with counts.
            if (optionalProducts.Count >= optionalProducts.TotalCount)
            {
                optionalProducts.IsSelectFull = true;
            }
            return optionalProducts;
        }

        /// <summary>
        /// Entry for normal-priced, non-option products. Null products, time-priced products and
        /// combo option products are ignored. weight and status come from the scale, and the
        /// default of zero with Stable fits products not read from a scale.
        /// </summary>
        private void AddNotTimePriceProduct(PosProductModelDto posProduct, decimal weight = 0.000M, WeightStatusNew status = WeightStatusNew.Stable)
        {
            if (posProduct == null || posProduct.TimePriceFlag || posProduct.IsComboOptioonProduct)
            {
                return;
            }

            // An undefined weighWay value falls back to count mode, so unknown data still adds one
            // unit.
            var weightWay = ProductWeightWay.Count;
            if (Enum.IsDefined(typeof(ProductWeightWay), posProduct.weightWay))
            {
                weightWay = (ProductWeightWay)posProduct.weightWay;
            }
            // Slave product type "11" is always handled as a weighed product, whatever its
            // weighWay says.
            if (posProduct.slaveProductType == "11")
            {
                weightWay = ProductWeightWay.Weight;
            }
            switch (weightWay)
            {
                case ProductWeightWay.Genaral:
                case ProductWeightWay.Count:
                    _logger.Info("添加{0}商品(非时价)，商品名称{1}，规格id{2}", weightWay.GetDescription(), posProduct.name, posProduct.specId);
                    AddProductInternal(posProduct, decimal.One);
                    break;
                case ProductWeightWay.Weight:
                    // A positive but unstable reading is refused with a warning and nothing is
                    // added. An unstable reading of zero or less is not refused here and goes on
                    // to the quantity window below.
                    if (status != WeightStatusNew.Stable && weight > 0M)
                    {
                        Toast.Show("重量不稳定", IconTypeEnum.Warning);
                        break;
                    }

                    // Unless a second weighing is configured, a stable non-zero reading is added
                    // straight away as the quantity. A zero reading, an unstable zero, or the
                    // second-weighing setting all lead to the quantity window.
                    if (GlobalObject.SaleConfig.IsWeighSecond == false && status == WeightStatusNew.Stable && weight != 0M)
                    {
                        _logger.Info("添加{0}商品(非时价)，商品名称{1}，规格id{2}", weightWay.GetDescription(), posProduct.name, posProduct.specId);
                        AddProductInternal(posProduct, weight);
                        break;
                    }
                    ShowQuantityWindow(weightWay, weight, posProduct);
                    break;
                // Weighed-count products always ask for a quantity, prefilled with the scale
                // reading.
                case ProductWeightWay.WeightCount:
                    ShowQuantityWindow(weightWay, weight, posProduct);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Opens the non-modal quantity input window on the UI thread, owned by and centred on the
        /// main window. When its Sale event fires, the chosen product, its combo children and the
        /// entered quantity are added to the cart and the window closes.
        /// </summary>
        private void ShowQuantityWindow(ProductWeightWay weightWay, decimal currentQuantity, PosProductModelDto product = null)
        {
            InvocationHelper.DispatchInUiThread(() =>
            {
                var _productNumInputViewModel = new ProductNumInputViewModel
                {
                    WeightWay = weightWay,
                    CurrentQuantity = currentQuantity,
                    IsScale = true,
                    Product = product
                };
                var productNumInputView = new ProductNumInput
                {
                    DataContext = _productNumInputViewModel,
                    Owner = Application.Current.MainWindow,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner
                };
                // The handler assigns to the captured product parameter. A SKU picked in the
                // window (the first of e.SkuInfo) takes precedence over e.Product.
                _productNumInputViewModel.Sale += delegate (object s, SaleEventArgs e)
                {
                    var skuInfo = e.SkuInfo;
                    product = ((skuInfo != null && skuInfo.Count > 0) ? e.SkuInfo[0] : e.Product);
                    if (product != null)
                    {
                        if (product.DefaultChildProduct != null)
                        {
                            // Same child mapping as GetProductModelDto, but done inline over every
                            // optional group from the window. Default children without a Product
                            // are skipped, and duplicate product ids make Add throw.
                            Dictionary<long, ContactedProductDto> childrenDtos = new Dictionary<long, ContactedProductDto>();
                            foreach (var child in product.DefaultChildProduct.Children)
                            {
                                if (child.Product != null)
                                {
                                    childrenDtos.Add(child.Product.id, child);
                                }
                            }
                            foreach (OptionalProducts optionalProducts in e.OptionalCategories)
                            {
                                if (optionalProducts != null && optionalProducts.SubProducts != null && optionalProducts.SubProducts.Any())
                                {
                                    var list = optionalProducts.SubProducts.Where((SubProduct f) => f.Count > 0M);
                                    if (list != null)
                                    {
                                        if (list.Any())
                                        {
                                            if (childrenDtos != null && childrenDtos.Count > 0)
                                            {
                                                product.ChildProduct = new ChildrenContactedProductDto();
                                                product.ChildProduct.Children = new List<ContactedProductDto>();
                                                foreach (SubProduct subProduct in list)
                                                {
                                                    ContactedProductDto childDto;
                                                    if (childrenDtos.TryGetValue(subProduct.ProductId, out childDto))
                                                    {
                                                        ContactedProductDto dto = new ContactedProductDto
                                                        {
                                                            Contact = childDto.Contact
                                                        };
                                                        childDto.Product.ChildProductSelectCount = subProduct.Count.ToInt();
                                                        childDto.Product.ShopCardSaleNum = subProduct.Count * childDto.Product.ComboChildProductNum;
                                                        dto.Product = childDto.Product;
                                                        product.ChildProduct.Children.Add(dto);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    _logger.Info("添加{0}商品(非时价)，为{1}件", weightWay.GetDesc(), e.Quantity);
                    // Runs even when product ended up null, so AddProductInternal receives
                    // whatever the event supplied.
                    AddProductInternal(product, e.Quantity);
                    productNumInputView.Close();
                };
                productNumInputView.Show();
                productNumInputView.Activate();
            });
        }

        /// <summary>
        /// Core add step, declared async void, so callers cannot await it and exceptions are not
        /// returned to them. oriPrice at or below zero means no override of the unit price.
        /// packagedCode and IsPackgeCode describe a price-embedded barcode.
        /// </summary>
        private async void AddProductInternal(PosProductModelDto product, decimal quantity, decimal oriPrice = -1M, BarCodeProductItem packagedCode = null, bool IsPackgeCode = false)
        {
            // While the order is being refreshed, no item is added and only a warning is shown.
            if (PayConfig.Instance.IsRefreshOrder)
            {
                Toast.Show("订单刷新中,请稍后再试", IconTypeEnum.Warning);
                return;
            }
            if (!_shoppingCart.ShopCartOrder.Coupons.IsNullOrEmpty() && string.IsNullOrEmpty(product.VerifyNo))
            {
                // This only runs for items not added through a voucher, that is, with no VerifyNo.
                // A voucher of type 2 with scope type 1 refuses the item when its product list
                // does not hold this spec. With scope type 2 it refuses the item when the list holds
                // this spec.
                var repeat = _shoppingCart.ShopCartOrder.Coupons.Values.Where(x => x.groupVoucherInfo.VoucherType == 2 && x.CouponData.RetailTgConfig != null && x.CouponData.RetailTgConfig.ProductList != null && ((x.CouponData.RetailTgConfig.TgScopeType == 1 && !x.CouponData.RetailTgConfig.ProductList.Any(a => a.SpecId == product.specId)) || (x.CouponData.RetailTgConfig.TgScopeType == 2 && x.CouponData.RetailTgConfig.ProductList.Any(b => b.SpecId == product.specId)))).FirstOrDefault();
                if (repeat != null)
                {
                    Toast.Show(string.Concat(new string[]
                    {
                            product.name,
                            "不适应已核销的代金券【",
                            repeat.groupVoucherInfo.VoucherName,
                            "】"
                    }), IconTypeEnum.Warning);
                    return;
                }
            }
            // Keeps the gross quantity before any tare is taken off. ScaleWeightProcess later uses
            // it so the scale total matches what was physically on the scale.
            product.TareNotDeductedWeight = quantity;
            if (GlobalObject.SaleConfig.IsAutoDeducteTare)
            {
                // Tare is deducted only for non-barcode items with a positive tare and quantity.
                // For example, 1.200 with tare 0.200 becomes 1.000, while a quantity below the
                // tare is refused outright.
                if (!IsPackgeCode && product.Tare > 0 && quantity > 0)
                {
                    if (product.Tare > quantity)
                    {
                        Toast.Show("当前开启了自动扣减皮重，商品当前重量小于皮重", IconTypeEnum.Warning);
                        return;
                    }
                    quantity = quantity - product.Tare;
                }
            }

            // The stock check uses the net quantity after tare.
            if (!await CheckProductStock(product, quantity))
            {
                Toast.Show("库存不足", IconTypeEnum.Warning);
                return;
            }
            ShoppingCartItem tempShoppingCartItem;
            tempShoppingCartItem = Trans2ShoppingCartItem(product, quantity);
            // A discount-type barcode price is treated as the line total in fen, converted to
            // yuan, and written over the original, sales and subtotal amounts.
            if (packagedCode != null && packagedCode.Price > 0 && packagedCode.PriceType == PriceType.Discount)
            {
                tempShoppingCartItem.OriginalSubtotalAmt =packagedCode.Price.FenToYuan();
                tempShoppingCartItem.ProdSalesAmt = tempShoppingCartItem.OriginalSubtotalAmt;
                tempShoppingCartItem.ProdSubtotalAmt = tempShoppingCartItem.OriginalSubtotalAmt;
            }
            if (oriPrice > 0)
            {
                tempShoppingCartItem.ProdUnitAmt = oriPrice;
            }

            tempShoppingCartItem.IsPackgeCode= IsPackgeCode;

            // Registers the item's weight with the scale before it enters the cart, so removal can
            // reduce the same amount later.
            ScaleWeightProcess(tempShoppingCartItem);
            // With an active promotion, the item is priced, queued in ShoppingCartItemCache and
            // handed to RefreshShoppingCartItem, with no merge here. Without one, it is merged
            // into the current items, selected, given any member price, and the order is refreshed
            // and announced.
            if (_promotionService.IsHasPromotionActive)
            {
                _logger.Info($"加购商品Productid：{tempShoppingCartItem.ProductId}, ProductName:{tempShoppingCartItem.ProductName},Quantity:{tempShoppingCartItem.SaleQuantity}");
       
                tempShoppingCartItem.CalcFinalPrice();
                _shoppingCart.ShoppingCartItemCache.Enqueue(tempShoppingCartItem);
                RefreshShoppingCartItem(false);
            }
            else
            {
                ShoppingCartItem item;
                item = MergeProductItems(_shoppingCart.ShoppingCartItems.ToList(), tempShoppingCartItem, true);
                _shoppingCart.SelectedOrderItem = item;
                AddVipPriceDiscount(item, false);
                item.CalcFinalPrice();
                _logger.Info($"新增商品Productid：{item.ProductId}, ProductName:{item.ProductName},Quantity:{item.SaleQuantity}");
                RefreshOrderDataAndNotify();
            }

        }

        /// <summary>
        /// Adds a weighed item's weight, in grams, to the scale's running total. This only happens
        /// in continuous-weighing mode.
        /// </summary>
        private void ScaleWeightProcess(ShoppingCartItem item)
        {
            if (!ScaleManager.Instance.IsContinuousWeight)
            {
                return;
            }

            if (!item.IsWeight())
            {
                return;
            }

            decimal addWeight=0;
            
            // When tare was auto-deducted, the gross weight captured before deduction is used.
            // Otherwise the sale quantity is used. Either value is multiplied by the ratio
            // GetRatio returns between the item's unit name and the gram unit.
            if (ScaleManager.Instance.IsContinuousWeight && item.Tare > 0 && GlobalObject.SaleConfig.IsAutoDeducteTare && !item.IsPackgeCode)
            {
                addWeight = item.TareNotDeductedWeight * item.UnitName.GetRatio(ScaleUnit.克.GetDescription());
            }
            else
            {
                addWeight = item.SaleQuantity * item.UnitName.GetRatio(ScaleUnit.克.GetDescription());
            }
            ScaleManager.Instance.AddWeight(addWeight);
        }


        /// <summary>
        /// 修改数量
        /// </summary>
        /// <param name="changeProductType"></param>
        /// <param name="orderItem"></param>
        /// <param name="newQuantity"></param>
       public async Task<bool> ChangeQuantity(ChangeProductType changeProductType, ShoppingCartItem orderItem, decimal newQuantity)
        {
            // Returns false when stock blocks the change. Returns true when the line is removed
            // (newQuantity zero or less) or updated. A null item returns false.
            if (orderItem == null)
            {
                return false;
            }
            bool updateFlag = true;
            if (newQuantity <= 0)
            {
                //若为0，则删除
                RemoveCurOrderItem(orderItem, "购物车");        
            }
            else
            {
                // Stock is checked by product kind, and only the first matching branch runs:
                // auto-unpack package items, then multi-spec items, then items that cannot be
                // oversold (OverSellFlag "0"), then combo items (ProductType 2).
                if (Cashier.Common.Global.Global.InventoryCache?.AutoUnpack == true && orderItem.PackageType==1)
                {
                    if (!await CheckPackSlaveProductStock(null, newQuantity, true,orderItem))
                    {
                        Toast.Show("库存不足", IconTypeEnum.Warning);
                        updateFlag = false;
                        return updateFlag;
                    }
                }
                else if (orderItem.SpecType == 1) //多规格
                {
                    if (!CheckMultiSpecInventory(null, newQuantity, true, orderItem))
                    {
                        Toast.Show("库存不足", IconTypeEnum.Warning);
                        updateFlag = false;
                        return updateFlag;
                    }
                }
                else if(orderItem.OverSellFlag== "0")
                {                    
                    // The plain stock comparison applies only while online. The
                    // CheckSingleProductStock call after it runs in either case.
                    if (newQuantity > orderItem.StockQuantity&&GlobalData.Instance.IsOnline)
                    {
                        Toast.Show("库存不足", IconTypeEnum.Warning);
                        updateFlag = false;
                        return updateFlag;
                    }
                    bool isAutoUnpack = Cashier.Common.Global.Global.InventoryCache?.AutoUnpack == true && orderItem.PackageType == 2;
                    if (!CheckSingleProductStock(orderItem.OverSellFlag, orderItem.StockQuantity, newQuantity, orderItem.SpecId, orderItem.ShowName, true, null, isAutoUnpack, false, 0L))
                    {
                        Toast.Show("库存不足", IconTypeEnum.Warning);
                        updateFlag = false;
                        return updateFlag;
                    }
                }
                else if (orderItem.ProductType == 2 && !CheckConcotProductStock(orderItem.ChildProduct, newQuantity, true, true))
                {
                        Toast.Show("库存不足", IconTypeEnum.Warning);
                        updateFlag = false;   
                        return updateFlag;
                }

                bool changeFlag = false;
                decimal FinalPrice = 0;
                // For Combine, the current final price is captured before recalculation. If the
                // line's sales amount differed from its original amount (it was repriced), that
                // unit price is reused for the new quantity.
                if (changeProductType == ChangeProductType.Combine)
                {
                    FinalPrice = orderItem.FinalPrice;
                    if (orderItem.OriginalSubtotalAmt != orderItem.ProdSalesAmt)
                    {
                        changeFlag = true;
                    }
                }
                var oldQuantity = orderItem.SaleQuantity;
                orderItem.SaleQuantity = newQuantity;
                // Discounts are cleared before recalculating, so the amounts below are rebuilt
                // from the unit price and not scaled from old discounted values.
                ShoppingCartItemClearDiscount(orderItem);
                var newItem = orderItem.Recalculate();
                orderItem.ShowQuantity= newItem.ShowQuantity;
                orderItem.ShowWeightUnitName = newItem.ShowWeightUnitName;
                orderItem.FinalPrice = newItem.FinalPrice;
                orderItem.Quantity = newItem.Quantity;
                // For example, a new quantity of 3 at ProdUnitAmt 2.50 gives an original subtotal
                // of 7.50. For a repriced Combine line with a captured final price of 2.20,
                // ProdSalesAmt becomes 6.60.
                orderItem.OriginalSubtotalAmt = (newQuantity* orderItem.ProdUnitAmt).Round2Money();
                // Change resets the sales amount to the original and hides the original price
                // before applying member price with the flag true. Combine keeps any repricing and
                // passes false.
                if (changeProductType == ChangeProductType.Change)
                {
                    orderItem.ProdSalesAmt = orderItem.OriginalSubtotalAmt;
                    orderItem.IsShowOriPrice = false;
                    AddVipPriceDiscount(orderItem, true);
                }
                else
                {
                    if (changeFlag)
                    {
                        orderItem.ProdSalesAmt = (FinalPrice* newQuantity).Round2Money();
                    }
                    else
                    {
                        orderItem.ProdSalesAmt = orderItem.OriginalSubtotalAmt;
                    }
                    AddVipPriceDiscount(orderItem, false);
                }
                // ProdPrice is the per-unit amount after line discount. SaleQuantity is above zero
                // on this path, so the division is defined.
                orderItem.ProdSubtotalAmt = orderItem.ProdSalesAmt- orderItem.ProdSubtotalDiscAmt;
                orderItem.ProdPrice = (orderItem.ProdSubtotalAmt / orderItem.SaleQuantity).Round2Money();
                orderItem.CalcFinalPrice();
                _logger.Info($"凑整Productid：{orderItem.ProductId}, ProductName:{orderItem.ProductName},原数量:{oldQuantity}，修改后数量:{orderItem.SaleQuantity}");
                RefreshShoppingCartItem(true);
            }
            return updateFlag;
        }

        #region 购物车选择商品列表数量

        /// <summary>
        /// Sets each product tile's Quantity badge to the cart's total for that product and spec,
        /// in both the normal product list and the search result list. Any exception is logged and
        /// not thrown.
        /// </summary>
        public void UpdateShowOrderCount()
        {
            try
            {
                if (_selectGoods == null || _shoppingCart == null)
                {
                    return;
                }
                Dictionary<string, decimal> shopCarQty = new Dictionary<string, decimal>();
                foreach (var item in _shoppingCart.ShoppingCartItems)
                {
                    // Lines are summed by "ProductId|SpecId" using ShowQuantity. For example, two
                    // lines of the same spec showing 2 and 3 give a badge of 5. Tiles with no
                    // matching line get 0.
                    var filterKey = item.ProductId.ToString() + "|" + item.SpecId.ToString();
                    if (shopCarQty.ContainsKey(filterKey))
                    {
                        shopCarQty[filterKey] = shopCarQty[filterKey] + item.ShowQuantity;
                    }
                    else
                    {
                        shopCarQty.Add(filterKey, item.ShowQuantity);
                    }
                }
                var normalProductItems = _selectGoods.PosProductItems;
                var searchProductItems = _shoppingCart.PosProductItems;
                if (normalProductItems != null)
                {
                    foreach (var item in normalProductItems)
                    {
                        var filterKey = item.ProductId.ToString() + "|" + item.SpecId;
                        item.Quantity = shopCarQty.ContainsKey(filterKey) ? shopCarQty[filterKey] : 0;
                    }
                }
                if (searchProductItems != null)
                {

                    foreach (var item in searchProductItems)
                    {
                        var filterKey = item.ProductId.ToString() + "|" + item.SpecId;
                        item.Quantity = shopCarQty.ContainsKey(filterKey) ? shopCarQty[filterKey] : 0;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("更新选择商品角标异常", ex);
            }

        }

        #endregion 购物车选择商品列表数量

        #region 删除商品项

        /// <summary>
        /// Removes a line and moves the selection to a neighbouring line. A line carrying a
        /// VerifyNo takes every line with the same VerifyNo with it, since a coupon code is removed
        /// as one group. OpType is only used for logging.
        /// </summary>
        public void RemoveCurOrderItem(ShoppingCartItem scItem, string OpType)
        {
            if (scItem == null)
                return;
            List<ShoppingCartItem> removeItems = new List<ShoppingCartItem>() { scItem };
            //券码是一组同时删除
            if (!string.IsNullOrEmpty(scItem.VerifyNo))
            {
                removeItems = _shoppingCart.ShoppingCartItems.Where(x => x.VerifyNo == scItem.VerifyNo).ToList();
            }

            foreach (var item in removeItems)
            {
                int curIndex = _shoppingCart.ShoppingCartItems.IndexOf(item);
                // If a line is already gone from the cart, the method returns at once, skipping
                // the remaining lines and the final refresh.
                if (curIndex == -1)
                {
                    return;
                }
                _shoppingCart.ShoppingCartItems.Remove(item);
                if (_shoppingCart.ShoppingCartItems.Count > 0)
                {
                    // Keeps the selection at the same position, or the last line if the removed
                    // one was at the end. For example, removing index 2 of three lines selects
                    // index 1.
                    if (curIndex > _shoppingCart.ShoppingCartItems.Count - 1 && curIndex > 0)
                    {
                        curIndex = _shoppingCart.ShoppingCartItems.Count - 1;
                    }
                    _shoppingCart.SelectedOrderItem = _shoppingCart.ShoppingCartItems[curIndex];
                }
                _logger.Info($"删除商品Productid：{item.ProductId}, ProductName:{item.ProductName},Quantity:{item.SaleQuantity}, OpType:{OpType}");
                // Takes this line's weight back off the scale's running total, mirroring
                // ScaleWeightProcess.
                ResetIsContinuousWeight(item);
            }

            RefreshShoppingCartItem(true);
        }

        /// <summary>
        /// Subtracts a weighed line's gram weight from the scale total, using the shown gross
        /// weight when tare was auto-deducted, otherwise the shown quantity. Units are converted
        /// with the shown unit name. ReduceWeight is called for any weighed line, with continuous
        /// mode checked only in the tare condition.
        /// </summary>
        void ResetIsContinuousWeight(ShoppingCartItem item)
        {
            if (item.IsWeight())
            {
                decimal addWeight = 0;

                if (ScaleManager.Instance.IsContinuousWeight && item.Tare > 0 && GlobalObject.SaleConfig.IsAutoDeducteTare && !item.IsPackgeCode)
                {
                    addWeight = item.ShowTareNotDeductedWeight * item.ShowWeightUnitName.GetRatio(ScaleUnit.克.GetDescription());
                }
                else
                {
                    addWeight = item.ShowQuantity * item.ShowWeightUnitName.GetRatio(ScaleUnit.克.GetDescription());
                }
                ScaleManager.Instance.ReduceWeight(addWeight);
            }
        }
        #endregion 删除商品项

        #region 取消订单

        /// <summary>
        /// Empties the cart and returns an empty string. For checkout ("结账") and hold-order ("挂单")
        /// it only releases scale weight. For any other OpType it first cancels the order's local
        /// group-buy coupons, and throws OperationCancelledException if the result list is empty or
        /// any coupon fails to cancel.
        /// </summary>
        public async Task<string> CancelOrder(string OpType)
        {
            if (!EnsureShoppingCart())
            {
                return "";
            }
            // On checkout and hold, coupons stay with the order, so only the scale weights of all
            // lines are released, and only in continuous-weighing mode.
            if (OpType == "结账" || OpType == "挂单")
            {
                if (ScaleManager.Instance.IsContinuousWeight)
                {
                    var items = _shoppingCart.ShoppingCartItems.ToList();
                    foreach (var item in items)
                    {
                        ResetIsContinuousWeight(item);
                    }
                }
            }
            else
            {
                var allKeys = _shoppingCart.ShopCartOrder.Coupons?.Keys;
                if (allKeys.IsNotNullAndEmpty())
                {
                    // Each result pairs a coupon key with a success flag. Lines whose VerifyNo
                    // matches a cancelled coupon are removed right away with their weight
                    // released, so if a later coupon fails and the method throws, those lines are
                    // already gone.
                    var cancelResults = await CancelGroupCoupon(allKeys.ToList(), GroupBuyCouponType.Local);
                    if (cancelResults.IsNullOrEmpty())
                        throw new OperationCancelledException(MiveDorErrorCode.DEFAULT);
                    bool stillCancelFail = false;
                    foreach (var citem in cancelResults)
                    {
                        if (citem.Item2)
                        {
                            foreach (var item in _shoppingCart.ShoppingCartItems.Where(x=>x.VerifyNo== citem.Item1).ToList())
                            {
                                _shoppingCart.ShoppingCartItems.Remove(item);
                                ResetIsContinuousWeight(item);
                            }
                           
                        }
                        else
                        {
                            stillCancelFail = true;
                        }
                    }
                    if (stillCancelFail)
                        throw new OperationCancelledException(MiveDorErrorCode.DEFAULT);
                }
            }

            // Reached only when coupon cancellation did not throw. Remark, coupons and all items
            // are cleared before the order totals are refreshed and announced.
            _shoppingCart.ShopCartOrder.Remark = "";
            _shoppingCart.ShopCartOrder.Coupons?.Clear();
            _shoppingCart.ShoppingCartItems.Clear();
            _logger.Info("购物车清空了, OpType:" + OpType);
            RefreshOrderDataAndNotify();
            return "";
        }
        #endregion 取消订单
    }
}
