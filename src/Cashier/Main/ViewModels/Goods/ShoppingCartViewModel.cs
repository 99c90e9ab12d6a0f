/*
 * Backs the cashier home screen, where the shopping cart and product search share one partial view
 * model whose fields are used by every partial part. Cart rows live in ShoppingCartItems and are
 * shown through ShoppingCartDataView; SelectedOrderItem drives which row is expanded and which
 * per-item commands the view re-reads. A product chosen in search goes from a PosProductItemsModel
 * through a spec lookup, has its prices overwritten from the search row, passes a weight-stability
 * check, and only then reaches Add_Product before the search panel is reset. Remark editing, the
 * default-receipt-printing toggle, keyboard up/down selection and search history are handled here
 * too, writing their results back to ShopCartOrder or the saved settings.
 */
using Cashier;
using Cashier.Business.Product;
using Cashier.Common.Base;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Data.DAL;
using Cashier.Interfaces;
using Cashier.Interfaces.HotKey;
using Cashier.Main.Business;
using Cashier.Main.Extens;
using Cashier.Main.Mask;
using Cashier.Main.Models;
using Cashier.Main.ViewModels.Member;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.ViewModels.Share;
using Cashier.Main.Views.Goods;
using Cashier.Model;
using Cashier.Model.Context;
using Cashier.Model.DbEntity;
using Cashier.Model.Home;
using Cashier.Model.Product;
using Cashier.Model.ViewBindable;
using Cashier.Service.GroupBuy;
using Cashier.Service.Interface;
using Cashier.Service.Product;
using Cashier.Service.Sys;
using Cashier.Service.Sys.Setting;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using HardwareDevice.Enums;
using HardwareDevice.EleScale.DataTransfer;
using Infrastructure.DTO.Product;
using Infrastructure.Product;
using Member.Share.Servers;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using Printer.Core.Interface;
using Scales.Share.Interface;
using Product.Core.Interfaces;
using Shared.Language.Strings;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Cashier.Main.ViewModels.Goods
{
    /// <summary>
    /// （购物车 + 商品搜索）首页
    /// </summary>
    public partial class ShoppingCartViewModel : BindableBase, INavigationAware, IHotKey
    {
        /// <summary>
        /// Services used across the partial class; as readonly fields they can only be assigned
        /// during construction, so every partial part sees the same instances for the view model's
        /// lifetime.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        private readonly IProductService _productService;
        private readonly IPrinterModulsService _printerModulsService;
        private readonly IHangOrderServer _hangOrderServer;
        private readonly PosSettingService _posSettingService;
        private readonly ProductContactService _productContactService;
        private readonly ProductSettingService _productSettingService;
        private readonly EntityBaseDAL<pos_hotkey_new> _hotkeyDAL;
        private readonly UserService _userService;
        private readonly ShoppingCartService _shoppingCartService;
        private readonly IMemberService _memberService;
        private UpdateGoodsInfoView updateGoodsInfoView;
        private readonly GroupBuyService _groupBuyService;
        private Grid gridMain;
        /// <summary>
        /// Public thread-safe FIFO queue of cart items; ConcurrentQueue allows enqueue and dequeue
        /// from different threads without extra locking.
        /// </summary>
        public ConcurrentQueue<ShoppingCartItem> ShoppingCartItemCache;
        private ObservableCollection<ShoppingCartItem> _shoppingCartItems;
        /// <summary>
        /// View over the cart items; the SelectedOrderItem setter walks it to collapse rows, and
        /// OnBorderClick accepts its CollectionViewGroup entries, so it may be grouped.
        /// </summary>
        private ICollectionView _shoppingCartDataView;
        private ShoppingCartOrder _shopCartOrder;
        private ShoppingCartItem _selectedOrderItem;
        private ShoppingCartItem _oldSelectedOrderItem;
        private OrderPreferentialViewModel _orderPreferentialVM;
        private readonly MemberViewModel _memberViewModel;
        private bool _isSchoolPay;
        private bool _discountPopIsOpen;
        private string _guideText;
        private string _greetText;
        private string _todayMoney;
        private int _todayCount;
        private Visibility _transDataVisibility;
        private bool _isKeyboardEnabled;
        private bool _isPrintTicketStatus;
        private string _shopcartPrintxpTips;
        private string _comfirmBtnText;
        private DelegateCommand clearRemarkCmd;
        private DelegateCommand updateRemarkCmd;
        private DelegateCommand<ShoppingCartItem> onItemNameTruncatedCommand;
        private DelegateCommand<object> borderClickCommand;
        private DelegateCommand voucherFullPayFWHomeCmd;
        private int _pageSize;
        private bool _isSearchLoading;
        private bool isLoadHotKey;
        private ProductSearchManager _productSearchManager;
        private Visibility _searchVisibility;
        private Visibility _historyVisibility;
        private int _searchCount;
        private string _searchText;
        private bool _isPrintTicket;
        private bool _isPaying;
        private string _totalAmountText;
        private string _discountAmountText;
        private string _payAmountText;
        private bool _isPayEnabled;
        private string _payButtonText;
        private string defaultPayButtonTex;
        private ObservableCollection<PosProductItemsModel> _searchProducts;
        private int _pageIndex;
        private int _totalCount;
        private int _pageCount;
        private string _memberTips;
        private string _memberMoney;
        private bool _isShowMemberMoney;
        private bool _isShowMemberTips;
        private bool _btnLoginRegVis;
        private Thickness _btnImageMargin;
        private ObservableCollection<string> _hotSearchWords;
        private bool _isMore;
        private bool _isSearchPopupOpen;
        private bool _isShowVoucherFullPayBtn;
        private DelegateCommand _hangOrderCmd;
        private readonly IContainerProvider _containerProvider;
        private readonly IRegionManager _regionManager;
        private readonly NavManager _navManager;
        private Dictionary<OperationMenus, MivedorHotKeyType> _hotKeyMapping;
        private readonly PayCommandManager _payCommandManager;
        private readonly IOperationCheck _operationCheck;
        private readonly IScaleConfigService _scaleConfigService;
        private readonly IProductDetailInfoService _productDetailInfoService;
        private NotifyCollectionChangedEventHandler _cartItemsChangedHandler;
        private ObservableCollection<ShoppingCartItem> _subscribedCartItems;
        private string _hangButtonContent;
        private bool _isFetchPending;
        private readonly DictionaryService _dictionaryService;
        private string _weightText;
        private Visibility _weightVisibility;
        private WeightStatusNew _scaleWeightStatus;
        private string _weightUnit;
        private bool _isScaleOnline;
        private decimal _tareWeight;
        private decimal _unitPrice;
        private DelegateCommand _tuanGouCmd;
        private ScaleWeightData _weightData;
        private bool _isAiStart;
        private Action<IDialogResult> Action;
        private DelegateCommand quickPayCmd;
        private DelegateCommand errorOrderCmd;
        private DelegateCommand operationSortCmd;
        private ObservableCollection<ButtonBindingInfo> _operationButtons;
        private DelegateCommand scanCmd;
        private DelegateCommand cashCmd;
        private PmSignType _defaultPayType;
        private string _defaultPayTypeId;
        private SymeDorPayMode _defaultPayMode;
        private ICommand homePayCmd;
        private ObservableCollection<PaySettingItem> _paySettingItems;
        private DelegateCommand morePayCmd;
        private DelegateCommand returnFWHomeCmd;
        private DelegateCommand _removeUnavailableAdvertisementCommand;
        private DelegateCommand draveRioCmd;
        private bool _isShowActivity;
        private IPromotionService _promotionService;
        private ICommand _autoUseBestPromotionCmd;
        private ICommand _promotionSelectGiveCmd;
        private ICommand _promotionSelectCmd;

        #region 绑定属性 & 命令 
        /// <summary>
        /// 购物车的条目数据
        /// </summary>
        public ObservableCollection<ShoppingCartItem> ShoppingCartItems
        {
            get => _shoppingCartItems;
            set
            {
                // Static Equals on a collection compares references unless the type overrides it,
                // so assigning the same instance raises nothing even if its contents changed; only
                // a new collection instance triggers the notifications below.
                if (Equals(_shoppingCartItems, value))
                {
                    return;
                }

                _shoppingCartItems = value;
                // The dependent command properties are raised before the collection itself so
                // bindings re-read them whenever the whole collection is swapped.
                RaisePropertyChanged(nameof(WholeOrderCancleCommand));
                RaisePropertyChanged(nameof(CombineCmd));
                RaisePropertyChanged(nameof(MorePayCmd));
                RaisePropertyChanged(nameof(ShoppingCartItems));
            }
        }

        /// <summary>
        /// 购物车单条数据
        /// </summary>
        public ICollectionView ShoppingCartDataView
        {
            get => _shoppingCartDataView;
            set
            {
                if (Equals(_shoppingCartDataView, value))
                {
                    return;
                }

                _shoppingCartDataView = value;
                RaisePropertyChanged(nameof(ShoppingCartDataView));


            }
        }

        /// <summary>
        /// 购物车对象
        /// </summary>
        public ShoppingCartOrder ShopCartOrder
        {
            get => _shopCartOrder;
            set
            {
                if (Equals(_shopCartOrder, value))
                {
                    return;
                }

                _shopCartOrder = value;
                // ClearRemarkCmd and UpdateRemarkCmd are cached on first read, so raising their
                // names makes bindings re-query the same instances rather than receive new ones.
                RaisePropertyChanged(nameof(ClearRemarkCmd));
                RaisePropertyChanged(nameof(UpdateRemarkCmd));
                RaisePropertyChanged(nameof(WholeOrderCancleCommand));
                RaisePropertyChanged(nameof(OrderRemarkCmd));
                RaisePropertyChanged(nameof(MorePayCmd));
                RaisePropertyChanged(nameof(ShopCartOrder));
            }
        }

        /// <summary>
        /// 购物车选中项
        /// </summary>
        public ShoppingCartItem SelectedOrderItem
        {
            set
            {
                // Returning early here, on top of SetProperty's own equality check, means the
                // DeleteCommand and CombineCmd notifications at the end run only when the
                // selection actually changes.
                if (Equals(_selectedOrderItem, value))
                {
                    return;
                }

                // SetProperty from Prism stores the value and raises PropertyChanged, returning
                // true only when the value differed, so the expand/collapse pass runs once per
                // real change.
                if (SetProperty(ref _selectedOrderItem, value))
                {
                    // Requires ShoppingCartDataView to be set before any selection is made; a null
                    // view makes this foreach throw. Entries that are not ShoppingCartItem are
                    // skipped by the type check.
                    foreach (var item in ShoppingCartDataView)
                    {
                        if (item is ShoppingCartItem shoppingCartItem)
                        {
                            shoppingCartItem.IsExpand = false;
                        }
                    }

                    // Every row is collapsed first and then only the new selection is expanded, so
                    // at most one row is expanded; setting null leaves all rows collapsed.
                    if (SelectedOrderItem != null)
                    {
                        SelectedOrderItem.IsExpand = true;
                    }
                }

                // DeleteCommand's getter builds a new DelegateCommand on every read, so raising it
                // makes bound controls pick up a fresh command instance after each selection
                // change.
                RaisePropertyChanged(nameof(DeleteCommand));
                RaisePropertyChanged(nameof(CombineCmd));
            }
            get => _selectedOrderItem;
        }

        /// <summary>
        /// 购物车选中项
        /// </summary>
        public ShoppingCartItem OldSelectedOrderItem
        {
            get => _oldSelectedOrderItem;
            set
            {
                if (Equals(_oldSelectedOrderItem, value))
                {
                    return;
                }
                _oldSelectedOrderItem = value;

                RaisePropertyChanged(nameof(OldSelectedOrderItem));
            }
        }

        /// <summary>
        /// 模块注册管理器
        /// </summary>
        public IRegionManager TRegionManager => _regionManager;

        /// <summary>
        /// 优惠框的实例对象
        /// </summary>
        public OrderPreferentialViewModel OrderPreferentialVM
        {
            get => _orderPreferentialVM;
            set
            {
                if (Equals(_orderPreferentialVM, value))
                {
                    return;
                }
                _orderPreferentialVM = value;

                // DeleteDisItemCommand also returns a new command on each read; raising it rebinds
                // the discount list's delete action to the newly assigned preferential view model.
                RaisePropertyChanged(nameof(DeleteDisItemCommand));//优惠列表 删除命令

                RaisePropertyChanged(nameof(OrderPreferentialVM));//优惠列表

            }
        }

        /// <summary>
        /// 会员视图
        /// </summary>
        public MemberViewModel MemberContext => _memberViewModel;

        /// <summary>
        /// 是否显示优惠详情框
        /// </summary>
        public bool DiscountPopIsOpen
        {
            get => _discountPopIsOpen;
            set
            {
                if (_discountPopIsOpen == value)
                {
                    return;
                }

                _discountPopIsOpen = value;
                RaisePropertyChanged(nameof(DiscountPopIsOpen));
            }
        }

        /// <summary>
        /// 待扫描和搜索商品的指导提示
        /// </summary>
        public string GuideText
        {
            get => _guideText;
            set
            {
                // Ordinal comparison treats null and empty as different, so switching GuideText
                // between null and "" still raises a change; the same guard pattern is used by the
                // other text properties.
                if (string.Equals(_guideText, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref _guideText, value);
            }
        }

        //问候语的文本
        public string GreetText
        {
            get => _greetText;
            set
            {
                if (string.Equals(_greetText, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref _greetText, value);
            }
        }

        /// <summary>
        /// 本金今日收款文本
        /// </summary>
        public string TodayMoney
        {
            get => _todayMoney;
            set
            {
                if (string.Equals(_todayMoney, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref _todayMoney, value);
            }
        }

        /// <summary>
        /// 本金今日收款笔数
        /// </summary>
        public int TodayCount
        {
            get => _todayCount;
            set
            {
                if (_todayCount == value)
                {
                    return;
                }

                SetProperty(ref _todayCount, value);
            }
        }

        /// <summary>
        /// 订单备注区域的可见性
        /// </summary>
        public Visibility TransDataVisibility
        {
            get => _transDataVisibility;
            set
            {
                if (_transDataVisibility == value)
                {
                    return;
                }

                SetProperty(ref _transDataVisibility, value);
            }
        }

        /// <summary>
        /// 是否启用 Home 页面的键盘操作
        /// </summary>
        public bool IsKeyboardEnabled
        {
            get => _isKeyboardEnabled;
            set
            {
                if (_isKeyboardEnabled == value)
                {
                    return;
                }

                SetProperty(ref _isKeyboardEnabled, value);
                // OnItemNameTruncated reads IsKeyboardEnabled when deciding whether to open the
                // name popup, so its command is re-raised whenever keyboard mode toggles.
                RaisePropertyChanged(nameof(OnItemNameTruncatedCommand));
            }
        }

        /// <summary>
        /// 是否显示打印开关（购物车和折屏按钮区域）
        /// </summary>
        public bool IsPrintTicketStatus
        {
            get => _isPrintTicketStatus;
            set
            {
                if (_isPrintTicketStatus == value)
                {
                    return;
                }

                SetProperty(ref _isPrintTicketStatus, value);
            }
        }

        /// <summary>
        /// 打印开关弹窗的提示文字
        /// </summary>
        public string ShopcartPrintxpTips
        {
            get => _shopcartPrintxpTips;
            set
            {
                if (string.Equals(_shopcartPrintxpTips, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref _shopcartPrintxpTips, value);
            }
        }

        /// <summary>
        /// 打印开关弹窗的确定按钮文字
        /// </summary>
        public string ComfirmBtnText
        {
            get => _comfirmBtnText;
            set
            {
                if (string.Equals(_comfirmBtnText, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref _comfirmBtnText, value);
            }
        }

        private ObservableCollection<CarouselPageItem> carouselItems = null;
        /// <summary>
        /// 轮播的数据
        /// </summary>
        public ObservableCollection<CarouselPageItem> CarouselItems
        {
            get => carouselItems;
            set
            {
                if (Equals(carouselItems, value))
                {
                    return;
                }
                SetProperty(ref carouselItems, value);
            }
        }

        private bool isShowCarousel;
        /// <summary>
        /// 是否显示轮播
        /// </summary>
        public bool IsShowCarousel
        {
            get => isShowCarousel;
            set
            {
                if (isShowCarousel == value)
                {
                    return;
                }
                SetProperty(ref isShowCarousel, value);
            }
        }

        /// <summary>
        /// 显示打印开关弹窗
        /// </summary>
        public DelegateCommand ShowPrintTipCommand
        {
            get
            {
                // A new DelegateCommand is created on every read of this property; nothing is
                // cached.
                return new DelegateCommand(ShowPrintTip);
            }
        }

        /// <summary>
        /// 挂单的命令
        /// </summary>
        public DelegateCommand TempSaveCommand
        {
            get
            {
                return new DelegateCommand(CashPayMethed);
            }
        }

        #endregion
        /// <summary>
        /// 商品商品显示样式信息类
        /// </summary>
        ItemsControl GoodsItems = null;

        /// <summary>
        /// 数量按钮：执行增加/减少数量的方法
        /// </summary>
        public DelegateCommandAsync<string> ModifyNumCommand { get { return new DelegateCommandAsync<string>(ModifyNumCommandMethod); } }
        /// <summary>
        /// 商品按钮：执行重量称/多规格商品/赠品的方法
        /// </summary>
        public DelegateCommandAsync<string> ModifyGoodsCommand { get { return new DelegateCommandAsync<string>(ModifyGoodsCommandMethod); } }

        /// <summary>
        /// Clicking a group header passes the WPF GroupItem to GroupItemClickComandMethod; like the
        /// commands above, a new instance is created per read.
        /// </summary>
        public DelegateCommand<GroupItem> GroupItemClickComand { get { return new DelegateCommand<GroupItem>(GroupItemClickComandMethod); } }

        /// <summary>
        /// 搜索商品
        /// </summary>
        public DelegateCommand SearchCommand { get { return new DelegateCommand(SearchCommandMethod); } }
        /// <summary>
        /// 搜索商品是否显示
        /// </summary>
        public DelegateCommand<string> SearchShowCommand { get { return new DelegateCommand<string>(SearchShowCommandMethod); } }


        /// <summary>
        /// 购物车界面删除某一项
        /// </summary>
        public DelegateCommand DeleteCommand { get { return new DelegateCommand(Delete); } }

        /// <summary>
        /// 优惠详情删除某一项
        /// </summary>
        public ICommand DeleteDisItemCommand { get { return new DelegateCommand<PreferentialItem>(DeleteDisItemMethod); } }



        /// <summary>
        /// 清除搜索区域的文本
        /// </summary>
        public DelegateCommand ClearSearchTextCommand { get { return new DelegateCommand(ClearSearchTextCommandMethod); } }

        /// <summary>
        /// 清除搜索记录
        /// </summary>
        public DelegateCommand ClearSearchHistoryCommand { get { return new DelegateCommand(ClearSearchHistoryCommandMethod); } }
        /// <summary>
        /// 搜索历史的点击命令
        /// </summary>
        public DelegateCommand<string> SelectedHistoryStrCommand { get { return new DelegateCommand<string>(SelectedHistoryStrCommandMethod); } }
        /// <summary>
        /// Fired with the search results ItemsControl so GoodsItemsLoadedMethod can store it and
        /// apply the display settings.
        /// </summary>
        public DelegateCommand<ItemsControl> GoodsItemsLoadedCmd { get { return new DelegateCommand<ItemsControl>(GoodsItemsLoadedMethod); } }
        /// <summary>
        /// 切换到订单详情的命令
        /// </summary>
        public DelegateCommand PreOrderCommand { get { return new DelegateCommand(PreOrderCommandMethod); } }
        /// <summary>
        /// 添加搜索出来的商品
        /// </summary>
        public DelegateCommand<object> AddProductCommand { get { return new DelegateCommand<object>(AddSearchProduct); } }

        /// <summary>
        /// Fired with the cart's container Grid, which ShoppingCartLoadedMethod keeps in gridMain.
        /// </summary>
        public DelegateCommand<Grid> ShoppingCartLoadedCmd { get { return new DelegateCommand<Grid>(ShoppingCartLoadedMethod); } }

        /// <summary>
        /// 优惠详情
        /// </summary>
        public DelegateCommand DisDetailCmd { get { return new DelegateCommand(DisDetailMethod); } }

        /// <summary>
        /// 打印开关弹窗中，点击确定按钮的命令
        /// </summary>
        public DelegateCommand PrintxpSecodeComfirmCommand { get { return new DelegateCommand(PrintxpSecodeComfirm); } }

        /// <summary>
        /// Unlike the property-style commands above, these use ?? to create the command once and
        /// return the same instance on every later read.
        /// </summary>
        public ICommand ClearRemarkCmd => clearRemarkCmd ?? (clearRemarkCmd = new DelegateCommand(PerformClearRemarkCmd));
        public ICommand UpdateRemarkCmd => updateRemarkCmd ?? (updateRemarkCmd = new DelegateCommand(PerformUpdateRemarkCmd));
        /// <summary>
        /// 显示悬浮框的命令
        /// </summary>
        public ICommand OnItemNameTruncatedCommand => onItemNameTruncatedCommand ?? (onItemNameTruncatedCommand = new DelegateCommand<ShoppingCartItem>(OnItemNameTruncated));
        /// <summary>
        /// Row click handler; receives either a cart item or a collection group and is resolved in
        /// OnBorderClick.
        /// </summary>
        public ICommand BorderClickCommand => borderClickCommand ?? (borderClickCommand = new DelegateCommand<object>(OnBorderClick));

        public ICommand VoucherFullPayFWHomeCmd => voucherFullPayFWHomeCmd ?? (voucherFullPayFWHomeCmd = new DelegateCommand(VoucherFullPayMethod));
        /// <summary>
        /// Delegates the full-voucher payment to the shared PayCommandManager; no cart state is
        /// changed here.
        /// </summary>
        private void VoucherFullPayMethod()
        {
            _payCommandManager.FullVoucherPay();
        }

        /// <summary>
        /// A cart item is selected first; if it is a combo-option product, editing starts through
        /// ShoppingCartService and the method stops. A plain cart item then falls through the group
        /// check harmlessly because it is not a CollectionViewGroup.
        /// </summary>
        private void OnBorderClick(object item)
        {
            if (item is ShoppingCartItem shoppingCartItem)
            {
                SelectedOrderItem = shoppingCartItem;
                if (shoppingCartItem.IsComboOptioonProduct)
                {
                    _shoppingCartService.EditComboOptionProduct(shoppingCartItem);
                    return;
                }
            }

            // For a group row, the first entry becomes the selection; the as-cast yields null if
            // that entry is not a ShoppingCartItem (for example a nested group), which clears the
            // selection.
            if (item is CollectionViewGroup group && group.Items.IsNotNullAndEmpty())
            {
                SelectedOrderItem = group.Items.First() as ShoppingCartItem;
            }
        }

        /// <summary>
        /// Global.FirstShowPopupEx acts as a one-time flag: on the first truncated name the popup
        /// opens only if keyboard mode is on, and the flag is cleared either way. Every later call
        /// forces ShowPopupEx to false. Trace: first call with keyboard off leaves the popup closed
        /// but still clears the flag, so no later item shows it. IsNameTruncated is set in every
        /// case.
        /// </summary>
        private void OnItemNameTruncated(ShoppingCartItem shoppingCartItem)
        {
            if (Global.FirstShowPopupEx)
            {
                if (IsKeyboardEnabled)
                {
                    shoppingCartItem.ShowPopupEx = true;
                }
                Global.FirstShowPopupEx = false;
            }
            else
            {
                shoppingCartItem.ShowPopupEx = false;
            }
            shoppingCartItem.IsNameTruncated = true;
        }

        /// <summary>
        /// 商品搜索框的内容
        /// </summary>
        /// <param name="item"></param>
        private void GoodsItemsLoadedMethod(ItemsControl item)
        {
            // Stored before the display settings are applied; each time the control loads, the
            // current Pos.Instance.Data.ProductShowInfo is re-applied.
            GoodsItems = item;

            ConfigProductShowInfo(Pos.Instance.Data.ProductShowInfo);
        }
        /// <summary>
        /// 打开优惠详情
        /// </summary>
        private void DisDetailMethod()
        {
            // Only opens the discount detail popup; closing it is done elsewhere through
            // DiscountPopIsOpen.
            DiscountPopIsOpen = true;
        }

        /// <summary>
        /// 显示打印开关弹窗的方法
        /// </summary>
        private void ShowPrintTip()
        {
            // Opens the print-switch tip and picks its texts from the current IsPrintTicket: true
            // gives shopcartPrintxpTips2 with ConfirmCheck, false gives shopcartPrintxpTips1 with
            // ConfirmUncheck.
            IsPrintTicketStatus = true;
            if (IsPrintTicket)
            {
                ShopcartPrintxpTips = Strings.shopcartPrintxpTips2;
                ComfirmBtnText = Strings.ConfirmCheck;
            }
            else
            {
                ShopcartPrintxpTips = Strings.shopcartPrintxpTips1;
                ComfirmBtnText = Strings.ConfirmUncheck;
            }
        }

        /// <summary>
        /// 打印开关，点击确定按钮之后的弹窗
        /// </summary>
        private void PrintxpSecodeComfirm()
        {
            // These initial values are overwritten in both branches below; the branch on
            // IsPrintTicket decides title, body and OK label, and ShopCartDefaultPrintReceiptText3
            // is appended to the body in both cases.
            string title = Strings.DisablePrinting;
            string content = string.Empty;
            string okButton = Strings.ConfirmCancel;
            if (IsPrintTicket)
            {
                title = Strings.EnablePrinting;
                content = Strings.ShopCartDefaultPrintReceiptText1 + Strings.ShopCartDefaultPrintReceiptText3;
                okButton = Strings.OKCancelDialog12;
            }
            else
            {
                title = Strings.DisablePrinting;
                content = Strings.ShopCartDefaultPrintReceiptText2 + Strings.ShopCartDefaultPrintReceiptText3;
                okButton = Strings.ConfirmCancel;
            }
            // Shows an OK/Cancel box with the chosen OK label and a common cancel label; the
            // returned bool is true only when the user confirms.
            var moRes = CyMessageBox.Show(title, content, CyMessageBoxButton.OKCancel, okButton, Strings.Common_Cancel);

            // On confirmation the current IsPrintTicket is saved as the default for later orders;
            // on cancel the saved config is untouched, and this method does not revert
            // IsPrintTicket itself.
            if (moRes)
            {
                // Loads the sale config, changes only IsDefaultPrintReceipt, and saves that same
                // object back through the service.
                var cfg = _posSettingService.GetSaleConfig();
                cfg.IsDefaultPrintReceipt = IsPrintTicket;
                _posSettingService.SaveSaleConfig(cfg);
            }
        }

        /// <summary>
        /// 点击备注编辑
        /// </summary>
        private void PerformUpdateRemarkCmd()
        {
            // Passes the current remark and a callback to RemarkView in the MaskHost region; the
            // edited text reaches the order only when that view invokes the callback, which routes
            // it to UpdateOrderRemark. ShopCartOrder must be non-null here since its Remark is
            // read without a check.
            NavigationParameters param = new NavigationParameters();
            param.Add("remark", ShopCartOrder.Remark);
            param.Add("callback", new Action<string>(result =>
            {
                UpdateOrderRemark(result);
            }));
            _regionManager.RequestNavigate("MaskHost", "RemarkView", param);
        }
        /// <summary>
        /// 清除备注区域中的备注信息
        /// </summary>
        public void PerformClearRemarkCmd()
        {
            // Guarded against a missing order; clearing writes an empty string, not null, to
            // Remark.
            if (ShopCartOrder != null)
                ShopCartOrder.Remark = string.Empty;
        }

        /// <summary>
        /// 向上移动选中的条目
        /// </summary>
        public void MoveUpMethod()
        {
            // Selection moves by position in ShoppingCartItems, not in the possibly grouped or
            // sorted data view. Trace: three items with index 2 selected moves to index 1.
            if (ShoppingCartItems.IsNotNullAndEmpty() && SelectedOrderItem != null)
            {
                int selectedIndex = ShoppingCartItems.IndexOf(SelectedOrderItem);
                // Covers both the first row (index 0, already at the top) and a selection not in
                // the collection (IndexOf returns -1), leaving the selection unchanged.
                if (selectedIndex <= 0)
                {
                    return;
                }

                SelectedOrderItem = ShoppingCartItems[selectedIndex - 1];
            }
        }

        /// <summary>
        /// 向下移动选中的条目
        /// </summary>
        public void MoveDownMethod()
        {
            if (ShoppingCartItems.IsNotNullAndEmpty() && SelectedOrderItem != null)
            {
                var selectedIndex = ShoppingCartItems.IndexOf(SelectedOrderItem);
                // Stops on a selection not found (-1) and at the last row. Trace: Count 3 with
                // index 2 selected gives 2 + 1 = 3, which is not below 3, so the selection stays.
                if (selectedIndex == -1 || selectedIndex + 1 >= ShoppingCartItems.Count)
                {
                    return;
                }

                SelectedOrderItem = ShoppingCartItems[selectedIndex + 1];
            }
        }

        /// <summary>
        /// 挂单的方法
        /// </summary>
        private void CashPayMethed()
        {
        }

        /// <summary>
        /// 购物车容器初始化时记录容器
        /// </summary>
        /// <param name="grid"></param>
        private void ShoppingCartLoadedMethod(Grid grid)
        {
            // Keeps the cart container in gridMain for use elsewhere in the partial class; it
            // stays unset until the Loaded command fires.
            gridMain = grid;
        }

        /// <summary>
        /// 选中历史搜索
        /// </summary>
        /// <param name="str"></param>
        public void SelectedHistoryStrCommandMethod(string str)
        {
            // Sets the search text first so SearchCommandMethod searches the history entry rather
            // than the previous input.
            ProductCode = str;
            SearchCommandMethod();
        }
        /// <summary>
        /// 添加搜索出来的产品
        /// </summary>
        /// <param name="obj"></param>
        private void AddSearchProduct(object obj)
        {
            // The parameter must be a PosProductItemsModel; any other object makes the as-cast
            // yield null and the next line throws on item.SpecId.
            PosProductItemsModel item = obj as PosProductItemsModel;
            // Looks the product up by spec id, passing whether specs are shown; when nothing is
            // found, a minimal DTO is built from the search row's id, spec, name, barcode and
            // category.
            PosProductModelDto product = _productService.GetProductBySpec(item.SpecId.ToLong(0), Pos.Instance.Data.ProductShowInfo.IsShowProductSpec);
            if (product == null)
            {
                product = new PosProductModelDto()
                {
                    specId = item.SpecId.ToLong(0),
                    id = item.ProductId,
                    name = item.ShowName,
                    barCode = item.BarCode,
                    categoryId = item.CategoryId
                };
            }
            // Prices, AI-search markers, add source and storage address are always taken from the
            // search row, even when the lookup returned a product, so the cart uses the prices
            // shown in the results.
            product.purPrice = item.PurchasePrice;
            product.costPrice = item.CostPrice;
            product.postPrice = item.PostPrice;
            product.salePrice = item.SalePrice;
            product.vipPrice = item.VipPrice;
            product.IsFromAiSearch = item.IsFromAiSearch;
            product.AiMatchId = item.AiMatchId;
            product.AddSource = item.AddSource;
            product.localAddress = item.StorageAddress;

            // Master fields are copied only when specType or packageType equals 1; for other
            // values they keep whatever the lookup or the fallback DTO held.
            if (product.specType == 1 || product.packageType == 1)
            {
                product.MasterId = item.MasterId;
                product.MasterSpecId = item.MasterSpecId;
                product.MasterOverSellFlag = item.MasterOverSellFlag;
                product.MasterInvQuantity = item.MasterInvQuantity;
                product.MasterPuName = item.MasterPuName;
            }

            // A rejected weight returns before Add_Product and before the search panel is reset,
            // so the cashier can retry the same result once the scale settles.
            if (!IsWeightStable(product))
            {
                return;
            }
            Add_Product(product);
            //清空上次搜索的文本
            SearchShowCommandMethod("0");
        }

        /// <summary>
        /// 判断称重商品重量是否稳定
        /// </summary>
        /// <returns></returns>
        private bool IsWeightStable(PosProductModelDto product)
        {
            // Blocks only when all three hold: the product is weighed, the scale status is not
            // Stable, and NetWeight is above zero. A non-weighed product always passes, and an
            // unstable reading of zero or less also passes.
            if (product.IsWeight() && !(weightStatus == WeightStatusNew.Stable) && NetWeight > 0)
            {
                Toast.Show("重量不稳定", IconTypeEnum.None);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 清除搜索历史记录
        /// </summary>
        private void ClearSearchHistoryCommandMethod()
        {
            // The empty list is persisted first, then LstHistory is replaced with a new instance
            // so bindings to the old collection are dropped and the list shows empty.
            _productSettingService.SaveGoodsSearchHistory(new ObservableCollection<string>());
            LstHistory = new ObservableCollection<string>();
        }

        /// <summary>
        ///  搜索按钮，调用 SearchReal 搜索当前条码
        /// </summary>
        private void SearchCommandMethod()
        {
            // Display settings are re-applied on every search, so a change to ProductShowInfo
            // takes effect at the next search before SearchReal runs with the current ProductCode.
            ConfigProductShowInfo(Pos.Instance.Data.ProductShowInfo);
            SearchReal(ProductCode);
        }


    }
}
