/*
 * Runs the group-buy coupon redemption screen that opens in a mask host. OnNavigatedTo takes the
 * queried coupon from the navigation parameters, fills the bindable display fields and resets the
 * use count. The submit command then branches on the coupon type. Cash vouchers are checked
 * against the payable amount, the pending amount and the cart's product scope, then redeemed, and
 * each resulting record goes to the pay command manager. Other coupons have their bound products
 * checked against local products for listing status and stock. They may pass through a
 * combo-option picker, and are then redeemed with one product list added to the cart per use.
 * Redeemed records are cached on the shopping cart service and also kept in a private list, which
 * an aggregated event reads later to push them into payment.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;
using Cashier.ApplicationLayer.Models.Coupon.Response;
using Cashier.Common.Base;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Toast;
using Cashier.Core.Event;
using Cashier.Interfaces.GroupBuy;
using Cashier.Interfaces.Pay;
using Cashier.Main.Business;
using Cashier.Main.Mask;
using Cashier.Main.Models;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Views;
using Cashier.Main.Views.Goods;
using Cashier.Main.Views.Pay.GroupBuy;
using Cashier.Model.Pay;
using Cashier.Model.Product.Item;
using Cashier.Model.ViewBindable;
using Cashier.Service.GroupBuy;
using Cashier.Service.Pay.Coupon;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using Infrastructure.Product;
using Order.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Toast = Cashier.UIPro.Prompt.Toast;
using IconTypeEnum = Cashier.UIPro.Prompt.IconTypeEnum;

namespace Cashier.Main.ViewModels.Pay.GroupBuy
{
	/// <summary>
	/// 团购验券
	/// </summary>
	public class CheckGroupVoucherViewModel : MiveDorViewModelBase, INavigationAware
    {
       
        #region 全局依赖注入

        /// <summary>
        /// Injected services. ShoppingCartService is used through this field, but some paths
        /// resolve it again from the container.
        /// </summary>
        private readonly NavManager _navManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IContainerProvider _containerProvider;
        private readonly ShoppingCartService _shoppingCartService;
        private readonly CouponService _couponService;
        private readonly IProductService _productService;
        private readonly PayCommandManager _payCommandManager;
        private readonly Interfaces.Pay.IAmountCalculator _amountCalculator;
        private readonly IAppOrderService _appOrderService;
        private readonly IDialogService _dialogService;
        private readonly GroupBuyService _groupBuyService;
        private readonly ICouponUsageChecker _couponUsageChecker;
        #endregion
        #region Prop

        private UserControl _couponContent;

        /// <summary>
        /// Verification records from the latest successful CouponUse. Each CouponUse clears the
        /// list first, and AddGroupVoucherOrderFlow searches it by VerifyNo.
        /// </summary>
        private List<GroupVoucherInfo> _payVoucherLst = new();
        public UserControl CouponContent
        {
            get => _couponContent;
            set
            {
                if (Equals(_couponContent, value))
                {
                    return;
                }
                _couponContent = value;
                OnPropertyChanged(nameof(CouponContent));
            }
        }

        DelegateCommand _UseAllCommand;

        /// <summary>
        /// 全部
        /// </summary>
        public DelegateCommand UseAllCommand
        {
            get => _UseAllCommand;
            set
            {
                if (Equals(_UseAllCommand, value))
                {
                    return;
                }
                _UseAllCommand = value;
                OnPropertyChanged(nameof(UseAllCommand));
            }
        }
        DelegateCommand _CloseCommand;

        /// <summary>
        /// 关闭
        /// </summary>
        public DelegateCommand CloseCommand
        {
            get => _CloseCommand;
            set
            {
                if (Equals(_CloseCommand, value))
                {
                    return;
                }
                _CloseCommand = value;
                OnPropertyChanged(nameof(CloseCommand));
            }
        }

        DelegateCommand _ReduceCountCommand;

        /// <summary>
        /// 减少核销数量
        /// </summary>
        public DelegateCommand ReduceCountCommand
        {
            get => _ReduceCountCommand;
            set
            {
                if (Equals(_ReduceCountCommand, value))
                {
                    return;
                }
                _ReduceCountCommand = value;
                OnPropertyChanged(nameof(ReduceCountCommand));
            }
        }

        DelegateCommand _AddCountCommand;

        /// <summary>
        /// 增加核销数量
        /// </summary>
        public DelegateCommand AddCountCommand
        {
            get => _AddCountCommand;
            set
            {
                if (Equals(_AddCountCommand, value))
                {
                    return;
                }
                _AddCountCommand = value;
                OnPropertyChanged(nameof(AddCountCommand));
            }
        }

        DelegateCommand _RevalidateCommand;

        /// <summary>
        /// 重新验证
        /// </summary>
        public DelegateCommand RevalidateCommand
        {
            get => _RevalidateCommand;
            set
            {
                if (Equals(_RevalidateCommand, value))
                {
                    return;
                }
                _RevalidateCommand = value;
                OnPropertyChanged(nameof(RevalidateCommand));
            }
        }

        /// <summary>
        /// Async command for the confirm button. SubmitMethod picks the voucher path or the product
        /// path from CouponData.CouponType.
        /// </summary>
        DelegateCommandAsync _SubmitCommand;

        /// <summary>
        /// 核销 并且加购
        /// </summary>
        public DelegateCommandAsync SubmitCommand
        {
            get => _SubmitCommand;
            set
            {
                if (Equals(_SubmitCommand, value))
                {
                    return;
                }
                _SubmitCommand = value;
                OnPropertyChanged(nameof(SubmitCommand));
            }
        }

        DelegateCommand _SelectProductCommand;

        /// <summary>
        /// 选择商品
        /// </summary>
        public DelegateCommand SelectProductCommand
        {
            get => _SelectProductCommand;
            set
            {
                if (Equals(_SelectProductCommand, value))
                {
                    return;
                }
                _SelectProductCommand = value;
                OnPropertyChanged(nameof(SelectProductCommand));
            }
        }

        DelegateCommand _VerifyAndAddCommond;

        /// <summary>
        /// 核销并且加购
        /// </summary>
        public DelegateCommand VerifyAndAddCommond
        {
            get => _VerifyAndAddCommond;
            set
            {
                if (Equals(_VerifyAndAddCommond, value))
                {
                    return;
                }
                _VerifyAndAddCommond = value;
                OnPropertyChanged(nameof(VerifyAndAddCommond));
            }
        }

        GroupBuyChannelType _CouponChannelType;

        /// <summary>
        /// 券渠道
        /// </summary>
        public GroupBuyChannelType CouponChannelType
        {
            get => _CouponChannelType;
            set
            {
                if (_CouponChannelType == value)
                {
                    return;
                }
                _CouponChannelType = value;
                OnPropertyChanged(nameof(CouponChannelType));
            }
        }

        ImageSource _CouponSource_Logo;

        /// <summary>
        /// 券来源Logo
        /// </summary>
        public ImageSource CouponSource_Logo
        {
            get => _CouponSource_Logo;
            set
            {
                if (Equals(_CouponSource_Logo, value))
                {
                    return;
                }
                _CouponSource_Logo = value;
                OnPropertyChanged(nameof(CouponSource_Logo));
            }
        }

        bool _IsShowPopupEx;

        /// <summary>
        /// 是否展示提示
        /// </summary>
        public bool IsShowPopupEx
        {
            get => _IsShowPopupEx;
            set
            {
                if (_IsShowPopupEx == value)
                {
                    return;
                }
                _IsShowPopupEx = value;
                OnPropertyChanged(nameof(IsShowPopupEx));
            }
        }

        bool _IsExistsUseProductInfo;

        /// <summary>
        /// 存在使用商品
        /// </summary>
        public bool IsExistsUseProductInfo
        {
            get => _IsExistsUseProductInfo;
            set
            {
                if (_IsExistsUseProductInfo == value)
                {
                    return;
                }

                _IsExistsUseProductInfo = value;
                OnPropertyChanged(nameof(IsExistsUseProductInfo));
            }
        }

        string _ProductName;

        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName
        {
            get => _ProductName;
            set
            {
                if (string.Equals(_ProductName, value))
                {
                    return;
                }

                _ProductName = value;
                OnPropertyChanged(nameof(ProductName));
            }
        }

        string _UseProductInfo;

        /// <summary>
        /// 使用商品描述
        /// </summary>
        public string UseProductInfo
        {
            get => _UseProductInfo;
            set
            {
                if (string.Equals(_UseProductInfo, value))
                {
                    return;
                }

                _UseProductInfo = value;
                OnPropertyChanged(nameof(UseProductInfo));
            }
        }

        string _CouponEndTime;

        /// <summary>
        /// 券有效期截工时间
        /// </summary>
        public string CouponEndTime
        {
            get => _CouponEndTime;
            set
            {
                if (string.Equals(_CouponEndTime, value))
                {
                    return;
                }

                _CouponEndTime = value;
                OnPropertyChanged(nameof(CouponEndTime));
            }
        }

        string _SalePrice;

        /// <summary>
        /// 售价
        /// </summary>
        public string SalePrice
        {
            get => _SalePrice;
            set
            {
                if (string.Equals(_SalePrice, value))
                {
                    return;
                }

                _SalePrice = value;
                OnPropertyChanged(nameof(SalePrice));
            }
        }

        string _CouponNo;

        /// <summary>
        /// 券码
        /// </summary>
        public string CouponNo
        {
            get => _CouponNo;
            set
            {
                if (string.Equals(_CouponNo, value))
                {
                    return;
                }

                _CouponNo = value;
                OnPropertyChanged(nameof(CouponNo));
            }
        }


        /// <summary>
        /// Set from the coupon in OnNavigatedTo. It is only compared with CouponNum to decide
        /// whether the remaining count is shown.
        /// </summary>
        int _CouponTotalNum = 1;

        /// <summary>
        /// 券总次数
        /// </summary>
        public int CouponTotalNum
        {
            get => _CouponTotalNum;
            set
            {
                if (_CouponTotalNum == value)
                {
                    return;
                }

                _CouponTotalNum = value;
                OnPropertyChanged(nameof(CouponTotalNum));
            }
        }

        /// <summary>
        /// Remaining uses of the coupon. The setter also raises CanClickAdd, because adding is
        /// allowed only while UseCount is below this value.
        /// </summary>
        int _CouponNum = 1;

        /// <summary>
        /// 当前券可用次数
        /// 注：核销次数
        /// </summary>
        public int CouponNum
        {
            get => _CouponNum;
            set
            {
                if (_CouponNum == value)
                {
                    return;
                }

                _CouponNum = value;
                OnPropertyChanged(nameof(CanClickAdd));
                OnPropertyChanged(nameof(CouponNum));
            }
        }

        /// <summary>
        /// Set in OnNavigatedTo to true only when some uses are already gone. For example, 2 left
        /// out of 5 shows the count, while 5 out of 5 hides it.
        /// </summary>
        bool _ShowCouponNum = false;

        /// <summary>
        /// 是否展示可用次数
        /// </summary>
        public bool ShowCouponNum
        {
            get => _ShowCouponNum;
            set
            {
                if (_ShowCouponNum == value)
                {
                    return;
                }
                _ShowCouponNum = value;
                OnPropertyChanged(nameof(ShowCouponNum));
            }
        }

        /// <summary>
        /// Number of uses to redeem in one submit. It multiplies product stock demand, the number
        /// of per-use product lists and the voucher threshold. The setter raises both button-state
        /// properties, because both depend on it.
        /// </summary>
        int _UseCount = 1;

        /// <summary>
        /// 使用数量
        /// </summary>
        public int UseCount
        {
            get => _UseCount;
            set
            {
                if (_UseCount == value)
                {
                    return;
                }

                _UseCount = value;
                OnPropertyChanged(nameof(CanClickReduce));
                OnPropertyChanged(nameof(CanClickAdd));
                OnPropertyChanged(nameof(UseCount));
            }
        }

        /// <summary>
        /// 能否点击减号
        /// </summary>
        public bool CanClickReduce
        {
            // False at 1 or below, so the reduce command never takes UseCount under one.
            get
            {
                if (UseCount <= 1)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// 能否点击加号
        /// </summary>
        public bool CanClickAdd
        {
            // Add is allowed only below the remaining uses. For example, with UseCount 2 and
            // CouponNum 3 it returns true; with UseCount 3 it returns false.
            get
            {
                if (UseCount < CouponNum)
                {
                    return true;
                }

                return false;
            }
        }

        GroupBuyQueryCouponResp _CouponData;

        /// <summary>
        /// 券实体
        /// </summary>
        public GroupBuyQueryCouponResp CouponData
        {
            get => _CouponData;
            set
            {
                if (Equals(_CouponData, value)) return;
                _CouponData = value;
                OnPropertyChanged(nameof(CouponData));
            }
        }

        /// <summary>
        /// Set only by SetOKButtonContent. It switches between the redeem-only text and the
        /// redeem-and-add text.
        /// </summary>
        string _OKButtonContent;

        /// <summary>
        /// 确认按钮内容 
        /// </summary>
        public string OKButtonContent
        {
            get => _OKButtonContent;
            set
            {
                if (string.Equals(_OKButtonContent, value))
                {
                    return;
                }

                _OKButtonContent = value;
                OnPropertyChanged(nameof(OKButtonContent));
            }
        }

        /// <summary>
        /// True when the coupon type equals Voucher. SetOKButtonContent then short-circuits to the
        /// redeem-only text and marks product info as present.
        /// </summary>
        bool _IsCouponVoucher;

        /// <summary>
        /// 是否展示代金券
        /// </summary>
        public bool IsCouponVoucher
        {
            get => _IsCouponVoucher;
            set
            {
                if (_IsCouponVoucher == value)
                {
                    return;
                }
                _IsCouponVoucher = value;
                OnPropertyChanged(nameof(IsCouponVoucher));
            }
        }

        /// <summary>
        /// Defaults to ShopCart in OnNavigatedTo unless the navigation parameters supply one. It is
        /// passed to every ExcuteGroupVoucher call so payment knows the source.
        /// </summary>
        PaySource _paySource;

        public PaySource paySource
        {
            get => _paySource;
            set
            {
                if (_paySource == value)
                {
                    return;
                }
                _paySource = value;
                OnPropertyChanged(nameof(paySource));
            }
        }
        #endregion


        #region 构造
        /// <summary>
        /// Passes null to the base class and builds every command at once, so bindings get non-null
        /// commands before the first navigation arrives.
        /// </summary>
        public CheckGroupVoucherViewModel(NavManager          navManager,
                                          IEventAggregator    eventAggregator,
                                          IContainerProvider  containerProvider,
                                          IDialogService      dialogService,
                                          ShoppingCartService shoppingCartService,
                                          CouponService       couponService,
                                          IProductService     productService,
                                          PayCommandManager   payCommandManager,
                                          Interfaces.Pay.IAmountCalculator amountCalculator,
                                          IAppOrderService appOrderService,
                                          GroupBuyService groupBuyService,
                                          ICouponUsageChecker couponUsageChecker) : base(null)
        {
            _navManager = navManager;
            _eventAggregator = eventAggregator;
            _containerProvider = containerProvider;
            _dialogService = dialogService;
            _shoppingCartService = shoppingCartService;
            _couponService = couponService;
            _productService = productService;
            _payCommandManager = payCommandManager;
            _amountCalculator = amountCalculator;
            _appOrderService = appOrderService;
            _groupBuyService = groupBuyService;
            _couponUsageChecker = couponUsageChecker;
            InitCommand();
        }
        #endregion

        private void InitCommand()
        {
            CloseCommand = new DelegateCommand(CloseMethod);
            AddCountCommand = new DelegateCommand(AddCouponCountMethod);
            ReduceCountCommand = new DelegateCommand(ReduceCouponCountMethod);
            RevalidateCommand = new DelegateCommand(RevalidateMethod);
            SubmitCommand = new DelegateCommandAsync(SubmitMethod);
            UseAllCommand = new DelegateCommand(UseAllMethod);
            SelectProductCommand = new DelegateCommand(SelectProductMethod);
            // VerifyAndAddCommond only closes the mask; the actual redemption runs through
            // SubmitCommand.
            VerifyAndAddCommond = new DelegateCommand(VerifyAndAddMethod);
        }

        /// <summary>
        /// Reads CouponData without a null check, so it relies on OnNavigatedTo having loaded the
        /// coupon first.
        /// </summary>
        private async Task SubmitMethod()
        {
            // Only the cash-voucher type (Voucher) goes to payment. Every other type,
            // including group-buy, package and time-limited cards, redeems goods into the cart.
            switch (CouponData.CouponType)
            {
                //团购券
                //套餐券
                //期限制次卡
                default:
                {
                    await ProcessGroupBuyOrTimesCardAsync();
                    break;
                }
                //立减券
                case (int)GroupBuyCouponType.Voucher:
                {
                    await VoucherVerification();
                    break;
                }
            }
        }



        /// <summary>
        /// 处理团购券或期限制次卡的逻辑
        /// </summary>
        private async Task ProcessGroupBuyOrTimesCardAsync()
        {
            // A coupon with no bound products can't be redeemed. The warning offers to open the
            // product picker, and the method returns either way, so the user must submit again
            // after choosing.
            if (CouponData.RetailTgConfig.ProductList.IsNullOrEmpty())
            {
                var result = CyMessageBox.Show_WarningModel("请先去选择商品再核销", $"当前团购券暂未绑定商品，选择商品后即可继续核销。",
                    "去选择商品");
                if (result)
                {
                    SelectProductMethod();
                }

                return;
            }

            // Loads every distinct bound spec in one call and indexes the result by SpecId.
            // ToDictionary throws if the service returns two products with the same SpecId.
            var productIds = CouponData.RetailTgConfig.ProductList.Select(x => x.SpecId).Distinct().ToList();
            var products = _productService.GetProductByIds(productIds);
            var productDict = products.ToDictionary(p => p.SpecId, p => p);
            List<PosProductModelDto> posProductModelDtos = new List<PosProductModelDto>();
            // Set when any bound combo product carries selectable options. It decides between the
            // deferred picker flow and immediate redemption.
            var hasComboOption = false;
            foreach (var item in CouponData.RetailTgConfig.ProductList)
            {
                // A bound spec that is missing locally stops the whole redemption before anything
                // reaches the cart, and offers the product picker.
                if (!productDict.TryGetValue(item.SpecId, out var matchedProduct))
                {
                    var result = CyMessageBox.Show_WarningModel("请先去选择商品再核销", $"无法查询到【{item.ProductName}】，重新选择商品后即可继续核销。",
                        "去选择商品");
                    if (result)
                    {
                        SelectProductMethod();
                    }

                    return;
                }

                // A product with pStatus 0 or a spec with spStatus 0 counts as unlisted.
                // Confirming lists it through UpdateProductPStatus with status 1; a failed update
                // or a cancel aborts without a toast in the failed-update case.
                if ((matchedProduct != null && matchedProduct?.pStatus == 0 )|| matchedProduct?.spStatus==0)
                {
                    var dialogResult= CyMessageBox.Show(Shared.Language.Strings.Strings.ConfirmListing,
                        Shared.Language.Strings.Strings.ProductManager_msg1,
                        CyMessageBoxButton.OKCancel, Shared.Language.Strings.Strings.Confirm2,
                        Shared.Language.Strings.Strings.Common_Cancel);
                    if (dialogResult)
                    {
                        _logger.Info($"商品[{matchedProduct.pName}],规格ID[{matchedProduct.SpecId}]，手动确认购物车上架");
                        var updateResult=_productService.UpdateProductPStatus(matchedProduct.Id, matchedProduct.SpecId,1);
                        if (!updateResult)
                        {
                            return;
                        }
                    }
                    else
                    {
                        Toast.Show($"商品[{matchedProduct.pName}]已下架，无法核销", IconTypeEnum.Error);
                        return;
                    }
                }

                // Builds the cart DTO that is stock-checked, tagged and later cloned per use. The
                // stock check that follows covers the whole redemption: ProdNum 2 with UseCount 3
                // needs 6 units.
                var posProductModelDto = matchedProduct.ToPosProductModel(true);
                // 库存校验
                if (!await _containerProvider.Resolve<ShoppingCartService>().CheckProductStock(posProductModelDto, item.ProdNum * UseCount))
                {
                    Toast.Show($"商品[{posProductModelDto.name}]库存不足", IconTypeEnum.Error);
                    return;
                }

                //组合商品
                if (posProductModelDto.ptype == 2)
                {
                    // Combo products (ptype 2) get their sub-products filled by the shopping cart
                    // view model. A false result aborts with no further message here.
                    var result = _containerProvider.Resolve<ShoppingCartViewModel>().SetSubProduct(posProductModelDto);
                    if (!result)
                    {
                        return;
                    }

                    if (posProductModelDto.IsComboOptioonProduct)
                    {
                        hasComboOption = true; // 标记存在组合选项商品
                    }
                }

                // Tags the DTO with the coupon channel and stores the per-use quantity in
                // TgProdNum. CouponUse later reads TgProdNum as the cart quantity of each line.
                posProductModelDto.ProductTag = CouponData.ChannelType;
                posProductModelDto.TgProdNum = item.ProdNum;
                posProductModelDtos.Add(posProductModelDto);
            }

            //如果包含存在组合商品，先打开侧边栏选择完成后再核销
            if (hasComboOption)
            {
                // Hands off to the option picker. Redemption then happens later in the picker's
                // callback, not in this method.
                HandleComboOptionProductsAsync(posProductModelDtos);
            }
            else
            {
                // Builds UseCount independent deep copies, one list per use. For example, UseCount
                // 2 with products A and B gives [[A,B],[A,B]]. CouponUse pairs list i with the
                // i-th verification record.
                var productLists = Enumerable.Range(0, UseCount)
                    .Select(_ => posProductModelDtos.Select(p => p.DeepClone()).ToList())
                    .ToList(); // 每次生成一个完整的商品副本列表

                //执行核销
                await CouponUse(productLists, UseCount);
            }
        }

        /// <summary>
        /// （测试功能）处理组合选项商品列表
        /// </summary>
        private void HandleComboOptionProductsAsync(List<PosProductModelDto> posProductModelDtos)
        {
            //最关闭当前核销券界面
            CloseMethod();
            // Parameters for the picker view. The products are passed as a deep copy, but the
            // callback below matches against the original posProductModelDtos, not this copy.
            var task = new NavigationParameters();
            task.Add("product", posProductModelDtos.DeepClone());
            task.Add("coupondata", CouponData);
            task.Add("usecount", UseCount);
            // Invoked by the picker with one option collection per use. It rebuilds the per-use
            // product lists, validates the combined stock demand, and then redeems with the number
            // of option groups as the count instead of UseCount.
            Action<List<ObservableCollection<OptionalProducts>>> action = async selectedOptionGroups =>
            {
                try
                {
                    var voucherProductLists = BuildVoucherProductLists(selectedOptionGroups, posProductModelDtos);
                    // Flattens all uses into one demand list per spec. Combo parents that have
                    // children expand into those children; other products stay as themselves.
                    // Everything is then grouped by specId with the quantities summed.
                    var productsToValidate = voucherProductLists.SelectMany(voucherGroup => voucherGroup)
                        .Where(p => p != null) // Filter out null products
                        .SelectMany(parentProduct =>
                        {
                            //若为组合商品，且商品绑定了组合子商品，则需要校验所有组合子商品
                            if (parentProduct.ptype == 2 &&
                                parentProduct.ChildProduct?.Children != null &&
                                parentProduct.ChildProduct.Children.Any())
                            {
                                // Each child quantity is scaled by the parent's TgProdNum. For
                                // example, a child picked twice under a parent with TgProdNum 1
                                // needs 2 units.
                                var parentMultiplier = parentProduct.TgProdNum;

                                return parentProduct.ChildProduct.Children
                                    .Where(child => child.Product != null)
                                    .Select(child =>
                                    {
                                        var childProduct = child.Product.DeepClone();

                                        // Uses the picked count when it is above zero, and
                                        // otherwise the configured default combo count.
                                        var count = child.Product.ChildProductSelectCount > 0
                                            ? child.Product.ChildProductSelectCount
                                            : child.Product.ComboChildProductNum;

                                        childProduct.TgProdNum = count * parentMultiplier;

                                        return childProduct;
                                    });
                            }

                            // 非组合商品或无组合子商品：返回父商品本身
                            var clonedParent = parentProduct.DeepClone();
                            return new[] { clonedParent };
                        })
                        .Where(p => p != null) // 再次过滤，确保不存在空商品
                        .GroupBy(p => p.specId) // 按商品ID分组（同一规格的商品合并校验）
                        .Select(g =>
                        {
                            // Merges entries of one spec. For example, entries of the same spec
                            // with TgProdNum 1 and 2 become a single entry with TgProdNum 3.
                            var mergedProduct = g.First().DeepClone(); //取第一个实例作为校验主数据
                            mergedProduct.TgProdNum = g.Sum(item => item.TgProdNum); // 累计数量
                            return mergedProduct;
                        })
                        .ToList();
                    //前置使用校验
                    if (!await ValidateProductsBeforeUseAsync(productsToValidate))
                    {
                        return;
                    }

                    //执行核销
                    await CouponUse(voucherProductLists, selectedOptionGroups.Count);
                }
                catch (Exception e)
                {
                    // Callback failures are only logged. The finally block still closes the mask.
                    _logger.Error(e, $"HandleComboOptionProductsAsync 回调执行失败: {e.Message}");
                }
                finally
                {
                    //先关闭选择组件
                    CloseMethod();
                }
            };
            task.Add("action", action);
            // The success toast appears before the picker opens, while the coupon service is only
            // called later from the callback.
            Toast.Show("团购验券成功，选择商品加入购物车", IconTypeEnum.Success);
            _navManager.RequestNavigate<CouponOptionProductsView>(
                "MaskHost", task);
        }

        /// <summary>
        /// Turns each option group into one product list for one use, keeping positions aligned
        /// with the selected groups. Unselected items contribute their sub-products with Count
        /// above zero, matched to origin products by id. Selected items contribute a clone of their
        /// parent, matched by specId equal to GroupNo, with the chosen children attached.
        /// </summary>
        private List<List<PosProductModelDto>> BuildVoucherProductLists(
            List<ObservableCollection<OptionalProducts>> selectedOptionGroups,
            List<PosProductModelDto> originProductList)
        {
            List<List<PosProductModelDto>> voucherProductLists = new List<List<PosProductModelDto>>();

            foreach (var optionGroup in selectedOptionGroups)
            {
                List<PosProductModelDto> currentVoucherProducts = new List<PosProductModelDto>();

                foreach (var item in optionGroup)
                {
                    // Items without sub-products add nothing. A group whose items all skip still
                    // yields an empty list, so later indexes stay aligned with uses.
                    if (item.SubProducts == null || !item.SubProducts.Any())
                        continue;

                    if (!item.IsSelect)
                    {
                        // 逻辑1：未选择 -> 添加所有 Count > 0 的子商品
                        foreach (var sub in item.SubProducts.Where(s => s.Count > 0))
                        {
                            var matchedProduct = originProductList.FirstOrDefault(p => p.id == sub.ProductId);
                            if (matchedProduct != null)
                            {
                                var productClone = matchedProduct.DeepClone();
                                // Weighed sub-products use their Number as the quantity; all
                                // others use their Count.
                                productClone.TgProdNum = sub.IsWeight ? sub.Number : sub.Count; // 根据需求设置数量
                                currentVoucherProducts.Add(productClone);
                            }
                        }
                    }
                    else
                    {
                        // 逻辑2：选择了商品
                        var parentProduct = originProductList.FirstOrDefault(p => p.specId == item.GroupNo);
                        // A parent that isn't found, or has no default child set, is skipped
                        // entirely, and nothing is added for that item.
                        if (parentProduct?.DefaultChildProduct?.Children != null)
                        {
                            // 深拷贝父商品
                            var parentClone = parentProduct.DeepClone();
                            //  过滤选中的子商品（Count > 0）
                            var selectedSubProducts = item.SubProducts
                                .Where(s => s.Count > 0)
                                .ToList();

                            foreach (var sub in selectedSubProducts)
                            {
                                // Each picked child is looked up in the clone's
                                // DefaultChildProduct and copied into ChildProduct, which is
                                // created when the first child is added.
                                var childContacted = parentClone.DefaultChildProduct.Children
                                    .FirstOrDefault(c => c.Product?.id == sub.ProductId);
                                if (childContacted?.Product != null)
                                {
                                    //创建子商品副本
                                    var childClone = childContacted.DeepClone();
                                    // The picked count becomes the selection count, and the sale
                                    // amount is count times Number. For example, Count 2 and
                                    // Number 1.5 give 3.
                                    childClone.Product.ChildProductSelectCount = sub.Count.ToInt();
                                    childClone.Product.ShopCardSaleNum = sub.Count * sub.Number;
                                    //初始化目标容器
                                    if (parentClone.ChildProduct == null)
                                    {
                                        parentClone.ChildProduct = new ChildrenContactedProductDto();
                                        parentClone.ChildProduct.Children
                                            = new List<ContactedProductDto>();
                                    }

                                    //添加到预初始化的容器
                                    parentClone.ChildProduct.Children.Add(childClone);
                                }
                            }

                            // The parent counts once per use; the picked amounts are carried by
                            // the children.
                            parentClone.TgProdNum = 1;
                            currentVoucherProducts.Add(parentClone);
                        }
                    }
                }

                voucherProductLists.Add(currentVoucherProducts);
            }

            return voucherProductLists;
        }

        /// <summary>
        /// （组合商品使用）使用验券前的商品前置校验处理
        /// </summary>
        /// <param name="productsToValidate"></param>
        /// <returns></returns>
        private async Task<bool> ValidateProductsBeforeUseAsync(List<PosProductModelDto> productsToValidate)
        {
            // Null or empty input returns false with no message, which makes the callback skip
            // redemption silently.
            if (productsToValidate == null || !productsToValidate.Any())
            {
                return false;
            }
            var productIds = productsToValidate.Select(p => p.specId).Distinct().ToList();
            var products = _productService.GetProductByIds(productIds);
            var productDict = products.ToDictionary(p => p.SpecId, p => p);
            foreach (var product in productsToValidate)
            {
                if (!productDict.TryGetValue(product.specId, out var matchedProduct))
                {
                    var result = CyMessageBox.Show_WarningModel("请先去选择商品再核销", $"无法查询到【{product.name}】，重新选择商品后即可继续核销。",
                        "去选择商品");
                    if (result)
                    {
                        SelectProductMethod();
                    }

                    return false;
                }

                // On this path only pStatus decides whether the listing dialog appears. Declining
                // or a failed update returns false.
                if (matchedProduct.pStatus == 0)
                {
                    // 二次确认上架
                    var dialogResult = CyMessageBox.Show(Shared.Language.Strings.Strings.ConfirmListing,
                        Shared.Language.Strings.Strings.ProductManager_msg1,
                        CyMessageBoxButton.OKCancel, Shared.Language.Strings.Strings.Confirm2,
                        Shared.Language.Strings.Strings.Common_Cancel);
                    if (dialogResult)
                    {
                        //用户点击确认，上架
                        _logger.Info($"商品[{matchedProduct.pName}],规格ID[{matchedProduct.SpecId}]，手动确认上架");
                        var updateResult =
                            _productService.UpdateProductPStatus(matchedProduct.Id, matchedProduct.SpecId, 1);
                        if (!updateResult)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        Toast.Show($"商品[{matchedProduct.pName}]已下架，无法核销", IconTypeEnum.Error);
                        return false;
                    }
                }

                // Stock is checked against the merged TgProdNum, so a single check per spec covers
                // all uses together.
                if (!await _shoppingCartService.CheckProductStock(product, product.TgProdNum))
                {
                    Toast.Show($"商品[{product.name}]库存不足", IconTypeEnum.Error);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Takes one product list per use and a use count for the coupon service. It registers the
        /// flow handler, resets the stored vouchers, works out whether cart items already match,
        /// redeems, and then for each returned record caches it and adds the matching list to the
        /// cart.
        /// </summary>
        private async Task CouponUse(List<List<PosProductModelDto>> posProductModelDtos, int useCount)
        {
            try
            {
                LoadingWindowHelper.ShowLoading("");
                // Unsubscribing before subscribing keeps at most one registration of the handler
                // across repeated redemptions on the same instance.
                _eventAggregator.GetEvent<AddGroupVocherFlowToRefShopCartAfterEvent>()
                    .Unsubscribe(AddGroupVoucherOrderFlow);
                _eventAggregator.GetEvent<AddGroupVocherFlowToRefShopCartAfterEvent>()
                    .Subscribe(AddGroupVoucherOrderFlow);

                _payVoucherLst.Clear();
                _voucherSumAmt = 0;
                // Builds spec and quantity descriptors so the cart service can tell whether it
                // already holds these coupon products. Combo parents carry their children with the
                // picked or default counts.
                var productAtomicInfo = posProductModelDtos.SelectMany(group => group)
                    .Where(p => p != null)
                    .Select(p =>
                    {
                        if (p.ptype == 2)
                        {
                            if (p.ChildProduct?.Children != null && p.ChildProduct.Children.Any())
                            {
                                var parentMultiplier = p.TgProdNum;

                                return new ShoppingCartService.ProductAtomicInfo
                                {
                                    SpecId = p.specId,
                                    Quantity = parentMultiplier,
                                    ChildProducts = p.ChildProduct.Children
                                        .Where(child => child.Product != null)
                                        .Select(child =>
                                        {
                                            // 优先使用选择数量，其次默认配置数量
                                            var count = child.Product.ChildProductSelectCount > 0
                                                ? child.Product.ChildProductSelectCount
                                                : child.Product.ComboChildProductNum;

                                            return new ShoppingCartService.ProductAtomicInfo
                                            {
                                                SpecId = child.Product.specId,
                                                Quantity = count
                                            };
                                        }).ToList()
                                };
                            }
                        }

                        // Non-combo products, and combo products without children, use TgProdNum
                        // directly and have an empty child list.
                        var quantity = p.TgProdNum;
                        
                        return new ShoppingCartService.ProductAtomicInfo
                        {
                            SpecId = p.specId,
                            Quantity = quantity,
                            ChildProducts = new List<ShoppingCartService.ProductAtomicInfo>()
                        };
                    })
                    .ToList();
                // directAdd starts true when the cart already holds matching products. If no
                // voucher has been used yet, the user is asked: confirming sets it to false, and
                // the other button leaves it true. The flag is then passed to AddTgCouponProducts.
                var directAdd = _shoppingCartService.HasTgCouponProduct(productAtomicInfo);
                //如果已经使用过团购券则不会直接加购
                if (directAdd && !_couponUsageChecker.UsedVoucher())
                {
                    directAdd = !CyMessageBox.Show_SucessModel("验券成功，是否使用购物车内商品核销？",
                        "购物车已有该团购券商品，可直接核销", "确认",
                        CyMessageBoxButton.OKCancel, "另外加购");
                }

                // Returns a tuple: a success flag, an error message shown on failure, and the
                // verification records.
                var useResult = await _couponService.CouponUse(CouponData, useCount);
                if (useResult.Item1 == true)
                {
                    // Record i is paired with posProductModelDtos[i], so the service must return
                    // no more records than there are product lists.
                    for (var i = 0; i < useResult.Item3.Count; i++)
                    {
                        GroupVoucherInfo GroupVoucherInfo = new();
                        GroupVoucherInfo.VoucherChannel = default(GroupBuyChannelType);
                        GroupVoucherInfo.VoucherType = CouponData.CouponType;
                        GroupVoucherInfo.VoucherNo = useResult.Item3[i].CouponNo;
                        GroupVoucherInfo.VoucherName = CouponData.ProductName;
                        GroupVoucherInfo.VoucherSalePrice = useResult.Item3[i].ActPrice;
                        GroupVoucherInfo.VoucherOrigPrce = useResult.Item3[i].OrgPrice;
                        // The discount per record is the original price minus the actual price.
                        // For example, 50 and 39.9 give 10.1.
                        GroupVoucherInfo.VoucherDiscAmt = useResult.Item3[i].OrgPrice - useResult.Item3[i].ActPrice;
                        GroupVoucherInfo.VerifyNo = useResult.Item3[i].VerifyNo;
                        GroupVoucherInfo.TerminalTrace = useResult.Item3[i].TerminalTrace;
                        GroupVoucherInfo.VoucherTypeImg = String.Empty;
                        // The channel and image from the group-buy service replace the defaults
                        // assigned a few lines above.
                        var channelInfo = _groupBuyService.GetGroupVoucherChannel(CouponData);
                        GroupVoucherInfo.VoucherChannel = channelInfo.ChannelType;
                        GroupVoucherInfo.VoucherTypeImg = channelInfo.ImageAddress;
                        // Running total of original prices across the returned records.
                        _voucherSumAmt += GroupVoucherInfo.VoucherOrigPrce;
                        _payVoucherLst.Add(GroupVoucherInfo);
                        var groupBuyObject = new GroupBuyObject();
                        groupBuyObject.CouponData = CouponData;
                        groupBuyObject.groupVoucherInfo = GroupVoucherInfo;
                        // Cached under VerifyNo. AddGroupVoucherOrderFlow later looks for the same
                        // VerifyNo in _payVoucherLst.
                        _shoppingCartService.AddOrRemoveVoucherInfo2Cache(GroupVoucherInfo.VerifyNo, groupBuyObject);
                        _shoppingCartService.AddTgCouponProducts(posProductModelDtos[i], GroupVoucherInfo, directAdd);
                    }
                    
                    _eventAggregator.GetEvent<ViceScreenMessageEvent>()
                        .Publish(new MessageBase(MessageOpType.CouponUseSuccuse,
                            new object[] { true }));

                    // Closes only on success. A failure leaves the screen open after the error
                    // toast.
                    CloseMethod();
                }
                else
                {
                    Toast.Show(useResult.Item2, IconTypeEnum.Error);
                    return;
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged without a toast. The finally block still hides the loading
                // window.
                _logger.Error(e, $"核销团购券异常：{e.Message}");
                return;
            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }
        }

        /// <summary>
        /// 核销代金券
        /// </summary>
        /// <returns></returns>
        private async Task VoucherVerification()
        {
            // Cash voucher path: two amount thresholds, a cart scope check, the service call, and
            // then each record goes straight to the pay command manager instead of the cart.
            try
            {
                // The threshold is the original price times the use count. For example, OrgPrice
                // 20 and UseCount 2 need a payable amount of at least 40; a zero payable amount
                // always fails.
                var amount = _amountCalculator.GetPayableAmount();
                var groupBuyCouponAmt=CouponData.OrgPrice*UseCount;
                if (amount == 0 || amount < groupBuyCouponAmt)
                {
                    Toast.Show($"不符合代金券使用门槛，满{groupBuyCouponAmt}元可用", IconTypeEnum.Error);
                    return;
                }

                // A second check with the same threshold, against the pending amount from a
                // calculator resolved from the container.
                var result = _containerProvider.Resolve<IAmountCalculator>().GetPendingAmount();
                if (result < (CouponData.OrgPrice * UseCount))
                {
                    Toast.Show($"不符合代金券使用门槛，满{groupBuyCouponAmt}元可用", IconTypeEnum.Error);
                    return;
                }


                // The scope check may open a dialog and remove cart lines. A false result aborts
                // before any service call.
                if (!VerifyVoucherProductUse())
                {
                    return;
                }

                LoadingWindowHelper.ShowLoading("");
                // 调用第三方接口，核销商品
                var useResult = await _couponService.CouponUse(CouponData, UseCount);
                // Loading is hidden right after the call and again in the finally block, so the
                // error toast isn't covered.
                LoadingWindowHelper.CloseLoading();
                if (useResult.Item1 == true)
                {
                    // Only a non-empty result publishes the success message and reaches payment.
                    // The flow event and the close run on any success.
                    if (useResult.Item3 != null && useResult.Item3.Count > 0)
                    {
                        _eventAggregator.GetEvent<ViceScreenMessageEvent>()
                            .Publish(new MessageBase(MessageOpType.CouponUseSuccuse,
                                new object[] { true }));
                        // Converts the service records into voucher entries. Each entry is cached
                        // by VerifyNo and executed as a payment against paySource.
                        var voucherInfo = _groupBuyService.BulidVoucherInfo(useResult.Item3, CouponData);
                        foreach (var item in voucherInfo.Vouchers)
                        {
                            var groupBuyObject = new GroupBuyObject();
                            groupBuyObject.CouponData = CouponData; //记录团购券本体信息
                            groupBuyObject.groupVoucherInfo = item; //记录团购劵核销信息
                            //全流程记录本地缓存
                            _shoppingCartService.AddOrRemoveVoucherInfo2Cache(item.VerifyNo, groupBuyObject);
                            //直接操作支付命令
                            _payCommandManager.ExcuteGroupVoucher(paySource, item);
                        }

                        //若配置为代金券不展示整币金额开关，则需要发送支付金额变更事件
                        if (!GlobalData.IsShowVoucherFullPayBtn)
                        {
                            _payCommandManager.ShowResult();
                        }
                    }

                    // The cart order's coupon list, which may be null, is published for the
                    // full-flow printout.
                    var vouchers = _shoppingCartService.ShopCartOrder?.Coupons;

                    //全流程打印
                    _eventAggregator.GetEvent<GroupBuyFlowChanged>()
                        .Publish(vouchers);
                }
                else
                {
                    Toast.Show(useResult.Item2, IconTypeEnum.Error);
                    return;
                }

                CloseMethod();
            }
            catch (Exception ex)
            {
                _logger.Error($"方法名[VoucherVerification],核销团购券-代金券异常：{ex}");
            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }
        }

        /// <summary>
        /// Returns true when the cart has items and, for product-scoped vouchers (TgType 2 with a
        /// product list), no unredeemed line falls outside the scope. Otherwise it lists the
        /// offending lines in a dialog. Choosing Cancel there removes those lines and rechecks the
        /// remaining subtotal against OrgPrice times UseCount.
        /// </summary>
        private bool VerifyVoucherProductUse()
        {
            _shoppingCartService.Init();
            if (_shoppingCartService.ShopCartOrder == null ||
                (_shoppingCartService.ShopCartOrder?.ShoppingCartItems == null ||
                 _shoppingCartService.ShopCartOrder.ShoppingCartItems.Any() == false))
            {
                Toast.Show("请先选购商品", IconTypeEnum.Error);
                return false;
            }

            // 是否可以使用立减券
            var isValid = true;

            var groupBuyCouponAmt = CouponData.OrgPrice * UseCount;
            List<ShoppingCartItem> specialitem = new List<ShoppingCartItem>();
            //先校验当前已有的产品是否符合使用代金券门槛
            //12.13商家中心调整如下：4-1（0表示全部商品;1表示指定商品;2表示排除指定商品;3表示以下商品不使用;4表示以下商家不使用）（废弃4）
            if (CouponData.RetailTgConfig != null && CouponData.RetailTgConfig.TgType == 2&&CouponData.RetailTgConfig.ProductList != null&&CouponData.RetailTgConfig.ProductList.Any())
            {
                // Only scope values 1 and 2 are handled. Any other value leaves specialitem empty,
                // and the voucher passes.
                int scopeType = CouponData.RetailTgConfig.TgScopeType; // 0-全部，1-指定，2-排除，3-不使用
                // 提前构建指定商品的哈希集合（直接存储商品ID和规格ID）
                var validProducts = new HashSet<(long ProductId, long SpecId)>(
                    CouponData.RetailTgConfig.ProductList
                        .Select(p => (p.ProductId, p.SpecId))
                );
                // Lines that already have a VerifyNo belong to an earlier redemption and are left
                // out of the scope check.
                var handleitem = _shoppingCartService.ShopCartOrder.ShoppingCartItems
                    .Where(s => string.IsNullOrEmpty(s.VerifyNo));
                switch (scopeType)
                {
                    case 1: // 指定商品
                        // Scope 1: lines whose (ProductId, SpecId) pair is not in the coupon's
                        // list are out of scope.
                        specialitem = handleitem
                            .Where(s => !validProducts.Contains((s.ProductId, s.SpecId))) // 直接检查组合键是否存在
                            .ToList();
                        break;
                    // Scope 2: the listed products are excluded, so lines that match the list are
                    // out of scope.
                    case 2: // 排除指定商品
                        // 使用指定商品时：特殊商品为非指定商品
                        // 使用排除商品时：特殊商品为指定商品
                        specialitem = handleitem
                            .Where(s => validProducts.Contains((s.ProductId, s.SpecId))) // 直接检查组合键是否存在
                            .ToList();
                        break;
                }

                if (specialitem != null && specialitem.Any())
                {
                    isValid = false;
                    // Out-of-scope lines are copied into TgProduct rows for the removal dialog.
                    List<TgProduct> tgProducts = new List<TgProduct>();
                    foreach (var item in specialitem)
                    {
                        var tg = new TgProduct();
                        tg.ProductId = item.ProductId;
                        tg.SpecId = item.SpecId;
                        tg.ProdNum = item.Quantity;
                        tg.ProductName = item.ProductName;
                        tg.ProdSubtotalAmt = item.ProdSubtotalAmt;
                        tgProducts.Add(tg);
                    }

                    // drResult is read right after ShowDialog returns. Any result other than
                    // Cancel, including an unchanged None, makes the method return false.
                    var drResult = ButtonResult.None;
                    var parameter = new DialogParameters();
                    parameter.Add("tgProduct", tgProducts);
                    parameter.Add("Title", "该代金券不适用于以下商品");
                    _dialogService.ShowDialog(nameof(RemoveNoVoucherProductView), parameter, (dr) =>
                    {
                        drResult = dr.Result;
                    });
                    CloseMethod();
                    // In this dialog, Cancel means removing the listed lines through the shopping
                    // cart view model and continuing with what remains.
                    if (drResult == ButtonResult.Cancel)
                    {
                        
                        var shoppingCartViewModel= _containerProvider.Resolve<ShoppingCartViewModel>();
                        foreach (var item in specialitem)
                        {
                            shoppingCartViewModel.DeleCurrOrderItem(item);
                        }
                        // 剔除特殊商品后重新获取普通商品列表
                         handleitem = _shoppingCartService.ShopCartOrder.ShoppingCartItems
                            .Where(s => string.IsNullOrEmpty(s.VerifyNo));
                        if (handleitem == null || !handleitem.Any())
                        {
                            Toast.Show("不符合代金券使用门槛，请先选购商品", IconTypeEnum.Error);
                            isValid = false;
                            return isValid;
                        }

                        // 校验剩余产品是否可用
                        decimal sum = handleitem.Sum(s => s.ProdSubtotalAmt);

                        // For example, a remaining subtotal of 35 against a threshold of 40 fails.
                        if (sum < groupBuyCouponAmt)
                        {
                            Toast.Show($"不符合代金券使用门槛，满{groupBuyCouponAmt}元可用", IconTypeEnum.Error);
                            isValid = false;
                            return isValid;
                        }

                        return true; 
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// Sum of VoucherOrigPrce over the records of the latest CouponUse; it is reset at the
        /// start of each call.
        /// </summary>
        private decimal _voucherSumAmt = 0;

        /// <summary>
        /// 记录团购劵核销加结算订单
        /// </summary>
        /// <param name="str"></param>
        public void AddGroupVoucherOrderFlow(string str)
        {
            // Handler for the flow event. It receives a VerifyNo and sends the matching stored
            // record to payment; empty input or no match does nothing.
            if (string.IsNullOrEmpty(str))
            {
                return;
            }
            if (_payVoucherLst != null && _payVoucherLst.Any() == true)
            {
                var voucher = _payVoucherLst.FirstOrDefault(s => s.VerifyNo == str);
                if (voucher != null)
                {
                    _payCommandManager.ExcuteGroupVoucher(paySource, voucher);
                }
            }
        }

        /// <summary>
        /// Opens the product picker for non-voucher coupons. The callback replaces the coupon's
        /// bound product list with the picked items, using 0 when Quantity is null, and refreshes
        /// the button text. An empty pick keeps the old list.
        /// </summary>
        private void SelectProductMethod()
        {
            if(CouponData.CouponType == GroupBuyCouponType.Voucher.ToInt())
                return;
            Action<List<GroupBuyProduct>> Action = (list) =>
            {
                if (list != null && list.Any())
                {
                    if (CouponData != null)
                    {
                        CouponData.RetailTgConfig.ProductList = new List<TgProductItemDTO>();
                    }
                    else
                    {
                        //返回 模型性错误
                        Toast.Show(Shared.Language.Strings.Strings.CS_NewDataError);
                        return;
                    }
                    foreach (var item in list)
                    {
                        var prod = new TgProductItemDTO();
                        prod.SpecId = item.SpecId;
                        prod.ProductId = item.Id;
                        prod.ProductName = item.Name;
                        prod.SalePrice = item.SalePrice;
                        prod.ProdNum = item.Quantity ?? 0;
                        prod.Unit = item.UnitName;
                        prod.BarCode = item.SelectBarCode;
                        prod.GroupBuyProductItemType = item.GroupBuyProductItemType;
                        prod.BarCode = item.SelectBarCode;
                        CouponData.RetailTgConfig.ProductList.Add(prod);
                    }

                    SetOKButtonContent();
                }
            };
            var nParam = new NavigationParameters();
            nParam.Add("data", CouponData.RetailTgConfig);
            nParam.Add("Action", Action);
            // Opens in MaskHost_NoClose rather than MaskHost, the region that CloseMethod closes.
            _navManager.RequestNavigate("MaskHost_NoClose", nameof(CouponSelectProductView), nParam, true);
        }

        private void UseAllMethod()
        {
            // Jumps straight to all remaining uses. For example, CouponNum 3 sets UseCount to 3,
            // which also disables the add button.
            UseCount = CouponNum;
        }

        private void VerifyAndAddMethod()
        {
            CloseMethod();
        }

        private void RevalidateMethod()
        {
            // Closes this mask and reopens the coupon entry view in the same host, so the user can
            // scan again.
            CloseMethod();
            _navManager.RequestNavigate<GroupBuyView>("MaskHost");
        }

        /// <summary>
        /// Guarded by CanClickReduce, which keeps UseCount at one or more; otherwise it shows a
        /// warning toast.
        /// </summary>
        private void ReduceCouponCountMethod()
        {
            if (CanClickReduce)
            {
                UseCount--;
            }
            else
            {
                Toast.Show("至少使用1张", IconTypeEnum.Warning);
            }
        }

        /// <summary>
        /// Guarded by CanClickAdd, which keeps UseCount at or below CouponNum; otherwise it shows a
        /// warning toast.
        /// </summary>
        private void AddCouponCountMethod()
        {
            if (CanClickAdd)
            {
                UseCount++;
            }
            else
            {
                Toast.Show("当前使用张次已达上限", IconTypeEnum.Warning);
            }
        }

        private void CloseMethod()
        {
            // Every success, cancel and revalidate path closes the screen through this one
            // MaskHost call.
            _navManager.CloseMask("MaskHost");
        }

        /// <summary>
        /// Works out the button text and the product summary. Vouchers get the redeem-only text.
        /// Otherwise the distinct bound specs decide: with none, product info is hidden and the
        /// prompt popup shows on first load; any spec already matched in the cart switches to
        /// redeem-only text.
        /// </summary>
        private void SetOKButtonContent(bool first = false)
        {
            OKButtonContent = "核销并加购";
            //代金券直接返回
            if (IsCouponVoucher)
            {
                OKButtonContent = "核销";
                IsExistsUseProductInfo = true;
                return;
            }

            var productInfos = CouponData.RetailTgConfig?.ProductList;

            List<long> productOptions = null;
            if (productInfos != null)
                productOptions = productInfos.Select(x => x.SpecId)
                    .Distinct()
                    .ToList();

            if (productOptions.IsNullOrEmpty())
            {
                IsExistsUseProductInfo = false;
                if (first)
                {
                    IsShowPopupEx = true;
                }
            }
            else
            {
                IsExistsUseProductInfo = true;
                // Only specs above 0 go into the cart match check, each using its ProdNum as the
                // quantity.
                var productInfoList = productInfos
                    .Where(i => i.SpecId > 0)
                    .Select(item => new ShoppingCartService.ProductAtomicInfo
                    {
                        SpecId = item.SpecId,
                        Quantity = item.ProdNum.ToDecimal()
                    }).ToList();
                if (_containerProvider.Resolve<ShoppingCartService>().HasTgCouponProduct(productInfoList))
                {
                    OKButtonContent = "核销";
                }

                var count = productOptions.Count();
                if (count == 1)
                {
                    var product = _productService.GetProductBySpec(productOptions[0]);
                    // Prefers the local product name and falls back to the coupon's own name for
                    // that spec. With two or more specs, a count text is shown instead.
                    UseProductInfo = product?.pName ?? productInfos.FirstOrDefault(x => x.SpecId == productOptions[0])?.ProductName;
                }
                else
                {
                    UseProductInfo = "共" + count.ToString() + "种商品";
                }
            }
        }

        /// <summary>
        /// Always true, so Prism reuses this instance, and OnNavigatedTo reloads every field on
        /// each visit.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Removes the flow handler that CouponUse subscribes, so a hidden screen no longer
            // pushes vouchers into payment.
            _eventAggregator.GetEvent<AddGroupVocherFlowToRefShopCartAfterEvent>()
                .Unsubscribe(AddGroupVoucherOrderFlow);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Throws when the coupon is absent or null, because every command reads CouponData.
            if(!navigationContext.Parameters.ContainsKey("data"))
            {
                throw new Exception("团购券信息为空");
            }
            paySource = PaySource.ShopCart;
            if (navigationContext.Parameters.ContainsKey("paySource"))
            {
                paySource = navigationContext.Parameters.GetValue<PaySource>("paySource");
            }
            CouponData = (GroupBuyQueryCouponResp)navigationContext.Parameters["data"];
            if(CouponData == null)
            {
                throw new Exception("团购券信息为空");
            }
            CouponNo = "";
            var barCode = navigationContext.Parameters["couponno"] ?? "";
            if (CouponData.ChannelType == (int)GroupBuyChannelType.DouYin)
            {
                // DouYin codes are shown in groups of four. For example, 123456789 becomes "1234
                // 5678 9" after the trailing space is trimmed.
                CouponNo = Regex.Replace(barCode.ToString(), "(.{4})", "$1 ").Trim();
            }
            else
            {
                CouponNo = barCode.ToString();
            }
            ProductName = CouponData.ProductName;
            // The logo comes from the local channel list by channel type; with no match it stays
            // null.
            CouponSource_Logo = LocalCouponInfo
                .CouponCompanyInfos.FirstOrDefault(a => (int)a.ChannelType == CouponData.ChannelType)?.Logo;
            CouponEndTime = CouponData.CouponEndTime;
            SalePrice = CouponData.SalePrice;
            CouponTotalNum = CouponData.CouponTotalNum;
            CouponNum = CouponData.CouponNum;
            ShowCouponNum = CouponNum < CouponTotalNum;
            IsCouponVoucher = CouponData.CouponType == (int)GroupBuyCouponType.Voucher;
            // UseCount resets to 1 on each visit before the button text is computed. Passing true
            // lets an unbound coupon show the prompt popup.
            UseCount = 1;
            SetOKButtonContent(true);
        }
    }
}
