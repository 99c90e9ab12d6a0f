/*
 * Checks cart quantities against product stock, totals the quantity sold per spec, and handles
 * group-buy voucher products and their cancellation for the shopping cart service.
 * CheckSingleProductStock compares a requested quantity with stock plus what the cart, or a
 * supplied hang-order list, already holds for that spec, counting spec units used inside combo
 * lines, and CheckMaxCount does each comparison. CheckOrderProductInventory gets per-spec totals
 * from GetOrderItemsProductSpecIds, which fills SaleOrderProductCount and an optional dictionary
 * through AddDicData, then compares them with stock loaded from the product service.
 * AddTgCouponProducts merges duplicate combo option entries, spreads the gap between the voucher
 * price and the product total across the products, records the voucher in voucherProductDic and
 * adds voucher lines to the cart. CancelGroupCoupon sends voucher numbers to the coupon service
 * and returns a result for each one.
 */
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Cashier.ApplicationLayer.Models.Coupon.Response;
using Infrastructure;
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using System.Windows;
using HardwareDevice.Enums;
using Cashier.Common;
using Cashier.Model.ViewBindable;
using Cashier.Service.Pay.Coupon;
using Cashier.ApplicationLayer.Models.Coupon;
using Cashier.Service;
using Cashier.Service.Promotion;
using Cashier.Service.Singleton;
using Infrastructure.DTO;
using ShoppingCartItem = Cashier.Model.ViewBindable.ShoppingCartItem;
using Cashier.Common.Http;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using Cashier.Main.Business;
using Cashier.Main.ViewModels;
using Cashier.Model;
using Cashier.Model.Pay;
using Newtonsoft.Json;
using Order.Core.Interfaces;
using Prism.DryIoc;
using Prism.Events;
using Prism.Ioc;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Net.Http;
using System.Windows.Documents;
using System.Windows.Interop;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Configuration.Json;
using Product.Core.Interfaces;
using Cashier.Main.Extens;
using Cashier.Common.Global;
using Cashier.Core.Model;
using Cashier.Main.Business.Offline;
using Cashier.Model.Enums;
using Product.Core;
using Cashier.UIPro.Prompt;
using HardwareDevice.Common.Enums;

namespace Cashier.Main.Business
{
    public partial class ShoppingCartService
    {
        /// <summary>
        /// Returns true when the requested quantity may be sold. Offline it is always true.
        /// Otherwise, unless overSellFlag is "1", stock must be positive and neither the quantity
        /// alone nor the quantity plus what the cart already holds for this spec may exceed it.
        /// </summary>
        private bool CheckSingleProductStock(string overSellFlag, decimal stockQuantity, decimal quantity, long specId,
            string name, bool isUpdateQuantity = false, List<ShoppingCartItem> HangOrderItems = null,
            bool isPackMaster = false, bool isMultiSpec = false, long slaveSpecId = 0)
        {
            // With no connection there is no stock check, so any quantity passes.
            if (!GlobalData.Instance.IsOnline)
            {
                return true;
            }

            // Only a flag of "1" skips the stock check and goes straight to true.
            if (overSellFlag != "1")
            {
                if (isPackMaster)
                {
                    // For a pack master, the caller's stockQuantity is replaced by the stock the
                    // product service holds for specId.
                    stockQuantity = _productService.GetProductBySpec(specId).invQuantity;
                }
                // Zero or negative stock sends control to the else branch, which rejects any
                // quantity.
                if (stockQuantity > 0)
                {

                    //检查单个商品购买之间的库存
                    if (quantity > stockQuantity)
                    {
                        return false;
                    }

                    var sameSpecAccumulatNum = 0m;
                    // Same-spec lines come from HangOrderItems when given, otherwise from the
                    // cart.
                    var sameSpecItems = HangOrderItems?.FindAll(f => f.SpecId == specId) ??
                                        _shoppingCart?.ShoppingCartItems.FindAll(f => f.SpecId == specId).ToList();
                    if (isMultiSpec)
                    {
                        // For multi-spec products, lines under the slave spec or under this master
                        // spec are counted too, so all units draw on one stock figure.
                        sameSpecItems = HangOrderItems == null
                            ? _shoppingCart.ShoppingCartItems.FindAll(f =>
                                    f.SpecId == specId || f.SpecId == slaveSpecId || f.MasterSpecId == specId)
                                .ToList()
                            : HangOrderItems.FindAll(f =>
                                f.SpecId == specId || f.SpecId == slaveSpecId || f.MasterSpecId == specId);
                    }

                    if (sameSpecItems != null && sameSpecItems.Any())
                    {
                        var sameSpecNum = sameSpecItems.Sum(p => p.SaleQuantity);
                        if (isUpdateQuantity) //如果是修改数量
                        {
                            // When a quantity is being edited, the selected line's current
                            // quantity is removed, because the new quantity replaces it. Example:
                            // stock 10, lines of 3 and 4 with the 4 selected, new quantity 6: 7 -
                            // 4 = 3, and 3 + 6 = 9 passes.
                            sameSpecNum = sameSpecNum - _shoppingCart.SelectedOrderItem.SaleQuantity;
                        }

                        if (!CheckMaxCount(sameSpecNum, quantity, stockQuantity, name))
                            return false;
                        // Keeps the plain-line total so the combo check below adds to it rather
                        // than starting from zero.
                        sameSpecAccumulatNum = sameSpecNum;
                    }

                    //相同套餐组合数量累计
                    var comboList = HangOrderItems?.FindAll(s => s.ProductType == (int)ProductType.Binding) ??
                                    _shoppingCart?.ShoppingCartItems?.FindAll(s => s.ProductType == (int)ProductType.Binding).ToList();
                    // Combo lines use this spec through their children, so their usage is added on
                    // top of the plain lines.
                    if (comboList != null && comboList.Any())
                    {
                        var masterNum = 0m;
                        foreach (var comboItem in comboList)
                        {
                            foreach (var subItem in comboItem.ChildProduct.Children)
                            {
                                if (subItem.Contact.SlaveSpecId == specId)
                                {
                                    // Each combo uses SlaveNum units per combo bought. Example: a
                                    // combo quantity of 2 with a child SlaveNum of 3 adds 6.
                                    masterNum += subItem.Contact.SlaveNum * comboItem.SaleQuantity;
                                    if (isUpdateQuantity && comboItem == _shoppingCart.SelectedOrderItem) //如果是修改数量
                                    {
                                        // During an edit, the selected combo's own usage is taken
                                        // out again, as on plain lines.
                                        masterNum -= subItem.Contact.SlaveNum * _shoppingCart.SelectedOrderItem.SaleQuantity;
                                    }
                                }
                            }

                        }

                        sameSpecAccumulatNum += masterNum;
                        // Checks plain lines, combo children and the new quantity together against
                        // the stock.
                        if (!CheckMaxCount(sameSpecAccumulatNum, quantity, stockQuantity, name))
                            return false;


                    }
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Fails, and logs, only when the counted sum plus the current quantity is greater than
        /// stock; equal passes. Example: stock 10, 7 counted: adding 3 passes, adding 4 fails.
        /// </summary>
        private bool CheckMaxCount(decimal saleSumCount, decimal CurQuantity, decimal stockQuantity, string productName = null)
        {
            if (saleSumCount + CurQuantity > stockQuantity)
            {
                _logger.Info($"商品{productName}库存不足，当前可售总库存{stockQuantity},预计销售库存{saleSumCount}");
                return false;
            }

            return true;
        }

        /// <summary>
        /// 库存校验，在真正进行计算订单，结算前调用
        /// </summary>
        public (bool isCanSale, Dictionary<long, decimal> saleSpecIds) CheckOrderProductInventory(List<long> specIds = null)
        {
            // Init runs before the cart is read.
            Init();
            var result = true;
            // SaleOrderProductCount is returned as the second element; GetOrderItemsProductSpecIds
            // refills it for every cart line, whatever its oversell flag.
            SaleOrderProductCount.Clear(); //清空统计规格总数
            var campaignOrderProductSpecCount = new Dictionary<long, decimal>();
            //传入的specIds为null时，自定义取所有需要核对库存的商品specId
            if (specIds == null)
            {
                // Per-spec required quantities are gathered from the cart along with the ids.
                // The comparison below needs them.
                specIds = GetOrderItemsProductSpecIds(_shoppingCart.ShoppingCartItems?.ToList(), campaignOrderProductSpecCount);
            }
            else
            {
                // With caller-supplied specIds the whole cart is still totalled, and only totals
                // whose spec is in specIds are kept for the comparison.
                var cartSpecCount = new Dictionary<long, decimal>();
                GetOrderItemsProductSpecIds(_shoppingCart.ShoppingCartItems?.ToList(), cartSpecCount);
                foreach (var pair in cartSpecCount)
                {
                    if (specIds.Contains(pair.Key)) campaignOrderProductSpecCount.Add(pair.Key, pair.Value);
                }
            }

            if (specIds != null && specIds.Any())
            {
                // Loads stock data for every requested spec in one call.
                var list = _productService.GetProductByIds(specIds); //获取商品库存
                if (list != null && list.Any() && campaignOrderProductSpecCount != null && campaignOrderProductSpecCount.Any())
                {
                    Dictionary<long, ProductInfoDto> pdDic = new Dictionary<long, ProductInfoDto>();

                    foreach (var product in list)
                    {
                        // Products are indexed by SpecId; on duplicates the first product wins.
                        if (!pdDic.ContainsKey(product.SpecId))
                            pdDic.Add(product.SpecId, product);
                    }

                    StringBuilder popText = new StringBuilder();
                    foreach (KeyValuePair<long, decimal> data in campaignOrderProductSpecCount)
                    {
                        // A spec with no product data fails the check and is only logged, so it
                        // adds no line to the prompt text.
                        pdDic.TryGetValue(data.Key, out var pd);
                        //商品不存在
                        if (pd == null)
                        {
                            _logger.Info($"规格：{data.Key}的库存数据缺失！");
                            result = false;
                        }
                        else if (pd.invQuantity < campaignOrderProductSpecCount[data.Key] && pd.overSellFlag == "0") //不能超卖
                        {
                            // Fails when stock is below the required total and the flag is "0";
                            // other flag values, or stock equal to the total, pass.
                            result = false;
                            popText.Append($"{pd.pName}的库存不足{campaignOrderProductSpecCount[data.Key]}，当前库存{pd.invQuantity}\r\n");
                            _logger.Info($"商品：{pd.pName}，规格：{pd.SpecId}的库存不足！需要 {campaignOrderProductSpecCount[data.Key]}, 但只有{pd.invQuantity}！");
                        }
                    }

                    // All shortages are shown in one toast, one per line, with the trailing line
                    // break trimmed.
                    if (!result) Cashier.UIPro.Prompt.Toast.Show(popText.ToString().TrimEnd('\r', '\n'));
                }
            }

            // Result stays true when there are no specs or no product data to compare.
            return (result, SaleOrderProductCount);
        }

        /// <summary>
        /// 获取订单商品对应的SpecId
        /// </summary>
        /// <param name="OrderItems"></param>
        /// <param name="dic"></param>
        /// <returns></returns>
        public List<long> GetOrderItemsProductSpecIds(List<ShoppingCartItem> OrderItems, Dictionary<long, decimal> dic = null)
        {
            // Each call resets SaleOrderProductCount, so its totals reflect only the latest list
            // passed in.
            if (SaleOrderProductCount.Any()) SaleOrderProductCount.Clear();
            var ids = new List<long>();
            // OrderItems must be non-null; enumerating a null list throws.
            foreach (var item in OrderItems)
            {
                //套餐
                if (item.ProductType == (int)ProductType.Binding && item.ChildProduct != null)
                {
                    foreach (var subProduct in item.ChildProduct?.Children)
                    {
                        var specId = subProduct.Product.specId;
                        // Child usage is SlaveNum times the combo quantity, e.g. 2 per combo with
                        // 3 combos gives 6.
                        var quantity = subProduct.Contact.SlaveNum * item.SaleQuantity;

                        // Only children with flag "0" go into ids and dic; every child goes into
                        // SaleOrderProductCount.
                        if (subProduct.Product.overSellFlag == "0")
                        {
                            ids.Add(specId);
                            AddDicData(dic, specId, quantity);
                        }

                        AddDicData(SaleOrderProductCount, specId, quantity);
                    }

                    // The combo line is not counted under its own spec, only through its children.
                    continue;
                }

                var itemSpecId = item.SpecId;
                var itemQuantity = item.SaleQuantity;
                //多规格
                if (item.SpecType == (int)SpecType.Multiple)
                {
                    // Multi-spec lines are counted under the master spec, so every unit shares one
                    // total.
                    itemSpecId = item.MasterSpecId;
                    if (item.UnitName != item.MasterPuName && item.WeightWay == (int)ProductWeightWay.Weight)
                        itemQuantity = item.UnitName.GetRatio(item.MasterPuName) * itemQuantity;
                }

                if (item.OverSellFlag == "0")
                {
                    // ids can hold the same spec more than once when several lines share it, while
                    // dic adds the quantities up.
                    ids.Add(itemSpecId);
                    AddDicData(dic, itemSpecId, itemQuantity);
                }

                AddDicData(SaleOrderProductCount, itemSpecId, itemQuantity);
            }

            return ids;
        }

        /// <summary>
        /// Adds quantity to the total for specId; a null dictionary is ignored, so callers can
        /// leave dic out.
        /// </summary>
        public void AddDicData(Dictionary<long, decimal> dic, long specId, decimal quantity)
        {
            if (dic == null)
            {
                return;
            }

            if (dic.ContainsKey(specId))
            {
                dic[specId] = dic[specId] + quantity;
            }
            else
            {
                dic.Add(specId, quantity);
            }
        }

        /// <summary>
        /// 生成 OnceOrder实际上也有可能是hangorder
        /// </summary>
        public void CreatOnceOrder()
        {
            // Does nothing when there is no order or the order has no items.
            Init();
            if (ShopCartOrder == null || ShopCartOrder?.ShoppingCartItems == null ||
                !ShopCartOrder.ShoppingCartItems.Any())
            {
                return;
            }

            var orderService = _containerProvider.Resolve<IAppOrderService>();
            // The cart items are sent as JSON, along with the current order quantity, the remark
            // and the pay flag.
            var result = JsonConvert.SerializeObject(ShopCartOrder.ShoppingCartItems);
            _logger.Info($"改价优惠-调用购物车商品转订单");
            orderService.AddOrUpdateProductToOrder(result, ShopCartOrder.CurOrderQuatity
                , ShopCartOrder.Remark,
                PayConfig.Instance.IsPay); //订单已存在时需要加上已存在的数量
        }

        public void RefreshViceScreenInfo()
        {
            // Does nothing when the secondary screen is disabled.
            if (!SecondaryScreenManager.Instance.IsEnableViceScreen) return;
            SecondaryScreenManager.Instance.SetShoppingCartDataView();
        }

        /// <summary>
        /// 新增团购券商品 
        /// </summary>
        /// <param name="posProductModelDtos"></param>
        /// <param name="groupVoucherInfo"></param>
        public void AddTgCouponProducts(List<PosProductModelDto> posProductModelDtos, GroupVoucherInfo groupVoucherInfo, bool directAdd = false)
        {
            // Returns without changes when the voucher is null, there are no products or the cart
            // cannot be ensured.
            if (groupVoucherInfo == null || posProductModelDtos.IsNullOrEmpty())
            {
                return;
            }

            if (!EnsureShoppingCart())
            {
                return;
            }
            //将套餐进行合并
            var resList = posProductModelDtos.Where(x => x.IsComboOptioonProduct);
            // Merging runs only when more than one combo option product is present. Non-combo
            // entries keep their order, and a combo entry with the same specId for which IsSame
            // holds adds its TgProdNum to the first kept match. Example: matching entries of 1 and
            // 2 become one entry of 3.
            if (resList.IsNotNullAndEmpty() && resList.Count() > 1)
            {
                var triageListProducts = new List<PosProductModelDto>();
                foreach (var item in posProductModelDtos)
                {
                    if (!item.IsComboOptioonProduct)
                    {
                        triageListProducts.Add(item);
                        continue;
                    }

                    var prods = triageListProducts.Where(x => x.specId == item.specId).ToList();
                    if (prods.IsNullOrEmpty())
                    {
                        triageListProducts.Add(item);
                        continue;
                    }

                    var merged = false;
                    foreach (var prod in prods)
                    {
                        if (prod.IsSame(item))
                        {
                            prod.TgProdNum += item.TgProdNum;
                            merged = true;
                            break;
                        }
                    }

                    if (!merged)
                    {
                        triageListProducts.Add(item);
                    }
                }

                posProductModelDtos = triageListProducts;
            }


            var verifyNo = groupVoucherInfo.VerifyNo;
            var voucherSalePrice = groupVoucherInfo.VoucherSalePrice.Round2Money();
            var totalPriceProduct =
                posProductModelDtos.Sum(a => a.salePrice * a.TgProdNum).Round2Money(); //团购券商品总额
            decimal reduceTotalPrice = 0;
            // The voucher price is compared with the products' total. Example: voucher 50 and
            // products 40 give a raise of 10 and a reduction of 40 + 10 - 50 = 0. Products 60 give
            // no raise and a reduction of 10.
            if (totalPriceProduct < voucherSalePrice)
            {
                reduceTotalPrice = voucherSalePrice - totalPriceProduct;
            }

            var tgTotalSalePrice = totalPriceProduct + reduceTotalPrice - voucherSalePrice;

            List<decimal> raiseMoneys = new List<decimal>();
            List<decimal> reduceMoneys = new List<decimal>();

            //计算加价金额
            if (reduceTotalPrice > 0)
            {
                // The raise is split over the products in proportion to their line totals, with
                // the list order matching posProductModelDtos.
                raiseMoneys = CalcShareMoneyUtil.AllocateDiscount(posProductModelDtos.Select(x => x.salePrice * x.TgProdNum).ToList(), reduceTotalPrice);
            }

            //计算减价金额
            if (tgTotalSalePrice > 0)
            {
                reduceMoneys = CalcShareMoneyUtil.AllocateDiscount(posProductModelDtos.Select(x => x.salePrice * x.TgProdNum).ToList(), tgTotalSalePrice);
            }


            // The cache is emptied first, so after this call it holds only this voucher, and Add
            // cannot meet an existing key.
            ClearGroupVoucherCache();

            var productGroupVoucherData = new ProductGroupVoucherData();
            productGroupVoucherData.SumProuductCount = posProductModelDtos.Count;
            productGroupVoucherData.GroupVoucherInfo = groupVoucherInfo;
            productGroupVoucherData.posProductModelDtos = posProductModelDtos;
            voucherProductDic.Add(verifyNo, productGroupVoucherData);

            // The voucher JSON is built only when info logging is on, since it is used only in the
            // log lines below.
            var tgprostr = _logger.IsInfoEnabled ? groupVoucherInfo.ToJson() : string.Empty;

            for (int i = 0; i < posProductModelDtos.Count; i++)
            {
                var dto = posProductModelDtos[i];
                // Existing lines match on spec and IsSame, and must have no voucher number and no
                // manual price.
                var oldOrderItems = _shoppingCart.ShoppingCartItems.Where(x => x.SpecId == dto.specId && string.IsNullOrEmpty(x.VerifyNo) && x.IsSame(dto) && !x.IsManualPrice)?.ToList();
                // When directAdd is true, existing cart lines are left as they are.
                if (oldOrderItems.IsNotNullAndEmpty() && !directAdd)
                {
                    var quantity = oldOrderItems.Sum(x => x.SaleQuantity);
                    if (oldOrderItems.Count > 1)
                    {
                        // Extra matching lines are removed, and their quantity counts toward the
                        // first line.
                        for (var index = 1; index < oldOrderItems.Count; index++)
                        {
                            _shoppingCart.ShoppingCartItems.Remove(oldOrderItems[index]);
                        }
                    }
                    // When the voucher covers all the existing quantity, the line is removed.
                    // Otherwise it keeps the remainder and its amount is recalculated. Example: 5
                    // in the cart and a voucher for 2 leaves 3, and a voucher line of 2 is added.
                    if (quantity <= dto.TgProdNum)
                    {
                        _shoppingCart.ShoppingCartItems.Remove(oldOrderItems[0]);
                        _logger.Info($"团购券:{tgprostr},修改商品数量:{oldOrderItems[0].SpecId}:原数量{quantity},现在数量{oldOrderItems[0].SaleQuantity}");
                    }
                    else
                    {
                        oldOrderItems[0].SaleQuantity = quantity - dto.TgProdNum;
                        oldOrderItems[0].ProdSalesAmt = (oldOrderItems[0].ProdUnitAmt * oldOrderItems[0].SaleQuantity).Round2Money();
                        oldOrderItems[0].Recalculate();
                        _logger.Info($"团购券:{tgprostr},拆分商品数量:{oldOrderItems[0].SpecId}:原数量{quantity},现在数量{oldOrderItems[0].SaleQuantity}");
                    }
                }

                dto.VerifyNo = verifyNo;
                // Raise and reduction amounts are taken by index; the lists are empty when no
                // amount was split.
                dto.RaiseMoney = GetIndexMoney(raiseMoneys, i);
                dto.CouponName = groupVoucherInfo.VoucherName;
                dto.GroupCouponMoney = GetIndexMoney(reduceMoneys, i);

                // Each product is added with the voucher quantity and its voucher fields set.
                AddProduct(dto, dto.TgProdNum, WeightStatusNew.Key);
            }
        }

        /// <summary>
        /// 清空团购券商品
        /// </summary>
        public void ClearGroupVoucherCache()
        {
            if (voucherProductDic.Count == 0)
            {
                return;
            }


            //先清理里面的数据
            foreach (var item in voucherProductDic.Values)
            {
                if (item != null)
                {
                    // Each entry's references are cleared before the dictionary itself is emptied.
                    item.posProductModelDtos = null;
                    item.VoucherProducts = null;
                    item.GroupVoucherInfo = null;
                }
            }

            voucherProductDic.Clear();
        }


        /// <summary>
        /// 将团购券信息加入到缓存数据中
        /// </summary>
        /// <param name="voucherNo">券号</param>
        /// <param name="groupBuyObject">团购券</param>
        /// <param name="isAdd">true添加,false移除</param>
        public void AddOrRemoveVoucherInfo2Cache(string voucherNo, GroupBuyObject groupBuyObject, bool isAdd = true)
        {
            if (!EnsureShoppingCart())
            {
                return;
            }

            if (_shoppingCart.ShopCartOrder == null)
            {
                return;
            }

            // The coupon dictionary is created the first time it is needed.
            if (_shoppingCart.ShopCartOrder.Coupons == null)
            {
                _shoppingCart.ShopCartOrder.Coupons = new Dictionary<string, GroupBuyObject>();
            }

            if (_shoppingCart.ShopCartOrder.Coupons.ContainsKey(voucherNo))
            {
                // Any existing entry is removed first, so adding replaces it and removing needs
                // only this step.
                _shoppingCart.ShopCartOrder?.Coupons.Remove(voucherNo);
            }

            if (isAdd)
            {
                _shoppingCart.ShopCartOrder?.Coupons.Add(voucherNo, groupBuyObject);
            }
        }

        /// <summary>
        /// 退款撤销优惠券
        /// </summary>
        /// <param name="lst">优惠券编码</param>
        /// <param name="voucherType">券类型</param>
        /// <returns></returns>
        public async Task<List<(string verifyNo, bool result)>> CancelGroupCoupon(List<string> lst, GroupBuyCouponType voucherType = GroupBuyCouponType.POS)
        {
            // Returns an empty list when the cart is unavailable or no voucher numbers are given.
            if (!EnsureShoppingCart() || lst.IsNullOrEmpty())
            {
                return new List<(string verifyNo, bool result)>();
            }

            var dealRes = new List<(string verifyNo, bool result)>();
            var request = new CouponCancelRequest();
            request.CancelList = new List<CouponCancelItem>();
            foreach (var item in lst)
            {
                // Every voucher starts as false and changes only on the response codes handled
                // below.
                dealRes.Add((item, false));
                request.CancelList.Add(new CouponCancelItem()
                {
                    VerifyNo = item
                });
            }

            // The loading window is closed in finally as well, covering the paths that did not
            // close it earlier.
            LoadingWindowHelper.ShowLoading("");
            try
            {
                var cancelResult = await _containerProvider.Resolve<CouponService>()
                    .CouponCancelUse(request);


                // The per-voucher handling runs only on a successful response with a non-empty
                // result list.
                if (cancelResult.Success && cancelResult.ActualData != null && cancelResult.ActualData.CancelUseReBeanList
                        .IsNotNullAndEmpty())
                {
                    var cancelUseList = cancelResult.ActualData.CancelUseReBeanList;
                    var dicData = new Dictionary<string, CancelUseReBean>();
                    foreach (var item in cancelUseList)
                    {
                        // Only the first response for each voucher number is kept.
                        if (!dicData.ContainsKey(item.VerifyCancelNo))
                        {
                            dicData.Add(item.VerifyCancelNo, item);
                        }
                    }

                    for (int i = 0; i < dealRes.Count; i++)
                    {
                        var curVerifyNo = dealRes[i].verifyNo;
                        if (dicData.TryGetValue(curVerifyNo, out var data))
                        {
                            // Code "01" marks the voucher true and calls SuccessCancelCoupon. Code
                            // "02" shows the message and takes the result from
                            // ManualConfirmCoupon. Other codes, and vouchers with no response,
                            // stay false.
                            if (data.ResultCode == "01")
                            {
                                dealRes[i] = (curVerifyNo, true);
                                SuccessCancelCoupon(curVerifyNo, voucherType);
                            }
                            else if (data.ResultCode == "02")
                            {
                                LoadingWindowHelper.CloseLoading();
                                Cashier.Common.Toast.Toast.Show(data.ResultMsg);
                                dealRes[i] = (curVerifyNo,
                                    ManualConfirmCoupon(curVerifyNo, voucherType));
                            }
                        }
                    }
                }
                else
                {
                    // When the request as a whole fails, every voucher's result comes from
                    // ManualConfirmCoupon.
                    LoadingWindowHelper.CloseLoading();
                    Cashier.Common.Toast.Toast.Show(
                        $"撤销失败.{cancelResult.Message}");

                    for (int i = 0; i < dealRes.Count; i++)
                    {
                        dealRes[i] = (dealRes[i].verifyNo,
                            ManualConfirmCoupon(dealRes[i].verifyNo, voucherType));
                    }
                }
            }
            catch (Exception ex)
            {
                // After an exception the list is returned as built so far, with unhandled vouchers
                // still false.
                _logger.Error(ex, "撤销购物车上的团购券失败");
            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }

            return dealRes;
        }

        public async Task<bool> CancelGroupCoupon(string verifyNo, GroupBuyCouponType voucherType = GroupBuyCouponType.POS)
        {
            if (string.IsNullOrEmpty(verifyNo))
            {
                return false;
            }

            // The single-voucher form wraps the list version and returns the result for its only
            // entry.
            var result = await CancelGroupCoupon(new List<string>() { verifyNo }, voucherType);
            if (result.IsNullOrEmpty())
            {
                return false;
            }

            return result[0].Item2;
        }

        /// <summary>
        /// 撤销购物车中团购券相关的商品
        /// </summary>
        /// <param name="verifyNo"></param>
        private void DeleteCouponItems(string verifyNo)
        {
            // When no cart line carries this voucher number, the voucher is only removed from the
            // coupon cache. Otherwise the first matching line is passed to RemoveCurOrderItem with
            // the reason text.
            var couponItems = _shoppingCart.ShoppingCartItems.Where(x => x.VerifyNo == verifyNo)?.ToList();
            if (couponItems.IsNullOrEmpty())
            {
                AddOrRemoveVoucherInfo2Cache(verifyNo, null, false);
                return;
            }

            RemoveCurOrderItem(couponItems[0], "撤销券");
        }
    }
}
