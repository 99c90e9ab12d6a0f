/*
 * Builds and maintains a point-of-sale shopping cart. It turns product records into cart lines and
 * decodes prepackaged scale barcodes into weight and price. Time-priced and optional-combo
 * products go through modal views in the MaskHost region, and order totals are recomputed. Cart
 * state lives in ShoppingCartViewModel and SelectGoodsViewModel, which Init resolves from the
 * container; they must exist before totals or member pricing are touched. Most add paths end in
 * AddProductInternal, and dialogs return their results through Action callbacks passed as
 * navigation parameters. Member-price discounts rewrite a line's discount list and push the whole
 * cart, serialized to JSON, to the app order service, while CalcOrderPrice publishes the amount
 * due through UpdatePayAmountEvent.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Common.Share;
using Cashier.Common.Validation;
using Cashier.Core;
using Cashier.Core.Event;
using Cashier.Core.Model;
using Cashier.Dtos.Order;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Global;
using Cashier.Interfaces;
using Cashier.Main.Extens;
using Cashier.Main.Mask;
using Cashier.Main.Models;
using Cashier.Main.ViewModels;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.Views;
using Cashier.Main.Views.Goods;
using Cashier.Model.Home;
using Cashier.Model.ViewBindable;
using Cashier.Service.Interface;
using Cashier.Service.Singleton;
using Cashier.UIPro;
using Cashier.UIPro.Prompt;
using HardwareDevice.BarcodeScale;
using HardwareDevice.Common.Enums;
using HardwareDevice.Enums;
using HardwareDevice.Model;
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using Infrastructure.Product;
using Member.Share;
using Member.Share.Models;
using Newtonsoft.Json;
using NLog;
using Order.Core.Interfaces;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Product.Core.Interfaces;
using Scales.Share;
using Shared.Util.Helper;




namespace Cashier.Main.Business;

public partial class ShoppingCartService
{
    private readonly ILogger _logger = LogManager.GetCurrentClassLogger();
    public Dictionary<long, decimal> SaleOrderProductCount = new();
    private readonly IProductService _productService;
    /// <summary>
    /// Both view models stay null until Init resolves them, so ShopCartOrder, CalcOrderPrice and
    /// the member-price push all depend on Init having run first.
    /// </summary>
    private ShoppingCartViewModel _shoppingCart;
    private SelectGoodsViewModel _selectGoods;
    private readonly IProductStockService _productStockService;
    private readonly IContainerProvider _containerProvider;
    private readonly IEventAggregator _eventAggregator;
    private readonly IPromotionService _promotionService;
    private readonly IDispatcherService _dispatcherService;
    private readonly NavManager _navManager;
    /// <summary>
    /// Static, so this flag is shared by every instance of the service rather than held per cart.
    /// </summary>
    internal static bool PendingIotPromotionEndedAlert = false;
    private Dictionary<string, ProductGroupVoucherData> voucherProductDic = new();
    private CancellationTokenSource cts;
    private readonly object _ctsLock = new();
    /// <summary>
    /// Created with three free slots and a maximum of three, so at most three callers can hold it
    /// at the same time.
    /// </summary>
    private readonly SemaphoreSlim _semaphore = new(3, 3);

    /// <summary>
    /// Yields null before Init has resolved the cart view model, so callers must not dereference it
    /// earlier.
    /// </summary>
    public ShoppingCartOrder ShopCartOrder => _shoppingCart?.ShopCartOrder;

    public ShoppingCartService(IProductService productService, IProductStockService productStockService, IContainerProvider containerProvider, NavManager navManager, IEventAggregator eventAggregator, IPromotionService promotionService, IDispatcherService dispatcherService)
    {
        _dispatcherService = dispatcherService;
        _promotionService = promotionService;
        _eventAggregator = eventAggregator;
        _navManager = navManager;
        _productStockService = productStockService;
        _productService = productService;
        _containerProvider = containerProvider;
        // InitEvent runs on every construction, and its guard is what stops the work from being
        // repeated.
        InitEvent();
    }

    public void InitEvent()
    {
        // 使用静态变量保证不会重复初始化
        if (isInit) return;
        // On the first call the body only sets the flag, and every later call returns at the guard
        // above.
        isInit = true;
    }

    /// <summary>
    /// Applies the member price to one line as a single MemberPrice discount, then resyncs the
    /// whole cart with the order service. Each guard returns without changing the item, so manual
    /// prices, non-members, members without active rights and voucher-verified lines keep their
    /// current amounts.
    /// </summary>
    private void AddVipPriceDiscount(ShoppingCartItem item, bool isChangeQuantity = false)
    {
        if (item == null) return;
        if (item.IsManualPrice) return;
        //非会员返回
        if (MemberManager.Instance.GetMember() == null || MemberManager.Instance.IsUseMemberRight == false) return;
        //券核销商品不计算
        if (!string.IsNullOrEmpty(item.VerifyNo)) return;
        // These two barcodes are excluded from member pricing outright.
        if (item.BarCode is "999998" or "999999")
            return;
        // A quantity change skips this check, so an existing MemberPrice entry is recomputed for
        // the new quantity instead of being kept as is.
        if (isChangeQuantity == false)
        {
            if (item.DiscountList.IsNotNullAndEmpty() && item.DiscountList.Any(x => x.ActivityType == (int)ActivityType.MemberPrice))
            {
                return;
            }
        }
        if (item.VipPrice.HasValue == false) return;
        // No discount when the member price is not below the unit price, e.g. unit 8.00 with
        // member price 8.00 or higher.
        if (item.ProdUnitAmt <= item.VipPrice.Value) return;
        item.IsShowMemberPrice = true;
        item.IsShowOriPrice = true;
        // Example: unit 10.00, member price 8.50 and quantity 3 give a discount of 1.50 × 3 =
        // 4.50.
        item.ProdSubtotalDiscAmt = (item.ProdUnitAmt - item.VipPrice.Value) * item.SaleQuantity;
        item.ProdSubtotalDiscAmt = item.ProdSubtotalDiscAmt.Round2Money();
        // The list is replaced, not appended to, so any earlier discount entries on this line,
        // such as a group coupon entry, are dropped.
        item.DiscountList = new List<SymeDorOrderDiscountDto>()
        {
            new()
            {
                ActivityType = (int)ActivityType.MemberPrice,
                DiscountMode = (int)ActivityDiscountMode.卡券,
                DiscountType = (int)ActivityDiscountType.特价,
                DiscAmt = item.ProdSubtotalDiscAmt,
                DiscType = (int)DiscountType.整单优惠,
                PayDisc = (int)PayDiscountType.不分摊,
                SubtotalDisc = (int)SubTotalDiscountType.支持优惠,
                LabelType = (int)LabelType.销售会员价,
                CreateTime = DateTime.Now.DateToString()
            }
        };
        // Continuing the example, a sales amount of 30.00 leaves a subtotal of 30.00 − 4.50 =
        // 25.50.
        item.ProdSubtotalAmt = item.ProdSalesAmt - item.ProdSubtotalDiscAmt;
        var appOrderService = _containerProvider.Resolve<IAppOrderService>();
        // Serializes every cart line, not just this one, so the order service receives the full
        // cart. ShopCartOrder must be non-null here, which needs Init to have run.
        var shoppingCartItems = JsonConvert.SerializeObject(ShopCartOrder.ShoppingCartItems);
        _logger.Info("添加会员价优惠-调用购物车商品转订单");
        appOrderService.AddOrUpdateProductToOrder(shoppingCartItems, ShopCartOrder.CurOrderQuatity, ShopCartOrder.Remark, PayConfig.Instance.IsPay);
    }

    /// <summary>
    /// Lazily resolves both view models from the container. Repeated calls keep the instances
    /// already held.
    /// </summary>
    public void Init()
    {
        if (_shoppingCart == null)
        {
            _shoppingCart = _containerProvider.Resolve<ShoppingCartViewModel>();
        }

        if (_selectGoods == null)
        {
            _selectGoods = _containerProvider.Resolve<SelectGoodsViewModel>();
        }
    }

    /// <summary>
    /// Maps a product record onto a fresh cart line and computes its starting amounts before any
    /// discount. Child products are built by recursing through AddChildProduct, so nested combos
    /// become nested child lists.
    /// </summary>
    public ShoppingCartItem Trans2ShoppingCartItem(PosProductModelDto posProduct, decimal quantity)
    {
        ShoppingCartItem cartItem = new ShoppingCartItem();
        cartItem.BarCode = posProduct.barCode;
        cartItem.CategoryId = posProduct.categoryId;
        cartItem.CategoryName = posProduct.categoryName;
        cartItem.CreateDate = DateTime.Now.ToDateTimeString();
        cartItem.CreateUser = Global.UserInfo.userId;
        cartItem.ProductId = posProduct.id;
        cartItem.ProductImgUrl = posProduct.storageAddress;
        cartItem.LoaclImageUrl = posProduct.localAddress;
        // Lines without a local image fall back to a packaged default icon.
        if (string.IsNullOrEmpty(cartItem.LoaclImageUrl))
        {
            cartItem.LoaclImageUrl = "pack://application:,,,/Cashier;component/Images/Goods/pIcon.png";
        }

        cartItem.ProductName = posProduct.name;
        // Each conversion gets a new 32-hex-digit identifier, so converting the same product twice
        // yields two distinct lines.
        cartItem.ProductSaleNo = Guid.NewGuid().ToString("N");
        cartItem.ProductType = posProduct.ptype;
        cartItem.slaveProductType = posProduct.slaveProductType;
        cartItem.ProdUnitAmt = posProduct.salePrice; //市场价 等于售价（无会员价）
        cartItem.VerifyNo = posProduct.VerifyNo;
        cartItem.CouponName = posProduct.CouponName;
        cartItem.ProductTag = posProduct.ProductTag;
        cartItem.PurchasePrice = posProduct.purPrice;
        cartItem.VipPrice = posProduct.vipPrice;
        cartItem.ShowName = posProduct.showName;
        cartItem.ProdPrice = posProduct.salePrice;
        cartItem.SubNo = posProduct.subNo;
        cartItem.PriceVolatile = posProduct.TimePriceFlag ? 1 : 0;
        cartItem.SpecId = posProduct.specId;
        cartItem.SpecName = posProduct.specName;
        cartItem.UnitId = posProduct.unitId;
        cartItem.UnitName = posProduct.puName;
        cartItem.WeightWay = posProduct.weightWay;
        cartItem.SpecType = posProduct.specType;
        cartItem.StockQuantity = posProduct.stockQuantity;
        cartItem.PackageType = posProduct.packageType;
        cartItem.MasterInvQuantity = posProduct.MasterInvQuantity;
        cartItem.MasterId = posProduct.MasterId;
        cartItem.MasterSpecId = posProduct.MasterSpecId;
        cartItem.MasterOverSellFlag = posProduct.MasterOverSellFlag;
        cartItem.MasterPuName = posProduct.MasterPuName;
        cartItem.OverSellFlag = posProduct.overSellFlag;
        cartItem.ChildProduct = posProduct.ChildProduct; //组合父商品子商品
        cartItem.Tare = posProduct.Tare;
        cartItem.TareUnitId = posProduct.TareUnitId;
        cartItem.TareNotDeductedWeight = posProduct.TareNotDeductedWeight;
        // A zero quantity becomes 1; any other value, negative included, is kept as given.
        cartItem.SaleQuantity = quantity == 0 ? 1 : quantity;
        cartItem.BrandId = posProduct.brandId;
        // Recalculate supplies the display quantity, weight unit, final price and the Quantity
        // used later to scale child products.
        var convertUnitMode = cartItem.Recalculate();
        cartItem.ShowQuantity = convertUnitMode.ShowQuantity;
        cartItem.ShowWeightUnitName = convertUnitMode.ShowWeightUnitName;
        cartItem.FinalPrice = convertUnitMode.FinalPrice;
        cartItem.Quantity = convertUnitMode.Quantity;
        cartItem.ShowTareNotDeductedWeight = convertUnitMode.ShowTareNotDeductedWeight;
        // Example: unit amount 12.00 × quantity 2 gives an original subtotal of 24.00.
        cartItem.OriginalSubtotalAmt = (cartItem.SaleQuantity * cartItem.ProdUnitAmt).Round2Money();


        // RaiseMoney is added on top of the original subtotal, e.g. 24.00 + 3.00 = 27.00.
        cartItem.ProdSalesAmt = cartItem.OriginalSubtotalAmt + posProduct.RaiseMoney;
        // With a raise, the per-unit price is recomputed from the sales amount, e.g. 27.00 / 2 =
        // 13.50. Without one it equals the unit amount.
        cartItem.ProdPrice = posProduct.RaiseMoney == 0
            ? cartItem.ProdUnitAmt
            : (cartItem.ProdSalesAmt / cartItem.SaleQuantity).Round2Money();
        // The subtotal starts equal to the sales amount; the group coupon entry below does not
        // reduce it here.
        cartItem.ProdSubtotalAmt = cartItem.ProdSalesAmt;
        cartItem.groupRule = cartItem.groupRule;
        cartItem.IsComboOptioonProduct = posProduct.IsComboOptioonProduct;
        // Lines with ptype 2 start expanded, but voucher-verified lines are always collapsed.
        cartItem.IsExpand = posProduct.ptype == 2;
        if (!string.IsNullOrEmpty(cartItem.VerifyNo))
        {
            cartItem.IsExpand = false;
        }
        cartItem.ProductSaleType = (int)ProductSaleType.主商品;
        //添加成组价优惠
        if (posProduct.GroupCouponMoney > 0)
        {
            // A positive GroupCouponMoney records a coupon discount tied to the voucher number and
            // coupon name. It is the only entry in the new list.
            cartItem.DiscountList = new List<SymeDorOrderDiscountDto>()
            {
                new()
                {
                    ActivityType = (int)ActivityType.券,
                    DiscountMode = (int)ActivityDiscountMode.卡券,
                    DiscountType = (int)ActivityDiscountType.特价,
                    ActivityNumber = posProduct.VerifyNo,
                    ActivityName = posProduct.CouponName,
                    DiscType = (int)DiscountType.指定商品位置优惠,
                    PayDisc = (int)PayDiscountType.分摊,
                    SubtotalDisc = (int)SubTotalDiscountType.不支持优惠,
                    DiscAmt = posProduct.GroupCouponMoney,
                    CreateTime = DateTime.Now.DateToString()
                }
            };
        }
        // The check is on the cart item's ChildProduct, which was just copied from the product
        // record, so both refer to the same child data.
        if (cartItem.ChildProduct != null)
        {
            AddChildProduct(cartItem, posProduct.ChildProduct, posProduct.IsComboOptioonProduct);
        }

        return cartItem;
    }

    /// <summary>
    /// Builds a child line for each child product and replaces any existing child list. Nothing
    /// happens when Children is null or empty.
    /// </summary>
    private void AddChildProduct(ShoppingCartItem cartItem, ChildrenContactedProductDto childProduct,
        bool IsComboOptioonProduct)
    {
        if (childProduct.Children != null && childProduct.Children.Any())
        {
            cartItem.ShoppingCartComboChildProduct = new List<ShoppingCartItem>();
            foreach (var child in childProduct.Children)
            {
                // Child quantity scales with the parent's recalculated Quantity. Example: SlaveNum
                // 2 with a parent Quantity of 3 gives 6. Optional combos use the child's
                // ShopCardSaleNum instead, and a product that works out to 0 becomes 1 inside
                // Trans2ShoppingCartItem.
                var quantity = IsComboOptioonProduct
                    ? child.Product.ShopCardSaleNum * cartItem.Quantity
                    : child.Contact.SlaveNum * cartItem.Quantity;
                // Recursion here means a child with its own ChildProduct gets its own nested child
                // list.
                var childCartItem = Trans2ShoppingCartItem(child.Product, quantity);
                // All amount fields are zeroed so child lines carry no price and the parent line's
                // amounts cover the combo.
                childCartItem.ProdPrice = 0;
                childCartItem.ProdUnitAmt = 0;
                childCartItem.ProdSalesAmt = 0;
                childCartItem.ProdPaidAmt = 0;
                childCartItem.OriginalSubtotalAmt = 0;
                childCartItem.ProdSubtotalAmt = 0;
                childCartItem.ProductSaleType = (int)ProductSaleType.关联商品;
                childCartItem.DefaultQuantity = child.Contact.SlaveNum;
                childCartItem.ChildProductSelectCount = child.Product.ChildProductSelectCount;
                childCartItem.ShopCardSaleNum = child.Product.ShopCardSaleNum;
                childCartItem.IsComboOptioonProduct = IsComboOptioonProduct;
                cartItem.ShoppingCartComboChildProduct.Add(childCartItem);
            }
        }
    }

    /// <summary>
    /// Decodes a prepackaged scale barcode into a weight and, where the code carries one, a sale
    /// price, then adds the line. posProduct.salePrice is overwritten in place for price-bearing
    /// codes, while the list price captured beforehand is passed on as the original price.
    /// </summary>
    public void AddPackagedOrderItem(PosProductModelDto posProduct, BarCodeProductItem packagedCode)
    {
        // Scale rules come from the barcode scale manager singleton, and a missing rule set makes
        // the method return without adding anything.
        BarcodeScaleRule scaleRule = BarcodeScaleManager.Instance.ScaleRules;
        // 校验
        if (posProduct is null || packagedCode is null || scaleRule is null)
        {
            return;
        }

        decimal price = 0;
        decimal weight = 1;
        decimal originalPrice = posProduct.salePrice;
        // Weight defaults to 1 and price to 0, so a branch that sets neither leaves those values
        // in place.
        switch (scaleRule.BarCodeTypeNew)
        {
            // 校验位增值方式13位金额码
            case BarCodeType.EAN13_PRICE:

                // 此时校验位表示金额（付款金额）
                price = packagedCode.Price.FenToYuan();
                // A zero amount in the code is rejected with the given message before any weight
                // is derived.
                Assert.True(price > 0, "包装码中的金额为0，不允许销售。请检查包装码是否正确");
                // 反算获取重量
                weight = PriceHelper.RoundQuantity(price / posProduct.salePrice);
                if (posProduct.WeightWayEnum == ProductWeightWay.克)
                {
                    // For gram-weighed products the derived figure is divided by 1000 and then
                    // passed through GetCountProductWeight with the rule's CountDigits.
                    weight = NumberUtil.GetCountProductWeight(weight / 1000, scaleRule.CountDigits);
                }

                if (_logger.IsTraceEnabled)
                {
                    _logger.Trace($"当前是13位金额码预包装商品，原价：{originalPrice}，反算得到重量：{weight}");
                }
                break;
            case BarCodeType.EAN13_WEIGHT:
                // 计重商品
                if (posProduct.WeightWayEnum != ProductWeightWay.克)
                {
                    // For non-gram products the raw weight is scaled by the ratio from the
                    // kilogram description to the product's unit name.
                    weight = packagedCode.Weight;
                    weight *= EnumExtensions.GetDescription(ScaleUnit.公斤).GetRatio(posProduct.puName);
                }
                else
                {
                    weight = NumberUtil.GetCountProductWeight(packagedCode.Weight, scaleRule.CountDigits);
                }

                Assert.True(weight > 0, "包装码中的重量为0，不允许销售。请检查包装码是否正确");
                break;
            case BarCodeType.EAN18_WEIGHT_PRICE:
            case BarCodeType.EAN18_PRICE_WEIGHT:
                // Weight handling matches the EAN13 weight case, but no zero-weight check follows
                // here.
                if (posProduct.WeightWayEnum != ProductWeightWay.克)
                {
                    weight = packagedCode.Weight;
                    weight *= EnumExtensions.GetDescription(ScaleUnit.公斤).GetRatio(posProduct.puName);
                }
                else
                {
                    weight = NumberUtil.GetCountProductWeight(packagedCode.Weight, scaleRule.CountDigits);
                }

                // A unit-price code sets the sale price directly via UnitConvert. Otherwise the
                // code holds a total, and the unit price is total divided by weight, e.g. 12.00 /
                // 0.5 = 24.00.
                if (packagedCode.PriceType == PriceType.UnitPrice)
                {
                    UnitConvert(posProduct, packagedCode);
                }
                else
                {
                    price = packagedCode.Price.FenToYuan();
                    posProduct.salePrice = PriceHelper.RoundPrice(price / weight);
                }

                _logger.Trace($"当前是18位金额码预包装商品，获取到单价为：{posProduct.salePrice}，原价：{originalPrice}，反算得到重量：{weight}");
                break;
            case BarCodeType.BarCode20:
                // The raw weight is read first; the gram branch then recomputes it from the same
                // raw value with CountDigits.
                weight = packagedCode.Weight;
                if (posProduct.WeightWayEnum != ProductWeightWay.克)
                {
                    weight *= EnumExtensions.GetDescription(ScaleUnit.公斤).GetRatio(posProduct.puName);
                }
                else
                {
                    weight = NumberUtil.GetCountProductWeight(packagedCode.Weight, scaleRule.CountDigits);
                }

                if (packagedCode.PriceType == PriceType.UnitPrice)
                {
                    UnitConvert(posProduct, packagedCode);
                }
                else
                {
                    price = packagedCode.Price.FenToYuan();
                    posProduct.salePrice = PriceHelper.RoundPrice(price / weight);
                }

                break;
            default:
                // Any barcode type not listed above throws a ServiceException instead of adding
                // the line.
                throw new ServiceException("预包装码类型错误");
        }

        _logger.Info("添加预包装商品，商品名称{0}，规格id{1}", posProduct.name, posProduct.specId);
        // The trailing true and the decoded barcode are passed only on this path; other add paths
        // call the shorter overloads.
        AddProductInternal(posProduct, weight, originalPrice, packagedCode, true);
    }

    /// <summary>
    /// Sets the product's sale price from the unit price carried in a barcode.
    /// </summary>
    private void UnitConvert(PosProductModelDto posProduct, BarCodeProductItem packagedCode)
    {
        if (posProduct.puName != ScaleUnit.公斤.GetDescription())
        {
            // For units other than kilogram, the per-kilogram price is divided by the
            // kilogram-to-unit ratio. Example: if GetRatio returns 2, 30.00 becomes 15.00. This
            // branch does not go through RoundPrice, unlike the kilogram branch.
            posProduct.salePrice = packagedCode.Price.FenToYuan() / ScaleUnit.公斤.GetDescription().GetRatio(posProduct.puName);
        }
        else
        {
            posProduct.salePrice = PriceHelper.RoundPrice(packagedCode.Price.FenToYuan());
        }
    }

    /// <summary>
    /// 添加临时商品 
    /// </summary>
    /// <param name="posProduct"></param>
    /// <param name="price"></param>
    /// <param name="weight"></param>
    public void AddNoBarCodeProduct(PosProductModelDto posProduct, decimal price, decimal weight = 0.000M)
    {
        // The entered price replaces the product's sale price on the passed object itself, so the
        // caller sees the change.
        posProduct.salePrice = price;
        _logger.Info("添加临时商品，商品名称{0}，规格id{1}", posProduct.name, posProduct.specId);
        // Passes -1.0M as the original price, as the time-price, combo and voucher paths also do.
        AddProductInternal(posProduct, weight, -1.0M);
    }

    /// <summary>
    /// Dispatches a scanned or picked product to the right add path.
    /// </summary>
    public void AddProduct(PosProductModelDto posProduct, decimal weight = 0.000M,
        WeightStatusNew status = WeightStatusNew.Stable)
    {
        //如果是券 的流水号 则走正常流程
        if(!string.IsNullOrEmpty(posProduct.VerifyNo))
        {
            // Voucher-verified products skip time-price and combo handling and are added directly.
            _logger.Info("添加券核销商品，商品名称{0}，规格id{1}，劵核销流水号{2}", posProduct.name, posProduct.specId, posProduct.VerifyNo);
            AddProductInternal(posProduct, weight, -1.0M);
            return;
        }
        // Time-priced and optional-combo products open a modal view whose callback adds the line
        // later.
        if (posProduct.TimePriceFlag)
        {
            AddTimePriceProduct(posProduct, weight, status);
        }
        else if (posProduct.IsComboOptioonProduct)
        {
            //组合可选商品
            AddComboOptionProduct(posProduct, weight, status);
        }
        // Reached on every non-voucher path, including after either branch above, since there is
        // no else and no return before it.
        AddNotTimePriceProduct(posProduct, weight, status);
    }



    /// <summary>
    /// Recomputes order quantity and amounts from the cart lines and publishes the amount due.
    /// </summary>
    public void CalcOrderPrice()
    {
        if (_shoppingCart.ShoppingCartItems.IsNullOrEmpty())
        {
            // An empty cart has its fields zeroed, but execution continues, and the sums below
            // then also come out as 0.
            _shoppingCart.ShopCartOrder.CurOrderQuatity = 0;
            _shoppingCart.ShopCartOrder.IsShowOriAmount = false;
            _shoppingCart.ShopCartOrder.CurOrderReceivableamount = 0;
            _shoppingCart.ShopCartOrder.CurOrderOriAmount = 0;
        }

        // Each line's Quantity is truncated to int before summing, so a weighed 0.65 counts as 0
        // and 2.7 counts as 2.
        _shoppingCart.ShopCartOrder.CurOrderQuatity =
            _shoppingCart.ShoppingCartItems.Sum(x => (int)x.Quantity);
        _shoppingCart.ShopCartOrder.CurOrderReceivableamount = _shoppingCart.ShoppingCartItems.Sum(x => x.ProdSubtotalAmt);
        _shoppingCart.ShopCartOrder.CurOrderOriAmount = _shoppingCart.ShoppingCartItems.Sum(x => x.ProdSalesAmt);
        // IoT preferential amounts are subtracted only from the published value, not from the
        // stored receivable. Example: receivable 50.00 with 5.00 IoT gives 45.00 published.
        var iotPreferentialAmont = _shoppingCart.OrderPreferentialVM.PreferentialItems.Where(a => a.ActivityType == Common.Enums.ActivityType.IOT).Sum(a => a.Money);
        ((PubSubEvent<decimal>)_eventAggregator.GetEvent<UpdatePayAmountEvent>()).Publish(_shoppingCart.ShopCartOrder.CurOrderReceivableamount - iotPreferentialAmont);
    }

    private void AddTimePriceProduct(PosProductModelDto posProduct, decimal weight = 0.000M,
        WeightStatusNew status = WeightStatusNew.Stable)
    {
        // Opens the price-entry view for a time-priced product; the actual add happens in that
        // view's callback.
        if (posProduct is null || !posProduct.TimePriceFlag)
            return;
        ProductWeightWay weightWay = ProductWeightWay.计件;
        // Undefined weighWay values fall back to per-piece handling.
        if (Enum.IsDefined(typeof(ProductWeightWay), posProduct.weightWay))
        {
            weightWay = (ProductWeightWay)posProduct.weightWay;
        }
        switch (weightWay)
        {
            case ProductWeightWay.Genaral:
            case ProductWeightWay.计件:
                ShowVolatileWindow(posProduct);
                break;
            case ProductWeightWay.Weight:
                // Blocks only an unstable reading with a positive weight. A stable reading, or any
                // reading of zero or less, proceeds to the price view.
                if (!(status == WeightStatusNew.Stable || weight <= 0))
                {
                    Toast.Show("重量不稳定");
                    return;
                }
                ShowVolatileWindow(posProduct);
                break;
            case ProductWeightWay.克:
                ShowVolatileWindow(posProduct);
                break;
        }
    }

    /// <summary>
    /// Opens the price-entry view in MaskHost with the product and a callback. The callback closes
    /// the view and, when it gets a window, adds the product at the price and quantity entered
    /// there.
    /// </summary>
    private void ShowVolatileWindow(PosProductModelDto posProduct)
    {
        var navigationParameters = new NavigationParameters();
        navigationParameters.Add("Product", posProduct);
        Action<PriceVolatileView> action = (priceVolatileWindow) =>
        {
            _navManager.CloseNavMaskHostRegion("MaskHost", nameof(PriceVolatileView), true);
            if (priceVolatileWindow != null)
            {
                // The entered price is written onto the window's product object, which is the one
                // passed on to AddProductInternal.
                priceVolatileWindow._product.salePrice = priceVolatileWindow.VolatileSalePrice;
                // Entered quantity is converted from the configured weighing unit to the product's
                // unit. Example: 1.5 with a ratio of 2 gives 3.
                decimal weight = priceVolatileWindow.VolatileQuantity * Infrastructure.Global.GlobalObject.SaleConfig.WeighUnitTypeNew
                   .GetRatio(priceVolatileWindow._product.puName);
                _logger.Info("添加时价商品，商品名称{0}，规格id{1}", posProduct.name, posProduct.specId);
                AddProductInternal(priceVolatileWindow._product, weight, -1.0M);
            }
        };
        navigationParameters.Add("Action", action);
        _navManager.RequestNavigate<PriceVolatileView>("MaskHost", navigationParameters, true);
    }

    #region 组合可选项
    /// <summary>
    /// 添加可选子商品
    /// </summary>
    /// <param name="posProduct"></param>
    private void AddComboOptionProduct(PosProductModelDto posProduct, decimal weight = 0.000M,
        WeightStatusNew status = WeightStatusNew.Stable)
    {
        // Shows the option-selection view for an optional combo product; InitOptionalProducts
        // returning null cancels it.
        if (posProduct is null || !posProduct.IsComboOptioonProduct)
            return;
        var optionalProducts = InitOptionalProducts(posProduct);
        if (optionalProducts == null)
            return;
        if (posProduct.ChildProduct?.Children is not null)
        {
            if (posProduct.ChildProduct?.Children.Count > 0)
            {
                _logger.Info("添加组合可选商品，商品名称{0}，规格id{1}", posProduct.name, posProduct.specId);
                // This add happens before the option view opens and whatever its result, with
                // quantity 1 and only when the product has at least one child.
                AddProductInternal(posProduct, 1, -1.0M);
            }
        }
        var navigationParameters = new NavigationParameters();
        navigationParameters.Add("Product", posProduct);
        navigationParameters.Add(nameof(optionalProducts), optionalProducts);
        // On confirm, the selected options are turned into a product via GetProductModelDto and
        // added with quantity 1. On cancel the view is only closed.
        Action<bool> action = (result) =>
        {
            _navManager.CloseMask("MaskHost");
            if (result)
            {
                //添加可选子商品
                var product = GetProductModelDto(posProduct, optionalProducts);
                if (product is null)
                    return;
                _logger.Info("添加组合子商品，商品名称{0}，规格id{1}", posProduct.name, posProduct.specId);
                AddProductInternal(product, 1, -1.0M);
            }
        };
        navigationParameters.Add("Action", action);

        _navManager.RequestNavigate<OptionProductsView>("MaskHost", navigationParameters, true);
    }

    /// <summary>
    /// 编辑组合商品
    /// </summary>
    /// <param name="product"></param>
    /// <param name="cartItem"></param>
    private async void EditChildProducts(PosProductModelDto product, ShoppingCartItem cartItem)
    {
        // Stock is checked for the line's current sale quantity before anything changes. Being
        // async void, the caller cannot await it or catch its exceptions.
        if (!await CheckProductStock(product, cartItem.SaleQuantity))
        {
            Toast.Show("库存不足");
            return;
        }
        var parentProduct = Trans2ShoppingCartItem(product, cartItem.SaleQuantity);
        // Only the rebuilt child list is copied over, so the existing line keeps its sale number,
        // quantity, amounts and discounts.
        cartItem.ShoppingCartComboChildProduct = parentProduct.ShoppingCartComboChildProduct;
        cartItem.Recalculate();
        RefreshShoppingCartItem(true);
    }
    #endregion

    /// <summary>
    /// 编辑组合可选商品
    /// </summary>
    /// <param name="cartItem"></param>
    public void EditComboOptionProduct(ShoppingCartItem cartItem)
    {
        if (cartItem is null || !cartItem.IsComboOptioonProduct)
            return;
        var navigationParameters = new NavigationParameters();
        // The product is reloaded by the line's spec id, with 0 used when the id cannot be
        // converted. A null result or a failing SetSubProduct ends the edit without opening the
        // view.
        var product = _productService.GetProductBySpec(cartItem.SpecId.ToLong(0), Pos.Instance.Data.ProductShowInfo.IsShowProductSpec);
        if (product is null || !_shoppingCart.SetSubProduct(product))
            return;
        var optionalProducts = InitOptionalProducts(product);
        if (optionalProducts == null)
            return;
        navigationParameters.Add("Product", product);
        navigationParameters.Add(nameof(optionalProducts), optionalProducts);
        // The existing cart line is passed along so the option view can work with the line being
        // edited.
        navigationParameters.Add("CartItem", cartItem);
        Action<bool> action = (result) =>
        {
            _navManager.CloseMask("MaskHost");
            if (result)
            {
                //添加可选子商品
                var productModel = GetProductModelDto(product, optionalProducts);
                if (productModel is null)
                    return;
                // On confirm, the new selections replace the line's child products through
                // EditChildProducts. Cancelling leaves the line unchanged.
                EditChildProducts(productModel, cartItem);
            }
        };
        navigationParameters.Add("Action", action);
        _navManager.RequestNavigate<OptionProductsView>("MaskHost", navigationParameters, true);
    }

    /// <summary>
    /// 查询智能促销配置：促销设置开关、返现安全模式、返现是否可与积分同用（同步下来的系统设置）
    /// </summary>
    public Task<(bool enablePromoSetting, bool cashBackSafeMode, bool allowCashBackWithPoints)> QueryActivityConfigAsync()
    {
        // Runs on the thread pool and creates a new settings service on each call.
        return Task.Run(() =>
        {
            var settingService = new Cashier.Service.Sys.Setting.SystemSettingService();
            // Tuple order follows the declared result names: promotion setting switch, cashback
            // safe mode, then cashback with points.
            return (settingService.GetConfigValue("promotion_enable_setting").ToBoolean(),
                settingService.GetConfigValue("promotion_cashback_safe_mode").ToBoolean(),
                settingService.GetConfigValue("promotion_cashback_with_points").ToBoolean());
        });
    }
}
