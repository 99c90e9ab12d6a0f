/*
 * Checks stock for the cashier's shopping cart and rebuilds the discount entries shown for the
 * order. Each public stock check returns early when GlobalData.Instance.IsOnline is false.
 * CheckProductStock picks one route per product: combo children through CheckConcotProductStock,
 * pack items under auto-unpack through CheckPackSlaveProductStock, multi-spec items through
 * CheckMultiSpecInventory, and everything else through CheckSingleProductStock. The pack route
 * serializes callers per product and spec with a semaphore kept in _productLocks. It can ask the
 * stock service to unpack master packs through CheckMProductInvQuantity and UnpackToSale.
 * CheckHandOutOrderInventory checks a whole retrieved order against one batch stock lookup and
 * removes short lines, while RefreshOrderDataAndNotify re-runs discount, price and UI updates in a
 * fixed order after cart changes.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Common.Util;
using Cashier.Core.Event;
using Cashier.Device;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Enums;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Model;
using Cashier.Interfaces;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.ViewModels.Member;
using Cashier.Main.ViewModels.Order;
using Cashier.Main.ViewModels.Share;
using Cashier.Model;
using Cashier.Model.Home;
using Cashier.Model.Product;
using Cashier.Model.ViewBindable;
using Cashier.UIPro.Prompt;
using Cashier.Dtos.Order;
using Infrastructure.DTO;
using Infrastructure.DTO.Product;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using NLog;
using Order.Core.Interfaces;
using Prism.Events;
using Prism.Ioc;
using Product.Core;
using Product.Core.Events;
using Product.Core.Interfaces;
using ServiceMark.Share.Interfaces;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Infrastructure.Product;
using ProductType = Infrastructure.Enums.ProductType;

namespace Cashier.Main.Business
{
    /// <summary>
    /// 购物车服务类，负责处理购物车相关的业务逻辑
    /// </summary>
    public partial class ShoppingCartService
    {
        /// <summary>
        /// 检查取单订单中商品的库存是否充足，移除库存不足的商品
        /// </summary>
        /// <param name="orderItems">订单购物车项目集合，需要检查的库存项目列表</param>
        /// <remarks>
        /// 执行步骤：
        /// 1. 检查全局online库存模式是否启用
        /// 2. 收集普通商品、组合商品子商品及多规格主商品的规格ID
        /// 3. 批量查询这些规格的库存数量
        /// 4. 依次扣减库存，库存不足且不允许超卖的商品加入待移除列表
        /// 5. 套票验证商品跳过检查
        /// 6. 存在库存不足商品时提示并从订单中移除
        /// </remarks>
        public void CheckHandOutOrderInventory(ObservableCollection<ShoppingCartItem> orderItems)
        {
            // 如果不在线库存模式，跳过检查
            if (!GlobalData.Instance.IsOnline)
            {
                // In offline mode the retrieved order is left untouched: nothing is queried and no
                // line is removed.
                return;
            }
            // A null or empty collection skips the lookup, so the product service is not called.
            if (orderItems != null && orderItems.Any())
            {
                // The spec IDs are gathered in three groups so that one GetProductByIds call
                // covers every stock the loop below reads; this first group holds the slave specs
                // inside combo lines.
                List<long> IdList = orderItems.Where(item => item.ProductType == (int)ProductType.Binding).SelectMany(item => item.ChildProduct.Children.Select(child => child.Contact.SlaveSpecId)).ToList().Distinct().ToList();
                // This second group holds the line's own spec for every non-combo line.
                IdList.AddRange(orderItems.Where(item => item.ProductType != (int)ProductType.Binding).Select(item => item.SpecId).Distinct().ToList());
                // This third group holds the master spec of MultSpecToSingel lines, because those
                // lines are checked against the master's stock below.
                IdList.AddRange(orderItems.Where(item => item.SpecType == (int)SpecType.MultSpecToSingel).Select(item => item.MasterSpecId).Distinct().ToList());
                // A spec that falls into more than one group, such as one sold alone and also
                // inside a combo, is queried only once.
                IdList = IdList.Distinct().ToList();
                var productInfoDtoList = _productService.GetProductByIds(IdList);
                // A null lookup result skips the whole check and keeps every line.
                if (productInfoDtoList != null)
                {
                    // This maps spec ID to the stock still available. Each accepted line subtracts
                    // from it, so later lines of the same spec compete for what is left.
                    Dictionary<long, decimal> stockQuantities = new Dictionary<long, decimal>();
                    foreach (var product in productInfoDtoList)
                    {
                        // If the lookup returns a spec more than once, the last record's quantity
                        // wins.
                        if (stockQuantities.ContainsKey(product.SpecId))
                        {
                            stockQuantities[product.SpecId] = product.invQuantity;
                        }
                        else
                        {
                            stockQuantities.Add(product.SpecId, product.invQuantity);
                        }
                    }

                    // Short lines are collected here and removed after the loop, because removing
                    // from orderItems while the foreach walks it would throw.
                    List<ShoppingCartItem> needRemoveItem = new List<ShoppingCartItem>();
                    StringBuilder log = new StringBuilder();
                    foreach (var item in orderItems)
                    {
                        // 如果是套票验证
                        if (!string.IsNullOrEmpty(item.VerifyNo))
                        {
                            // Lines with a VerifyNo are neither checked nor deducted, so they use
                            // none of the shared stock.
                            continue;
                        }
                        // Only non-combo lines whose own OverSellFlag is "0" are checked. Other
                        // non-combo lines match neither branch and stay untouched.
                        if (item.ProductType != (int)ProductType.Binding && item.OverSellFlag == "0")
                        {
                            long specId = item.SpecId;
                            string overSellFlag = item.OverSellFlag;
                            // MultSpecToSingel lines draw on the master spec's stock and follow
                            // the master's oversell flag, so several such lines that share a
                            // master reduce the same entry.
                            if (item.SpecType == (int)SpecType.MultSpecToSingel)
                            {
                                specId = item.MasterSpecId;
                                overSellFlag = item.MasterOverSellFlag;
                            }
                            // A spec that is missing from the lookup result is not compared, so
                            // its line is kept.
                            if (stockQuantities.ContainsKey(specId))
                            {
                                decimal quantity = stockQuantities[specId];
                                // Example: stock 5 and two lines of that spec with quantities 3
                                // and 4. The first line passes and leaves 2; the second needs 4,
                                // which is more than 2, so it is marked for removal. A flag of "1"
                                // lets the line through to the deduction, even below zero.
                                if (item.Quantity > quantity && overSellFlag != "1")
                                {
                                    needRemoveItem.Add(item);
                                    // The message collects one entry for each shortfall, for the
                                    // single log write when removing.
                                    log.Append($"{item.ShowName}的库存不足{item.Quantity}，当前库存{quantity}\r\n");
                                }
                                else
                                {
                                    // Subtracting here, instead of comparing each line with the
                                    // full stock, is what makes the second line in the example
                                    // above fail.
                                    stockQuantities[specId] = quantity - item.Quantity;
                                }
                            }
                        }
                        else if (item.ProductType == (int)ProductType.Binding)
                        {
                            // Each combo child is checked against its slave spec. Children whose
                            // product overSellFlag is not "0" are skipped and deduct nothing.
                            foreach (var child in item.ChildProduct?.Children)
                            {
                                if (child.Product.overSellFlag == "0")
                                {
                                    if (stockQuantities.ContainsKey(child.Contact.SlaveSpecId))
                                    {
                                        decimal quantity = stockQuantities[child.Contact.SlaveSpecId];
                                        // The demand is the per-combo count times the combo line's
                                        // quantity; for example, SlaveNum 2 on a line of 3 combos
                                        // needs 6.
                                        decimal neewQuantity = child.Contact.SlaveNum * item.Quantity;
                                        if (neewQuantity > quantity)
                                        {
                                            needRemoveItem.Add(item);
                                            log.Append($"{item.ShowName}的库存不足{item.Quantity}，当前库存{quantity}\r\n");
                                            // The first short child marks the whole combo line,
                                            // and break stops checking its other children, so the
                                            // line is added only once.
                                            break;
                                        }
                                        else
                                        {
                                            // Passing children reduce the shared entry, so a later
                                            // line that uses the same slave spec sees the smaller
                                            // stock.
                                            stockQuantities[child.Contact.SlaveSpecId] = quantity - neewQuantity;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The warning toast is shown once, however many lines are removed.
                    if (needRemoveItem.Any())
                    {
                        Toast.Show("存在商品库存不足已移除", IconTypeEnum.Warning);
                        foreach (var item in needRemoveItem)
                        {
                            _logger.Info(log.ToString());
                            // Removing from the caller's ObservableCollection raises its change
                            // notifications, so the removal shows in anything bound to it.
                            orderItems.Remove(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 刷新订单数据并通知相关界面更新
        /// 该方法是购物车状态同步的核心方法，确保所有相关数据和界面都保持最新状态
        /// </summary>
        /// <remarks>
        /// 执行步骤：
        /// 1. 初始化必要的服务和依赖项
        /// 2. 更新购物车项目的销售活动显示状态
        /// 3. 刷新折扣信息和优惠券状态
        /// 4. 重新计算订单总价和优惠金额
        /// 5. 刷新挂单列表
        /// 6. 更新订单计数显示
        /// 7. 处理空购物车情况，关闭支付界面或重置称重界面
        /// 8. 发布折扣刷新事件通知其他模块
        /// 
        /// 业务场景：
        /// - 添加或移除商品后调用
        /// - 应用或删除优惠券后调用
        /// - 修改商品数量后调用
        /// - 折扣信息变更后调用
        /// </remarks>
        public void RefreshOrderDataAndNotify()
        {
            // 初始化必要服务
            Init();

            // 更新购物车商品活动显示状态
            _shoppingCart.UpdateIsShowActivity();
            
            // 刷新商品折扣和优惠券状态
            UpdateSingleDiscount();
            
            // 检查订单中是否存在兑换卷/优惠券等特殊商品
            IsExistsVoucherProduct();
            
            // 重新计算订单总价和各项优惠
            CalcOrderPrice();
            
            // 刷新挂单列表显示
            _shoppingCart.RefreshHangOrder();
            
            // 更新订单计数显示
            UpdateShowOrderCount();

            // 处理空购物车情况
            if (_shoppingCart.ShoppingCartItems.Count == 0)
            {
                // 自动称重商品销售业务特殊状态下关闭支付界面
                if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.AutomaticWeighing)
                {
                    // In the automatic weighing mode, closing the pay screen is left to
                    // subscribers of FreshWeightPayCloseEvent instead of closing the mask here.
                    _eventAggregator.GetEvent<FreshWeightPayCloseEvent>().Publish();
                }
                else
                {
                    // 其他业务模式下关闭支付界面
                    _dispatcherService.BeginInvoke(() =>
                    {
                        // The close of the "Retail_Pay" mask is handed to _dispatcherService
                        // rather than run inline. It is reached only when the cart was empty after
                        // the recalculation steps above.
                        _navManager.CloseMask("Retail_Pay");
                    });
                }
            }

            // 发布支持折扣刷新事件，通知其他模块折扣信息已更新
            _eventAggregator.GetEvent<RefreshSupportDiscountEvent>().Publish();
        }

        /// <summary>
        /// 更新单个商品折扣信息
        /// 该方法负责处理单个商品级别的折扣更新，确保折扣信息与当前购物车状态同步
        /// </summary>
        /// <remarks>
        /// 执行步骤：
        /// 1. 筛选出购物车中有折扣信息的商品项目
        /// 2. 获取优惠计算模块的ViewModel
        /// 3. 清理之前添加的促销相关优惠券
        /// 4. 重新计算并应用商品折扣
        /// 5. 为每种折扣类型创建优惠项目并发布更新事件
        /// </remarks>
        private void UpdateSingleDiscount()
        {
            // 筛选出有折扣信息的购物车商品项目
            var goodsDisItems = _shoppingCart.ShoppingCartItems.Where(x => x.DiscountList.IsNotNullAndEmpty());
            
            // 获取优惠计算ViewModel实例
            var discountInfoVM = _containerProvider.Resolve<OrderPreferentialViewModel>();
            
            // 清理之前的促销活动和商品改价优惠
            foreach (var item in discountInfoVM.PreferentialItems.Where(x => x.ActivityType.IsPromotionActivity() || x.ActivityType == ActivityType.ManualAdjustPrice).ToList())
            {
                // The loop walks a ToList snapshot, so DeleteCoupon may change PreferentialItems
                // without breaking the enumeration. Clearing promotion and manual-price entries
                // first lets the code below rebuild them from the current cart records.
                discountInfoVM.DeleteCoupon(item);
            }
            
            // 如果存在折扣商品项目，则处理折扣
            if (goodsDisItems.IsNotNullAndEmpty())
            {
                // 收集所有商品的折扣信息
                List<SymeDorOrderDiscountDto> discountDtos = new List<SymeDorOrderDiscountDto>();
                // goodsDisItems is a deferred Where query, so it is evaluated against the cart as
                // it stands at this point.
                foreach (ShoppingCartItem item in goodsDisItems)
                {
                    // Discount records from every line are pooled, so amounts for one activity are
                    // summed across lines.
                    discountDtos.AddRange(item.DiscountList);
                }
                // 按促销类型、优惠活动编号及名称分组，并创建优惠券列表
                var preferentialTypes = discountDtos.Select(x=>(x.ActivityType,x.ActivityNumber,x.ActivityName)).Distinct();
                // The order service is resolved here; it is only needed when at least one
                // discounted line exists.
                var orderService = _containerProvider.Resolve<IAppOrderService>();
                var isEmptyOrder = orderService.IsEmptyOrder();
                if (isEmptyOrder)
                {
                    // When the order service reports an empty order, CreatOnceOrder runs before
                    // any preferential item is published.
                    CreatOnceOrder();
                }

                // One PreferentialItem is built for each distinct (type, number, name) tuple.
                foreach (var type in preferentialTypes)
                {
                    PreferentialItem preferential = new PreferentialItem();
                    // The raw type value from the records is mapped to ActivityType, and that
                    // value decides the branch below.
                    preferential.ActivityType = ActivityTypeUtils.GetActivityTypeEnum(type.Item1);
                    switch (preferential.ActivityType)
                    {
                        // Member price: Money sums DiscAmt over every record of this type across
                        // the cart, whatever the activity number or name; for example, records of
                        // 1.5 and 2 give 3.5.
                        case ActivityType.MemberPrice:
                            preferential.Title = "会员价优惠";
                            //从优惠记录中获取会员优惠金额
                            preferential.Money = discountDtos.Where(x => x.ActivityType == type.Item1).Sum(x => x.DiscAmt);
                            preferential.IsCancel = false;
                            break;

                        // Manual price adjustments are summed in the same way by type alone; these
                        // entries were deleted above, so this rebuilds them from the current
                        // records.
                        case ActivityType.ManualAdjustPrice:
                            preferential.Title = "商品改价";
                            //从优惠记录中获取改价优惠金额
                            preferential.Money = discountDtos.Where(x => x.ActivityType == type.Item1).Sum(x => x.DiscAmt);
                            preferential.IsCancel = false;
                            break;

                        // Promotions are matched on all three keys, so two promotions of the same
                        // type become separate items. For example, records of 3 and 2 under one
                        // number and name give Money 5.
                        case ActivityType.PromotionAct:
                            //促销活动类型要使用促销的活动名称
                            preferential.Title = type.Item3;
                            //从优惠记录中获取该促销活动的优惠金额
                            preferential.Money = discountDtos.Where(x => x.ActivityType == type.Item1 && x.ActivityNumber == type.Item2 && x.ActivityName == type.Item3).Sum(x => x.DiscAmt);
                            //记录活动编号
                            preferential.ActivityNumber = type.Item2;
                            preferential.IsCancel = false;
                            break;

                        default:
                            // Any other activity type moves on to the next tuple, so no
                            // UpdateDistinyEvent is published for it.
                            continue;
                    }
                    //刷新优惠前台展示卷
                    _eventAggregator.GetEvent<UpdateDistinyEvent>().Publish(preferential);
                }
            }
        }

        /// <summary>
        /// 检查包装商品的从商品库存（支持拆箱功能）
        /// 该方法负责检查包装商品的从商品库存，如果库存不足且主商品有足够库存，则自动触发拆箱操作
        /// </summary>
        /// <param name="product">商品信息DTO，包含商品的基本信息和库存数据</param>
        /// <param name="quantity">购买数量，目标销售数量</param>
        /// <param name="isUpdateQuantity">是否为更新数量操作，用于区分新增还是修改操作</param>
        /// <param name="orderItem">订单项信息，如果是更新操作则需要提供，包含原有数量信息</param>
        /// <param name="HangOrderItems">挂单商品项列表，用于挂单模式</param>
        /// <returns>如果从商品有足够库存或拆箱成功则返回true，否则返回false</returns>
        /// <remarks>
        /// 执行步骤：
        /// 1. 检查全局online库存模式是否启用
        /// 2. 确定实际的规格ID、商品ID和名称（支持更新和新增两种场景）
        /// 3. 根据ProductId和SpecId创建唯一键，获取或创建信号量
        /// 4. 等待信号量，确保同一商品规格的拆单验证+订单项创建原子性
        /// 5. 获取单品（规格）的实时库存数据
        /// 6. 检查单品是否允许超卖，如果允许则直接通过
        /// 7. 计算当前购物车中该单品的已存在数量
        /// 8. 如果是更新操作，减去原订单项的数量避免重复计算
        /// 9. 计算总需求量 = 已存在数量 + 新增数量
        /// 10. 如果总需求量大于当前库存，启动自动拆箱流程
        /// 11. 检查主商品库存是否足够进行拆箱
        /// 12. 如果主商品不允许超卖且库存不足，返回false
        /// 13. 如果主商品库存足够，执行拆箱操作
        /// 
        /// 拆箱计算逻辑：
        /// - 需要拆箱数量 = 总需求量 - 当前该规格商品库存数量
        /// - 支持异常处理，拆箱过程中的错误会被捕获并返回false
        /// </remarks>
        public async Task<bool> CheckPackSlaveProductStock(PosProductModelDto product, decimal quantity, bool isUpdateQuantity = false, ShoppingCartItem orderItem = null, List<ShoppingCartItem> HangOrderItems = null)
        {
            // 如果不在线库存模式，跳过检查
            if (!GlobalData.Instance.IsOnline)
            {
                // In offline mode this returns true without taking the lock or querying stock.
                return true;
            }
            // Init runs before any service field below is used.
            Init();

            // 确定实际的规格信息（更新操作时使用订单项信息，新增时使用商品信息）
            long specId = orderItem == null ? product.specId : orderItem.SpecId;
            // Each identifying value here comes from orderItem when one is given, and from product
            // otherwise. So product describes a new sale and orderItem describes an existing cart
            // line.
            long productId = orderItem == null ? product.id : orderItem.ProductId;
            string name = orderItem == null ? product.name : orderItem.ShowName;
            long masterSpecId = orderItem == null ? product.MasterSpecId : orderItem.MasterSpecId;
            // This master stock is only a starting value; the over-demand branch below may replace
            // it with a fresh pack lookup.
            decimal masterInvQuantity = orderItem == null ? product.MasterInvQuantity : orderItem.MasterInvQuantity;
            var masterOverSellFlag = orderItem == null ? product.MasterOverSellFlag : orderItem.MasterOverSellFlag;

            // 获取或创建该商品规格的信号量，确保拆单验证的原子性
            string lockKey = $"{productId}_{specId}";
            // One SemaphoreSlim(1,1) is used per productId_specId key. It is kept in _productLocks
            // and reused by later calls for the same key.
            var semaphore = _productLocks.GetOrAdd(lockKey, _ => new SemaphoreSlim(1, 1));
            // The wait is awaited, not blocking. Calls for the same key run one at a time through
            // the stock read and the unpack, while different keys can proceed in parallel.
            await semaphore.WaitAsync(); // 等待获取锁
            // Every return inside this try passes through the finally block, which releases the
            // semaphore once per acquired wait.
            try
            {
                var slaveProduct = _productService.GetProductBySpec(specId);
            // A slave spec that may be oversold needs no unpacking, so it is accepted at once.
            if (slaveProduct != null && slaveProduct.overSellFlag == "1")
            {
                _logger.Info("单品允许超卖，不进行拆箱");
                return true;
            }
            // Stock comes from a fresh product-service lookup; the passed dto or line is used only
            // when the lookup finds nothing.
            decimal slaveProductSpecInvQuantity = slaveProduct?.invQuantity ?? (orderItem == null ? product.stockQuantity : orderItem.StockQuantity);
            _logger.Info($"单品--商品：{name},规格ID：{specId},库存：{slaveProductSpecInvQuantity}");
            // With positive slave stock, the cart's demand is compared with it. With zero or
            // negative stock, the code goes straight to unpacking the requested quantity.
            if (slaveProductSpecInvQuantity > 0)
            {
                // 获取购物车中该规格的已存在商品（支持挂单模式和正常模式）
                var existItems = HangOrderItems != null
                    ? HangOrderItems.FindAll(f => f.SpecId == specId)
                    : _shoppingCart.ShoppingCartItems.FindAll(f => f.SpecId == specId);

                // The demand is read from HangOrderItems when it is given, and from the live cart
                // otherwise, by matching lines of this spec.
                if (existItems != null && existItems.Any())
                {
                    // 计算已存在的该规格商品数量总和
                    var existQuanity = existItems.Sum(p => p.SaleQuantity);

                    // 如果是更新操作，减去原订单项的数量避免重复计算
                    if (isUpdateQuantity)
                    {
                        // This needs orderItem when isUpdateQuantity is true. Example: lines
                        // totalling 3 that include orderItem at 1, with a new quantity of 2, give
                        // 3 - 1 + 2 = 4 rather than 5.
                        existQuanity -= orderItem.SaleQuantity;
                    }

                    // 计算总需求量 = 已存在数量 + 新增数量
                    decimal haveNum = existQuanity + quantity;

                    // Both the pack lookup and the unpack call run inside this try; any exception
                    // is logged and turns into false.
                    try
                    {
                        // 如果总需求量大于当前库存，需要进行拆箱操作
                        if (haveNum > slaveProductSpecInvQuantity)
                        {
                            // Only the shortfall is unpacked. For example, stock 4 with 3 already
                            // in the cart and 2 more requested gives demand 5 and needNum 1.
                            decimal needNum = haveNum - slaveProductSpecInvQuantity;
                            // The master stock is refreshed from the pack record for this slave
                            // spec; when none is found, the value taken from the dto or line
                            // stays.
                            var masterProduct = _productService.GetPackInfoBySlaveSpecId(specId, 1);
                            if (masterProduct != null)
                            {
                                masterInvQuantity = masterProduct.invQuantity;
                            }
                            _logger.Info($"当前销售单品数量[{haveNum}]大于库存数量[{slaveProductSpecInvQuantity}],开始启动拆箱");
                            // The unpack check decides the result; when the demand fits the stock,
                            // control falls through to the final true.
                            return await CheckMProductInvQuantity(masterOverSellFlag, masterInvQuantity, masterSpecId, needNum, specId, productId, HangOrderItems);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Error("拆单销售报错" + ex.Message);
                        return false;
                    }
                }
            }
            else
            {
                try
                {
                    _logger.Info($"当前销售单品库存数量小于0,库存数：{slaveProductSpecInvQuantity},开始启动拆箱");
                    // The full requested quantity is unpacked because no slave stock covers any
                    // part of it. The master stock here is the passed-in value, not a fresh
                    // lookup.
                    return await CheckMProductInvQuantity(masterOverSellFlag, masterInvQuantity, masterSpecId, quantity, specId, productId, HangOrderItems);
                }
                catch (Exception ex)
                {
                    _logger.Error($"拆单销售报错{ex}");
                    return false;
                }
            }
            // This is reached when the demand fits the slave stock or when no cart line of this
            // spec exists yet.
            return true;
            }
            finally
            {
                // The release pairs with the WaitAsync above so the next caller waiting on this
                // key can continue.
                semaphore.Release();
            }
        }

        /// <summary>
        /// 检查主商品库存是否足够并执行拆单操作
        /// </summary>
        /// <param name="masterOverSellFlag">主商品超卖标志</param>
        /// <param name="masterInvQuantity">主商品当前库存数量</param>
        /// <param name="masterSpecId">主商品规格ID</param>
        /// <param name="quantity">需要拆单的数量</param>
        /// <param name="specId">从商品规格ID</param>
        /// <param name="productId">从商品ID</param>
        /// <param name="HangOrderItems">挂单商品项列表，用于挂单模式</param>
        /// <returns>是否成功完成库存检查和拆单操作</returns>
        private async Task<bool> CheckMProductInvQuantity(string masterOverSellFlag, decimal masterInvQuantity, long masterSpecId, decimal quantity, long specId, long productId, List<ShoppingCartItem> HangOrderItems = null)
        {
            // A master with flag "0" and no stock is rejected before any unpack. Flags other than
            // "0" skip both checks and go straight to unpacking.
            if (masterOverSellFlag == "0" && masterInvQuantity <= 0)
            {
                return false;
            }
            // 主商品不允许超卖时，检查购物车中已占用的主商品数量
            if (masterOverSellFlag == "0" && masterInvQuantity > 0)
            {
                // Cart or hang-order lines that sell the master spec directly count as master
                // stock already taken.
                var MasterItems = HangOrderItems != null
                    ? HangOrderItems.FindAll(f => f.SpecId == masterSpecId)
                    : _shoppingCart.ShoppingCartItems.FindAll(f => f.SpecId == masterSpecId);

                var existingMasterSaleQuantity = MasterItems.Sum(p => p.SaleQuantity);

                // 如果已占用数量达到主商品库存，拒绝
                if (existingMasterSaleQuantity >= masterInvQuantity)
                {
                    // Example: with master stock 3, three master units in the cart give false,
                    // while two let the unpack go ahead.
                    return false;
                }
            }
            _logger.Info($"商品ID{productId},规格ID{specId},自动拆箱数量{quantity}");
            // The unpack runs for the given quantity against the slave product and spec.
            var result = await UnpackToSale(quantity, productId, specId);
            // A non-empty ServiceMsg counts as failure; a null result counts as success.
            if (result != null && !string.IsNullOrEmpty(result.ServiceMsg))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes the three values to AutoUnpackToSale as strings made with ToString and returns
        /// the service's result unchanged.
        /// </summary>
        private async Task<PackProductInfoDto> UnpackToSale(decimal needNum, long slaveProductId, long slaveProductSpecId)
        {
            return await _productStockService.AutoUnpackToSale(needNum.ToString(), slaveProductId.ToString(), slaveProductSpecId.ToString());
        }

        /// <summary>
        /// 检查多规格商品库存是否足够
        /// 该方法专门处理多规格和菜单组合规格商品的库存验证
        /// </summary>
        /// <param name="product">商品信息DTO，包含规格类型、规格ID、超卖标志和库存数量等信息</param>
        /// <param name="quantity">购买或变更的数量，用于库存充足性验证</param>
        /// <param name="isUpdateQuantity">是否为更新数量操作，true表示更新已有商品数量，false表示新增商品</param>
        /// <param name="orderItem">订单项信息，如果是更新操作则需要提供，包含当前购物车中的商品数量详情</param>
        /// <param name="HangOrderItems">挂单商品项列表，用于挂单模式</param>
        /// <returns>如果库存充足则返回true，否则返回false</returns>
        /// <remarks>
        /// 验证逻辑：
        /// 1. 检查全局online库存模式是否启用
        /// 2. 多规格商品(SpecType=1)：使用主规格ID、主商品库存和主商品超卖标志
        /// 3. 其他规格商品：使用当前商品规格ID、库存和超卖标志
        /// 4. 使用单商品库存验证方法进行最终验证
        /// </remarks>
        public bool CheckMultiSpecInventory(PosProductModelDto product, decimal quantity, bool isUpdateQuantity = false, ShoppingCartItem orderItem = null,List<ShoppingCartItem> HangOrderItems = null)
        {
            // 如果不在线库存模式，跳过检查
            if (!GlobalData.Instance.IsOnline)
            {
                // In offline mode every multi-spec check passes.
                return true;
            }

            long masterSpecId = 0;
            var name = orderItem == null ? product.name : orderItem.ShowName;
            decimal stockQuantity = default;
            string overSellFlag = string.Empty;
            // The line's own spec is kept apart from masterSpecId and is passed as the last
            // argument of the final check.
            long specId = (orderItem == null ? product.specId : orderItem.SpecId);

            // 处理普通多规格商品和菜单组合规格商品
            if (product?.specType == (int)SpecType.Multiple || orderItem?.SpecType == (int)SpecType.Multiple)
            {
                // 普通多规格商品：需要验证主商品的库存
                masterSpecId = orderItem == null ? product.MasterSpecId : orderItem.MasterSpecId;
                // For Multiple spec items, the check runs against the master's spec, stock and
                // oversell flag rather than the item's own.
                stockQuantity = orderItem == null ? product.MasterInvQuantity : orderItem.MasterInvQuantity;
                overSellFlag = orderItem == null ? product.MasterOverSellFlag : orderItem.MasterOverSellFlag;
            }
            else
            {
                // 菜单组合规格商品：直接使用当前商品规格ID和库存信息
                masterSpecId = orderItem == null ? product.specId : orderItem.SpecId;
                overSellFlag = orderItem == null ? product.overSellFlag : orderItem.OverSellFlag;
                // Other spec types, including MultSpecToSingel items that CheckProductStock sends
                // here, use their own spec for both ID arguments and their own stock and flag.
                stockQuantity = orderItem == null ? product.stockQuantity : orderItem.StockQuantity;
            }

            // 使用统一的单商品库存验证方法进行最终验证
            return CheckSingleProductStock(overSellFlag, stockQuantity, quantity, masterSpecId, name, isUpdateQuantity, HangOrderItems,false,true, specId);
        }

        /// <summary>
        /// 检查商品库存是否足够（统一库存检查方法）
        /// 该方法负责根据商品类型选择合适的库存检查策略，支持单商品、包装商品、多规格和组合商品的库存验证
        /// </summary>
        /// <param name="product">商品信息DTO，包含商品的基本信息和规格数据</param>
        /// <param name="quantity">需要检查的购买数量</param>
        /// <returns>如果库存足够则返回true，否则返回false</returns>
        /// <remarks>
        /// 库存检查策略选择：
        /// 1. 组合商品(ptype=2)：使用CheckConcotProductStock方法检查所有子商品库存
        /// 2. 开启自动拆箱时的包装商品(packageType=1)：使用CheckPackSlaveProductStock方法支持拆箱动态检查
        /// 3. 多规格商品(specType=1或2)：使用CheckMultiSpecInventory方法检查主副规格库存
        /// 4. 单商品：使用基础CheckSingleProductStock方法直接检查库存
        /// 
        /// 特殊商品过滤：
        /// - 999999（配件）和999998（一瓶一配件）为虚拟商品，跳过库存检查
        /// </remarks>
        public async Task<bool> CheckProductStock(PosProductModelDto product, decimal quantity)
        {
            // 如果不在线库存模式，跳过检查
            if (!GlobalData.Instance.IsOnline)
            {
                // In offline mode every product passes before any route is chosen.
                return true;
            }

            // 配件（999999）和一瓶一配件（999998）的库存检查永远为true
            if (product.barCode == "999999" || product.barCode == "999998")
            {
                return true;
            }

            // The routes are tried in order, so a combo never reaches the pack route, and a pack
            // item under auto-unpack is not treated as multi-spec even when its specType matches.
            bool hasEnoughStock = true;

            // 组合商品库存检查：检查所有子商品
            if (product.ptype == (int)ProductType.Binding)
            {
                // New sales pass isUpdateQuantity as false; the combo-option flag is forwarded so
                // that configured child counts can override SlaveNum.
                hasEnoughStock = CheckConcotProductStock(product.ChildProduct, quantity,false, product.IsComboOptioonProduct);
            }
            // 检查是否开启了拆单开关，并且是包装商品
            else if ((Global.InventoryCache?.AutoUnpack ?? false) && product.packageType == 1)
            {
                // A null Global.InventoryCache counts as auto-unpack off. This is the only awaited
                // route; the others run synchronously.
                hasEnoughStock = await CheckPackSlaveProductStock(product, quantity,false);
            }
            // 多规格和菜单规格组合商品库存检查
            else if (product.specType == (int)SpecType.Multiple || product.specType == (int)SpecType.MultSpecToSingel)
            {
                // No orderItem is passed, so the multi-spec check reads every value from the
                // product dto.
                hasEnoughStock = CheckMultiSpecInventory(product, quantity, false, null);
            }
            // 单商品库存检查：直接验证商品库存
            else
            {
                // The single-product route uses the dto's cached stockQuantity; it makes no fresh
                // lookup here.
                hasEnoughStock = CheckSingleProductStock(product.overSellFlag, product.stockQuantity, quantity, product.specId, product.name);
            }

            return hasEnoughStock;
        }

        /// <summary>
        /// 检查组合商品的子商品库存是否足够
        /// </summary>
        /// <param name="ChildProduct">子商品关联信息，包含组合商品中所有子商品</param>
        /// <param name="quantity">购买或检查的数量，用于计算子商品需求量</param>
        /// <param name="isUpdateQuantity">是否为更新数量操作，用于标识是新增商品还是更新已有商品数量</param>
        /// <param name="IsComboOptioonProduct">是否为组合项目商品，是则优先使用已配置的子商品数量</param>
        /// <returns>如果所有子商品库存充足则返回true，否则返回false</returns>
        /// <remarks>
        /// 验证逻辑：
        /// - 遍历组合商品的所有子商品，允许超卖的子商品跳过
        /// - 对于每个子商品，计算总需求量 = 子商品数量 × 组合商品购买数量
        /// - 调用CheckSingleProductStock检查子商品库存是否足够
        /// - 如果任何一个子商品库存不足，立即返回false
        /// - 检查通过后记录子商品的购物车销售数量
        /// </remarks>
        private bool CheckConcotProductStock(ChildrenContactedProductDto ChildProduct, decimal quantity, bool isUpdateQuantity = false, bool IsComboOptioonProduct = false)
        {
            // 如果不在线库存模式，跳过检查
            if (!GlobalData.Instance.IsOnline)
            {
                // In offline mode combo children are not checked.
                return true;
            }

            bool result = true;
            if (ChildProduct == null)
            {
                // A combo with no child data counts as having enough stock.
                return result;
            }
            foreach (var child in ChildProduct?.Children)
            {
                // 如果子商品允许超卖，跳过库存检查
                if (child.Product.overSellFlag == "1")
                {
                    // Only "1" skips a child; any other flag value, null included, is checked.
                    continue;
                }

                decimal perComboNum = child.Contact.SlaveNum;
                // 组合项目子商品处理修改数量时可能会有两个地方，优先使用配置的数量
                if (IsComboOptioonProduct && child.Product.ShopCardSaleNum > 0)
                {
                    // For combo option products a positive stored count overrides SlaveNum; for
                    // example, a stored 4 on a combo quantity of 3 requires 12 rather than 2 × 3.
                    perComboNum = child.Product.ShopCardSaleNum;
                }
                // Example: SlaveNum 2 with a combo quantity of 3 requires 6 units of the child
                // spec.
                decimal requiredQuantity = perComboNum * quantity;
                result = CheckSingleProductStock(child.Product.overSellFlag, child.Product.stockQuantity, requiredQuantity, child.Product.specId, child.Product.name, isUpdateQuantity);
                if (!result)
                {
                    // Checking stops at the first failing child; children already checked keep the
                    // ShopCardSaleNum written for them.
                    return result;
                }
                // The per-combo count is stored on the child; for combo option products it is read
                // back by the override above on a later call.
                child.Product.ShopCardSaleNum = perComboNum;
            }
            // This is reached only when every checked child passed, or when every child was
            // skipped as oversellable.
            return result;
        }
    }
}
