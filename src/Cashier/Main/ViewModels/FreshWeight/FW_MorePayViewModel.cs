/*
 * Runs the multi-payment screen at checkout. It builds the payment options from the configured pay
 * modes, gives each one a command and a keyboard shortcut, and sends a chosen option along one of
 * two paths. One path starts a single payment straight away. The other, used when combined payment
 * is on, adds or removes the option in the combined-payment view shown in the right-hand region.
 * IsMergePayMent is the shared switch that every Execute*Cmd handler reads to pick the path, and
 * navigation sets it up and tears it down again. Group-buy voucher updates arrive by event, are
 * kept in _mergeGroupBuyContext, and are merged into the group-buy option by ShowGroupBuyInfo.
 */
using Cashier.Common;
using Cashier.Common.Base;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Core.Event;
using Cashier.Data.DAL;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Helper;
using Cashier.Infrastructure.IO.KeyboardInputting;
using Cashier.Infrastructure.Model;
using Cashier.Interfaces;
using Cashier.Interfaces.Pay;
using Cashier.Main.Business;
using Cashier.Main.Business.HotKey;
using Cashier.Main.Business.Pay;
using Cashier.Main.Models;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.ViewModels.Member;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.ViewModels.Share;
using Cashier.Main.Views.FreshWeight;
using Cashier.Main.Views.FreshWeight.Pay;
using Cashier.Model.Context;
using Cashier.Model.DbEntity;
using Cashier.Model.Enums;
using Cashier.Model.Home;
using Cashier.Model.Pay;
using Cashier.Service.GroupBuy;
using Cashier.Service.Pay;
using Cashier.Service.Sys;
using Cashier.UIPro.Prompt;
using NLog;
using Prism.Common;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Shared.Language.Helper;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Cashier.Main.ViewModels.FreshWeight
{
    /// <summary>
    /// Prism calls OnNavigatedTo and OnNavigatedFrom on each visit. Because IsNavigationTarget
    /// always returns true, Prism reuses an existing instance instead of creating a new view model
    /// per navigation.
    /// </summary>
    public class FW_MorePayViewModel : MiveDorViewModelBase, INavigationAware
    {
        /// <summary>
        /// Name of the region that holds the right-hand payment views, such as the cash view and
        /// the combined view. Retail has its own region name and every other business version uses
        /// the fresh-weight one. Every open, close and visibility check on the right side in this
        /// class goes through this name.
        /// </summary>
        public string RightRegion
        {
            get
            {
                if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Retail)
                    return "Retail_MorePay_Right";


                return "FreshWeight_MorePay_Right";
            }
        }
        /// <summary>
        /// Maps the built-in payment kinds to their fixed hotkey types. It is filled in
        /// OnNavigatedTo, and ShowCommUseHotKey, RegisterHotHey and UnRegisterHotHey all read it.
        /// Those methods therefore depend on OnNavigatedTo having run first.
        /// </summary>
        private Dictionary<PmSignType, MivedorHotKeyType> _hotKeyMapping;

        private readonly PaymentOptionsService _paymentOptionsService;
        private readonly IOperationCheck _operationCheck;


        private readonly IAmountCalculator _amountCalculator;
        private readonly GroupBuyService _groupBuyService;

        /// <summary>
        /// Every hotkey method below calls GetAll on this table again. Nothing is cached between
        /// calls, so each call sees the current stored rows.
        /// </summary>
        private readonly EntityBaseDAL<pos_hotkey_new> _hotkeyDAL = new();

        private ObservableCollection<PayTypeModel> _paymentOptions;
        /// <summary>
        /// Options shown as payment buttons. InitPayMent replaces the whole collection, so bindings
        /// receive a new instance. Other handlers change items in place (IsChecked, LableList,
        /// IsOnlinePay) or remove entries. The setter raises a change only when the reference
        /// differs.
        /// </summary>
        public ObservableCollection<PayTypeModel> PaymentOptions
        {
            get { return _paymentOptions; }
            set
            {
                if (object.Equals(_paymentOptions, value))
                {
                    return;
                }

                _paymentOptions = value;
                this.OnPropertyChanged(ViewModelPropertyConst.PaymentOptions);
            }
        }

        private readonly MemberViewModel _memberViewModel;

        public MemberViewModel MemberContext => _memberViewModel;

        /// <summary>
        /// This and the three shortcut texts below are filled by ShowCommUseHotKey with
        /// HotKeyManager's display text, or set to empty when shortcuts are hidden. The ordinal
        /// comparison skips notifications when the text is unchanged.
        /// </summary>
        private string _changePriceShortcutKey;
        /// <summary>
        /// 改价快捷键内容
        /// </summary>
        public string ChangePriceShortcutKey
        {
            get { return _changePriceShortcutKey; }
            set
            {
                if (string.Equals(_changePriceShortcutKey, value, StringComparison.Ordinal))
                {
                    return;
                }

                _changePriceShortcutKey = value;
                this.OnPropertyChanged(ViewModelPropertyConst.ChangePriceShortcutKey);
            }
        }

        private string _moJiaoShortcutKey;
        /// <summary>
        /// 抹角快捷键内容
        /// </summary>
        public string MoJiaoShortcutKey
        {
            get { return _moJiaoShortcutKey; }
            set
            {
                if (string.Equals(_moJiaoShortcutKey, value, StringComparison.Ordinal))
                {
                    return;
                }

                _moJiaoShortcutKey = value;
                this.OnPropertyChanged(ViewModelPropertyConst.MoJiaoShortcutKey);
            }
        }

        private string _moFenShortcutKey;
        /// <summary>
        /// 抹分快捷键内容
        /// </summary>
        public string MoFenShortcutKey
        {
            get { return _moFenShortcutKey; }
            set
            {
                if (string.Equals(_moFenShortcutKey, value, StringComparison.Ordinal))
                {
                    return;
                }

                _moFenShortcutKey = value;
                this.OnPropertyChanged(ViewModelPropertyConst.MoFenShortcutKey);
            }
        }

        private string _couponShortcutKey;
        /// <summary>
        /// 优惠券快捷键内容
        /// </summary>
        public string CouponShortcutKey
        {
            get { return _couponShortcutKey; }
            set
            {
                if (string.Equals(_couponShortcutKey, value, StringComparison.Ordinal))
                {
                    return;
                }

                _couponShortcutKey = value;
                this.OnPropertyChanged(ViewModelPropertyConst.CouponShortcutKey);
            }
        }

        private bool _useChangePrice;
        public bool UseChangePrice
        {
            get { return _useChangePrice; }
            set
            {
                if (_useChangePrice == value)
                {
                    return;
                }

                _useChangePrice = value;
                this.OnPropertyChanged(ViewModelPropertyConst.UseChangePrice);
            }
        }

        private bool _useRoundJiao;
        public bool UseRoundJiao
        {
            get { return _useRoundJiao; }
            set
            {
                if (_useRoundJiao == value)
                {
                    return;
                }

                _useRoundJiao = value;
                this.OnPropertyChanged(ViewModelPropertyConst.UseRoundJiao);
            }
        }

        private bool _useRoundFen;
        public bool UseRoundFen
        {
            get { return _useRoundFen; }
            set
            {
                if (_useRoundFen == value)
                {
                    return;
                }

                _useRoundFen = value;
                this.OnPropertyChanged(ViewModelPropertyConst.UseRoundFen);
            }
        }

        /// <summary>
        /// False means a clicked option starts its own single payment. True means the option goes
        /// to UpdateMergePayList and appears as a row in the combined view. PerformCheckedCmd sets
        /// it through the CheckPayWay callback. It is forced on for Retail and for group-buy
        /// arrivals, and reset to false for fresh-weight on most navigations and on school-pay
        /// changes.
        /// </summary>
        private bool _isMergePayMent;

        /// <summary>
        /// 是否开启组合支付
        /// </summary>
        public bool IsMergePayMent
        {
            get { return _isMergePayMent; }
            set
            {
                if (_isMergePayMent == value)
                {
                    return;
                }

                SetProperty(ref _isMergePayMent, value);
            }
        }

        /// <summary>
        /// Bound to the delete button of a preferential item; it only forwards the item to
        /// PayHomeVM.DeleteCoupon.
        /// </summary>
        public ICommand DeleteDisItemCommand { get; }

        private OrderPreferentialViewModel _orderPreferentialVM;
        public OrderPreferentialViewModel OrderPreferentialVM
        {
            get { return _orderPreferentialVM; }
            set
            {
                if (object.Equals(_orderPreferentialVM, value))
                {
                    return;
                }

                _orderPreferentialVM = value;
                this.OnPropertyChanged(ViewModelPropertyConst.OrderPreferentialVM);
            }
        }

        private PayHomeViewModel _payHomeVM;
        public PayHomeViewModel PayHomeVM
        {
            get { return _payHomeVM; }
            set
            {
                if (object.Equals(_payHomeVM, value))
                {
                    return;
                }

                _payHomeVM = value;
                this.OnPropertyChanged(ViewModelPropertyConst.PayHomeVM);
            }
        }

        private ShoppingCartViewModel _shoppingCartVM;
        public ShoppingCartViewModel ShoppingCartVM
        {
            get { return _shoppingCartVM; }
            set
            {
                if (object.Equals(_shoppingCartVM, value))
                {
                    return;
                }

                _shoppingCartVM = value;
                this.OnPropertyChanged(ViewModelPropertyConst.ShoppingCartVM);
            }
        }
        private readonly PayCommandManager _payCommandManager;
        private readonly NavManager _navManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IContainerProvider _containerProvider;
        private readonly IDispatcherService _dispatcherService;

        /// <summary>
        /// Static, so its value is shared by every instance of this view model. Only the first
        /// instance constructed subscribes to GroupBuyFlowChanged, and instances built later never
        /// add a second subscription.
        /// </summary>
        private static bool _isReg = false;

        /// <summary>
        /// Holds the voucher state for combined payment. OnNavigatedTo takes it from the navigation
        /// parameters and clears it when the parameter is absent, and OnGroupBuyFlowChanged
        /// rebuilds it. ShowGroupBuyInfo does nothing while it is null.
        /// </summary>
        private MergeGroupBuyContext _mergeGroupBuyContext;
        private ICommand _closeCmd;
        public ICommand CloseCmd
        {
            get { return _closeCmd; }
            set
            {
                if (object.Equals(_closeCmd, value))
                {
                    return;
                }

                _closeCmd = value;
                this.OnPropertyChanged(ViewModelPropertyConst.CloseCmd);
            }
        }

        /// <summary>
        /// One command per payment family. InitPayMent copies one of these onto each option's
        /// Command according to its PmSignType. Note that MemberPoints options get N7Cmd, while N7
        /// options get QRCodeCmd.
        /// </summary>
        public DelegateCommand<PayTypeModel> ScanCmd { get; }
        public DelegateCommandAsync<PayTypeModel> CashCmd { get; }
        public DelegateCommand<PayTypeModel> MemberCmd { get; }
        public DelegateCommand<PayTypeModel> QRCodeCmd { get; }
        public DelegateCommand<PayTypeModel> SharePayCmd { get; }
        public DelegateCommand<PayTypeModel> SchoolPayCmd { get; }
        public DelegateCommand<PayTypeModel> N7Cmd { get; }
        public DelegateCommand<PayTypeModel> TuanGuoPayCmd { get; }
        public DelegateCommand<PayTypeModel> OtherCmd { get; }
        public DelegateCommand<PayTypeModel> CancelCmd { get; }
        /// <summary>
        /// The commands must exist before any call to InitPayMent, because it copies them,
        /// including CancelCmd, onto every option it creates. ShoppingCartVM is resolved from the
        /// container here instead of being injected. The school-pay and discount subscriptions are
        /// made once per instance.
        /// </summary>
        public FW_MorePayViewModel(IRegionManager regionManager, IContainerProvider containerProvider,

            OrderPreferentialViewModel orderPreferentialViewModel,
            PayHomeViewModel payHomeViewModel,
            IOperationCheck operationCheck,
            IEventAggregator eventAggregator,
            IDispatcherService dispatcherService,
            PaymentOptionsService paymentOptionsService,
            IAmountCalculator amountCalculator,
            PayCommandManager payCommandManager,
            NavManager navManager,
            MemberViewModel memberViewModel,
            GroupBuyService groupBuyService
            ) : base(regionManager)
        {
            _operationCheck = operationCheck;
            _eventAggregator = eventAggregator;
            _containerProvider = containerProvider;
            OrderPreferentialVM = orderPreferentialViewModel;
            _dispatcherService = dispatcherService;
            _paymentOptionsService = paymentOptionsService;
            _amountCalculator = amountCalculator;
            PayHomeVM = payHomeViewModel;
            _navManager = navManager;
            _memberViewModel = memberViewModel;

            ShoppingCartVM = _containerProvider.Resolve<ShoppingCartViewModel>();

            ScanCmd = new DelegateCommand<PayTypeModel>(ExecuteScanCmd);
            CashCmd = new DelegateCommandAsync<PayTypeModel>(ExecuteCashCmd);
            MemberCmd = new DelegateCommand<PayTypeModel>(ExecuteMemberCmd);
            QRCodeCmd = new DelegateCommand<PayTypeModel>(ExecuteQRCodeCmd);
            SharePayCmd = new DelegateCommand<PayTypeModel>(ExcuteSharePayCmd);
            OtherCmd = new DelegateCommand<PayTypeModel>(ExecuteOtherCmd);
            CancelCmd = new DelegateCommand<PayTypeModel>(ExecuteCancelCmd);
            N7Cmd = new DelegateCommand<PayTypeModel>(ExecuteN7Cmd);
            DeleteDisItemCommand = new DelegateCommand<PreferentialItem>(DeleteCoupon);
            SchoolPayCmd = new DelegateCommand<PayTypeModel>(ExecuteSchoolPayCmd);
            TuanGuoPayCmd = new DelegateCommand<PayTypeModel>(ExecuteTuanGuoPayCmd);
            CloseCmd = new DelegateCommand(ExecuteCloseCmd);

            _eventAggregator.GetEvent<SchoolPayParaChangeEvent>().Subscribe(OnSchoolPayPareChangeed);
            _eventAggregator.GetEvent<RefreshSupportDiscountEvent>().Subscribe(OnRefreshSupportDiscount);
            if (!_isReg)
            {
                _isReg = true;
                _eventAggregator.GetEvent<GroupBuyFlowChanged>().Subscribe(OnGroupBuyFlowChanged);
            }
            _payCommandManager = payCommandManager;
            _groupBuyService = groupBuyService;
        }
        /// <summary>
        /// 更新券触发事件
        /// </summary>
        private void OnGroupBuyFlowChanged(Dictionary<string, GroupBuyObject> dictionary)
        {
            // The payable amount is published before the empty check. It is therefore sent for
            // every notification, including one with a null or empty dictionary.
            _eventAggregator.GetEvent<UpdatePayAmountEvent>().Publish(_amountCalculator.GetPayableAmount());
            if (dictionary == null || !dictionary.Any())
            {
                return;
            }

            // The vouchers are acted on only in three cases: the combined view is visible in the
            // right region, the more-pay page is visible, or the version is Retail and Retail_Pay
            // is not visible. In every other case they are ignored here.
            bool mergerPayViewIsDisplay = MergerPayViewIsDisplay(RegionManager, RightRegion, _navManager);
            bool isShowMore = IsMorePay(RegionManager);
            bool needRefreshWhenRetail = false;
            var isShowRetailGroupBuy=IsRetailGroupBuyDisplay(RegionManager);
            needRefreshWhenRetail = GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Retail
                && !isShowRetailGroupBuy;

            if (mergerPayViewIsDisplay || isShowMore || needRefreshWhenRetail)
            {
                var dicCopy = dictionary;
                _logger.Info("消息通知更新券信息{@coupons}", dicCopy);

                // The voucher infos of all entries are totalled by GroupBuyService and stored as a
                // new context flagged as both group-buy and more-pay. This new context replaces
                // any earlier one.
                var group = dictionary.Values.Select(v => v.groupVoucherInfo).ToList();
                var totalAmt = _groupBuyService.GetGroupBuyTotalAmount(group);

                _mergeGroupBuyContext = new MergeGroupBuyContext
                {
                    isGroupBuy = true,
                    isMorePay = true,
                    voucherSumAmt = totalAmt,
                    payVoucherLst = group
                };
                _logger.Info("消息通知更新券上下文成功{@ctx}", _mergeGroupBuyContext);

                // 生鲜多支付页面可见且未开启组合支付时，开启组合支付
                if (isShowMore &&
                    GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.FreshWeight &&
                    !IsMergePayMent)
                {
                    // This branch only switches combined mode on and returns without calling
                    // ShowGroupBuyInfo. The context stored above is what later calls to
                    // ShowGroupBuyInfo use.
                    IsMergePayMent = true;
                    return;
                }

                // 零售开启组合支付，且不显示该页面
                if (needRefreshWhenRetail)
                {
                    // A pending amount of zero or less means there is nothing left to collect, so
                    // the combination command is not run. Otherwise the command runs with a null
                    // parameter, provided the manager has one.
                    var amountCalculator = _containerProvider.Resolve<IAmountCalculator>();
                    if (amountCalculator.GetPendingAmount() <= decimal.Zero)
                    {
                        return;
                    }
                    
                    _payCommandManager.CombinationCmd?.Execute(null);

                    return;
                }

                // Reached only when neither branch above returned. For example, fresh-weight with
                // combined mode already on, or only the combined view being visible. The stored
                // vouchers are then merged into the group-buy option.
                ShowGroupBuyInfo();
            }
        }

        /// <summary>
        /// 零售团购页面当前是否可见
        /// </summary>
        private bool IsRetailGroupBuyDisplay(IRegionManager regionManager)
        {
            ResolveCurrentMorePayVM();
            // The result comes only from whether Retail_Pay has an active visible view; the
            // business version is not checked here.
            return regionManager.HasActiveVisibleView("Retail_Pay");
        }

        /// <summary>
        /// Only the Retail version closes the Retail_Pay mask; for other versions the command does
        /// nothing.
        /// </summary>
        private void ExecuteCloseCmd()
        {
            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Retail)
            {
                _navManager.CloseMask("Retail_Pay");
            }
        }

        private void OnRefreshSupportDiscount()
        {
            // Rebuilds the "discount not supported" label on every option from the cart's list of
            // supported pay ways. An empty list removes the label everywhere. A first entry of
            // "ALL" means every id is supported, so only group-buy options get the label.
            // Otherwise an option gets it when its Id is not listed or it is group-buy. Example:
            // with the list ["3","5"], option Id 5 loses the label and option Id 7 gets it.
            var supportPayList = _containerProvider.Resolve<ShoppingCartService>().GetSupportPayWayList();
            if (PaymentOptions.IsNullOrEmpty())
            {
                return;
            }
            foreach (var payWay in PaymentOptions!)
            {
                var stringList = new List<string>();
                if (payWay.LableList.IsNotNullAndEmpty())
                {
                    // The labels are collected in stringList and assigned back as a new collection
                    // at the end, so LableList gets a new instance once per option.
                    stringList = payWay.LableList!.AdaptClone();
                }
                if (supportPayList.IsNullOrEmpty())
                {
                    if (stringList.Contains(Strings.discountNotSupported))
                    {
                        stringList.Remove(Strings.discountNotSupported);
                    }
                }
                else
                {
                    if ((supportPayList[0] != "ALL" && !supportPayList.Contains(payWay.Id.ToString())) || payWay.PmSign.IsGroupBuy())
                    {
                        if (!stringList.Contains(Strings.discountNotSupported))
                        {
                            // Inserted at index 0, so this label comes before the option's other
                            // labels; the Contains check keeps it from appearing twice.
                            stringList.Insert(0, Strings.discountNotSupported);
                        }
                    }
                    else
                    {
                        if (stringList.Contains(Strings.discountNotSupported))
                        {
                            stringList.Remove(Strings.discountNotSupported);
                        }
                    }
                }
                payWay.LableList = new(stringList);
            }
        }

        private void OnSchoolPayPareChangeed()
        {
            _logger.Info("收到校园通信息变更，准备更新更多支付方式");
            // The work is queued on the dispatcher because it replaces PaymentOptions and edits
            // items the view is bound to. After the rebuild, fresh-weight leaves combined mode.
            // Other versions remove the N7, SchoolPay and SharePay options, the same as
            // OnNavigatedTo does for them.
            _containerProvider.Resolve<IDispatcherService>().BeginInvoke(() =>
            {
                InitPayMent();
                if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.FreshWeight)
                {
                    IsMergePayMent = false;
                }
                else
                {
                    // ToList takes a snapshot of the matches first. Removing items from the
                    // ObservableCollection while the Where query is still enumerating it would
                    // throw InvalidOperationException.
                    foreach (var item in PaymentOptions!.Where(x => x.PmSignType == PmSignType.N7 || x.PmSignType == PmSignType.SchoolPay || x.PmSignType == PmSignType.SharePay).ToList())
                    {
                        PaymentOptions.Remove(item);
                    }
                }
            });
        }

        public void DeleteCoupon(PreferentialItem couponSingleItem)
        {
            PayHomeVM.DeleteCoupon(couponSingleItem);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Reverses what OnNavigatedTo set up: the payment hotkeys and the three event
            // subscriptions it added. Subscriptions made in the constructor stay in place.
            UnRegisterHotHey();
            _eventAggregator.GetEvent<FreshCancelPayEvent>().Unsubscribe(OnFreshCancelPay);
            _eventAggregator.GetEvent<FreshCloseRightPayViewEvent>().Unsubscribe(OnCloseRightPayView);
            _eventAggregator.GetEvent<OfflineChangeEvent>().Unsubscribe(OnOfflineChangeed);
            // Region中打开的支付视图，确保现在还存在。__*_Right
            if (RegionManager.Regions.ContainsRegionWithName(RightRegion))
            {
                _navManager.CloseMask(RightRegion);
            }

            // Once this page is left, fresh-weight rebinds the scan and cash keys to the home
            // screen's payment commands.
            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.FreshWeight)
            {
                RegisterHomePay();
            }
        }

        private void RegisterHomePay()
        {
            // Unregisters first, so every call starts with no scan or cash main binding. It then
            // points both keys at the PayCommandManager's own scan and cash commands instead of
            // this page's options.
            UnRegisterHomePay();
            var hotKeys = _hotkeyDAL.GetAll();
            HotKeyManager.BindMainHotKey(hotKeys, MivedorHotKeyType.P_ScanPay, _payCommandManager.ScanCmd);
            HotKeyManager.BindMainHotKey(hotKeys, MivedorHotKeyType.P_CashPay, _payCommandManager.CashCmd);
        }

        private void UnRegisterHomePay()
        {
            HotKeyManager.UnRegisterMainHotHey(new List<MivedorHotKeyType> { MivedorHotKeyType.P_CashPay, MivedorHotKeyType.P_ScanPay });
        }

        private void OnOfflineChangeed(bool isOffline)
        {
            // Only the change to offline is handled; going back online leaves the options
            // untouched. The N7 option is then flagged as online-pay on the dispatcher thread.
            if (isOffline)
            {
                _dispatcherService.BeginInvoke(() =>
                {
                    if (PaymentOptions.IsNotNullAndEmpty())
                    {
                        var n7 = PaymentOptions!.Where(x => x.PmSign.PmsignToPaymentType() == PmSignType.N7).FirstOrDefault();
                        if (n7 != null)
                        {
                            n7.IsOnlinePay = true;
                        }
                    }
                });
            }
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The order matters here. Subscriptions come first, then the hotkey map, which
            // InitPayMent needs through ShowCommUseHotKey and RegisterHotHey. The options are
            // rebuilt before the navigation context is read.
            _eventAggregator.GetEvent<FreshCancelPayEvent>().Subscribe(OnFreshCancelPay);
            _eventAggregator.GetEvent<FreshCloseRightPayViewEvent>().Subscribe(OnCloseRightPayView);
            _eventAggregator.GetEvent<OfflineChangeEvent>().Subscribe(OnOfflineChangeed);
            
            _hotKeyMapping = new Dictionary<PmSignType, MivedorHotKeyType>
            {
                { PmSignType.Scan, MivedorHotKeyType.P_ScanPay },
                { PmSignType.Cash, MivedorHotKeyType.P_CashPay },
                { PmSignType.N7, MivedorHotKeyType.N_7 },
                { PmSignType.Member, MivedorHotKeyType.P_MemberPay },
                { PmSignType.SchoolPay, MivedorHotKeyType.P_SchoolPay },
                { PmSignType.SharePay, MivedorHotKeyType.GroupBuyVerification }
            };

            InitPayMent();
            var isGroup = false;
            var isMergerM = false;
            // A missing parameter and a parameter whose value is null both end with a null context
            // and both flags false.
            if (navigationContext.Parameters.ContainsKey("MergeGroupBuyContext"))
            {
                _mergeGroupBuyContext = navigationContext.Parameters.GetValue<MergeGroupBuyContext>("MergeGroupBuyContext");

                if (_mergeGroupBuyContext != null)
                {
                    isGroup = _mergeGroupBuyContext.isGroupBuy;
                    isMergerM = _mergeGroupBuyContext.isMorePay;
                }
            }
            else
            {
                _mergeGroupBuyContext = null;
            }
            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.FreshWeight)
            {
                //从多支付信息过来
                if (isMergerM || !isGroup)
                {
                    // Fresh-weight keeps its current combined setting only when it arrives with a
                    // group-buy context that is not flagged as more-pay; every other arrival turns
                    // combined mode off. Example: isGroup=true and isMergerM=false keeps the
                    // value, while isGroup=false resets it to false.
                    IsMergePayMent = false;
                }
            }
            else
            {
                // Versions other than fresh-weight do not offer N7, SchoolPay or SharePay here, so
                // those options are removed right after the rebuild.
                foreach (var item in PaymentOptions!.Where(x => x.PmSignType == PmSignType.N7 || x.PmSignType == PmSignType.SchoolPay || x.PmSignType == PmSignType.SharePay).ToList())
                {
                    PaymentOptions.Remove(item);
                }
            }
            OrderPreferentialVM.AutoRoundMoney();
            // Retail always runs in combined mode. The switch is forced on, the combined view is
            // cleared through FWMergePayClearEvent, and FW_MergePayView is then opened in the
            // right region.
            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Retail)
            {
                IsMergePayMent = true;
            }
            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Retail)
            {
                _eventAggregator.GetEvent<FWMergePayClearEvent>().Publish();
                _navManager.RequestNavigate<FW_MergePayView>(RightRegion);
            }

            // For a group-buy arrival whose first voucher is present, combined mode is turned on
            // and the vouchers are merged into the group-buy option. The prompt built from the
            // pending amount is always logged but shown as a toast only when the amount is above
            // zero. For example, 12.50 pending shows the toast, while 0 only logs it.
            if (isGroup)
            {
                List<GroupVoucherInfo> listGroup = _mergeGroupBuyContext.payVoucherLst;
                if (listGroup != null && listGroup[0] != null)
                {
                    IsMergePayMent = true;
                    ShowGroupBuyInfo();

                    var pendingAmt = _amountCalculator.GetPendingAmount();
                    var toastStr = $"剩余¥{pendingAmt}待收款，请选择支付方式";
                    _logger.Info(toastStr);
                    if (pendingAmt > decimal.Zero)
                    {
                        Toast.Show(toastStr);
                    }
                }
            }
        }

        /// <summary>
        /// 解析当前的多支付窗口赋予赋予组合支付数据
        /// </summary>
        private FW_MorePayViewModel ResolveCurrentMorePayVM()
        {
            // Returns the instance the container resolves: this class for non-Retail versions and
            // MorePayViewModel for Retail. Because the return type is this class, MorePayViewModel
            // must derive from it.
            if (GlobalObject.SaleConfig.BusinessVersion != BusinessVersion.Retail)
            {
                return _containerProvider.Resolve<FW_MorePayViewModel>();
            }

            return _containerProvider.Resolve<MorePayViewModel>();
        }

        /// <summary>
        /// 添加一个组合付支付行
        /// </summary>
        /// <param name="voucherSumAmt"></param>
        /// <param name="payVoucherLst"></param>
        public void AddGroupBuyCombo(decimal voucherSumAmt, List<GroupVoucherInfo> payVoucherLst, FW_MorePayViewModel morePayVM)
        {
            // Works on the options of the morePayVM passed in, which need not be this instance.
            // The first group-buy option keeps its existing vouchers and gains each incoming one
            // whose VerifyNo is new. Example: existing A and B plus incoming B and C gives A, B
            // and C.
            var pModel = morePayVM.PaymentOptions!.FirstOrDefault(o => o.PmSign.IsGroupBuy());

            var nVoucherLst = new List<GroupVoucherInfo>();
            if (pModel.GroupVoucherList?.Any() == true)
            {
                nVoucherLst = pModel.GroupVoucherList.ToList();
            }

            foreach (var item in payVoucherLst)
            {
                // FindIndex returns -1 when no voucher matches, so this condition means the
                // VerifyNo is not yet in the list.
                if (nVoucherLst.FindIndex((o) => o.VerifyNo == item.VerifyNo) <= -1)
                {
                    nVoucherLst.Add(item);
                }
            }

            // PayAmt is replaced by the given total rather than added to the old amount, so the
            // caller must pass the full voucher sum.
            pModel.PayAmt = voucherSumAmt;
            pModel.GroupVoucherList = nVoucherLst;
            // With isDelete left false, UpdateMergePayList publishes Create for a group-buy option
            // even when it is unchecked. The row is therefore added or refreshed unless one of
            // that method's own checks stops it first.
            morePayVM.UpdateMergePayList(pModel);
        }

        /// <summary>
        /// 关闭支付界面
        /// </summary>
        private void OnCloseRightPayView()
        {
            // Closing the right view is treated the same as a cancel: every option is unchecked.
            OnFreshCancelPay();
        }
        /// <summary>
        /// 生鲜称重主页销售金额变更
        /// </summary>
        public void OnFreshCancelPay()
        {
            // The null check covers a cancel that arrives before any options were built. Only
            // IsChecked changes; no region and no combined row is touched.
            if (PaymentOptions == null)
            {
                return;
            }

            foreach (var item in PaymentOptions)
            {
                item.IsChecked = false;
            }
        }

        public static string GetPayModeDisplayName(SymeDorPayMode posPayMode)
        {
            // A null pay mode throws instead of returning an empty name. Otherwise the PmSign is
            // mapped to its payment type, and that type's description is passed to
            // LocalizationHelper.GetString to get the text.
            if (posPayMode == null)
            {
                throw new ArgumentNullException(nameof(posPayMode), "支付方式实体不能为null");
            }

            return LocalizationHelper.GetString(posPayMode.PmSign.PmsignToPaymentType().GetDescription());
        }
        /// <summary>
        /// 刷新或初始化支付方式
        /// </summary>
        private void InitPayMent()
        {
            // An empty master list returns before PaymentOptions is touched, so the previous
            // options, labels, shortcut texts and key bindings stay as they were.
            List<SymeDorPayMode> payMents = _containerProvider.Resolve<PayConfigService>().GetAllPayMasterList();
            if (!payMents.Any())
                return;

            var payTypeModels = new List<PayTypeModel>();

            foreach (var posPayMode in payMents)
            {
                var paymentType = posPayMode.PmSign.PmsignToPaymentType();

                // Merge modes never become buttons; combined payment is checked separately through
                // PmSignType.Merge in PerformCheckedCmd.
                if (paymentType == PmSignType.Merge)
                {
                    continue;
                }

                PayTypeModel payTypeModel;

                // Group-buy modes use the GroupBuyPayTypeModel subtype and the static display-name
                // helper. Other modes use the pay mode's own GetPayModeDisplayName(). Both kinds
                // share CancelCmd.
                if (posPayMode.PmSign.IsGroupBuy())
                {
                    payTypeModel = new GroupBuyPayTypeModel
                    {
                        Text = GetPayModeDisplayName(posPayMode),
                        PmSign = posPayMode.PmSign,
                        PmSignType = paymentType,
                        Tag = _paymentOptionsService.GetPayTypeTag(paymentType),
                        CancelCommand = CancelCmd,
                        Id = posPayMode.Id,
                    };
                }
                else
                {
                    payTypeModel = new PayTypeModel
                    {
                        Text = posPayMode.GetPayModeDisplayName(),
                        PmSign = posPayMode.PmSign,
                        PmSignType = paymentType,
                        Tag = _paymentOptionsService.GetPayTypeTag(paymentType),
                        CancelCommand = CancelCmd,
                        Id = posPayMode.Id,
                    };
                }

                // Attaches the command and flags for each kind. IsOnlinePay is set to true for
                // scan, member, share, group-buy and member-points options, while cash and the
                // default branch leave it as it is. Group-buy kinds have their localized name
                // overwritten with the GroupBuyVerification text. SchoolPay and GroupMealPay share
                // the same command.
                switch (paymentType)
                {
                    case PmSignType.Scan:
                        payTypeModel.Command = ScanCmd;
                        payTypeModel.IsOnlinePay = true;
                        break;
                    case PmSignType.Cash:
                        payTypeModel.Command = CashCmd;
                        break;
                    case PmSignType.Member:
                        payTypeModel.Command = MemberCmd;
                        payTypeModel.IsOnlinePay = true;
                        break;
                    case PmSignType.N7:
                        payTypeModel.Command = QRCodeCmd;
                        payTypeModel.LableList = new() { Strings.Offline1 };
                        // For example, IsOnline=false with an access status other than OFFLINE
                        // gives true, while IsOnline=true always gives false.
                        payTypeModel.IsOnlinePay = !GlobalData.Instance.IsOnline && ShareData.AccessStatus != Infrastructure.Enums.AccessStatus.OFFLINE;
                        break;
                    case PmSignType.SharePay:
                        payTypeModel.Command = SharePayCmd;
                        payTypeModel.LableList = new() { Strings.OrderSharePayment };
                        payTypeModel.IsOnlinePay = true;
                        break;
                    case PmSignType.SchoolPay:
                    case PmSignType.GroupMealPay:
                        payTypeModel.Command = SchoolPayCmd;
                        if (ObtarexPayManger.Instance.IsNotConnect())
                        {
                            payTypeModel.IsNotConnect = true;
                        }
                        break;
                    case PmSignType.GroupVoucher:
                    case PmSignType.NoCardPay:
                    case PmSignType.NoAccountPayforme:
                        payTypeModel.Command = TuanGuoPayCmd;
                        payTypeModel.Text = Strings.GroupBuyVerification;
                        payTypeModel.IsOnlinePay = true;
                        // Any OpenStatus other than 1 marks the group-buy option as not active.
                        if (LocalCouponInfo.OpenStatus != 1)
                        {
                            payTypeModel.IsNotActiveGroup = true;
                        }
                        break;
                    case PmSignType.MemberPoints:
                        payTypeModel.Command = N7Cmd;
                        payTypeModel.IsOnlinePay = true;
                        break;
                    default:
                        payTypeModel.Command = OtherCmd;
                        break;
                }

                payTypeModel.PosPayMode = posPayMode;
                // CheckPmSign keeps at most one option of the GroupVoucher, NoCardPay and
                // NoAccountPayforme family. All other kinds are always added, even when they
                // repeat.
                if (CheckPmSign(paymentType, payTypeModels))
                {
                    payTypeModels.Add(payTypeModel);
                }
            }

            // The old collection is cleared before the new one is assigned, so anything still
            // holding the old instance also sees it empty. Labels, shortcut texts and key bindings
            // are then rebuilt from the new options.
            if (PaymentOptions?.Any() == true)
            {
                PaymentOptions.Clear();
            }
            PaymentOptions = new(payTypeModels);
            OnRefreshSupportDiscount();
            ShowCommUseHotKey();
            RegisterHotHey();
        }
        /// <summary>
        /// 检测部分支付方式是否已存在，同类只保留一个
        /// </summary>
        public bool CheckPmSign(PmSignType pmSignType, List<PayTypeModel> ptypeList)
        {
            // Kinds outside the group-buy family are never filtered.
            if (pmSignType != PmSignType.GroupVoucher && pmSignType != PmSignType.NoCardPay && pmSignType != PmSignType.NoAccountPayforme)
            {
                return true;
            }

            // Once any option whose PmSign is one of these values is in the list, later GroupVoucher,
            // NoCardPay or NoAccountPayforme modes are dropped. The order of the master list
            // therefore decides which one stays.
            string[] targetSigns = new string[] { "12", "13", "16" };

            return !ptypeList.Any(p => targetSigns.Contains(p.PmSign));
        }
        private bool IsExistsGroupBuy()
        {
            // A null PaymentOptions gives false instead of throwing.
            return PaymentOptions?.ToList()?.Any(item => item.PmSign.IsGroupBuy()) == true;
        }

        private void ExecuteCancelCmd(PayTypeModel payTypeModel)
        {
            // Cancel is ignored when the right region is not registered. Outside combined mode,
            // and with no group-buy option in the list, the right view is simply closed. Otherwise
            // the option goes through UpdateMergePayList with isDelete set, so a group-buy option
            // publishes Delete when it is unchecked.
            if (!RegionManager.Regions.ContainsRegionWithName(RightRegion))
            {
                return;
            }

            if (!IsMergePayMent && !IsExistsGroupBuy())
            {
                _navManager.CloseMask(RightRegion);
                return;
            }

            UpdateMergePayList(payTypeModel, true);
        }

        private void CanNotPay(object obj)
        {
            // Callback from the access check. It only acts when given an SymeDorPayMode, and then
            // unchecks the matching option.
            if (obj is SymeDorPayMode posPayMode)
            {
                if (PaymentOptions.IsNullOrEmpty())
                {
                    return;
                }
                var pModel = PaymentOptions!.Where(x => x.PmSign == posPayMode.PmSign).FirstOrDefault();
                if (pModel != null)
                    pModel.IsChecked = false;
            }
        }

        private void ExecuteScanCmd(PayTypeModel payTypeModel)
        {
            // Scan is refused while offline: a warning toast is shown, the scan option is
            // unchecked, and nothing else happens.
            if (!GlobalData.Instance.IsOnline)
            {
                Toast.Show(string.Format(Consts.OfflineBanPayType, "扫码支付"), UIPro.Prompt.IconTypeEnum.Warning);
                var item = PaymentOptions!.FirstOrDefault(o => o.PmSignType == PmSignType.Scan);
                if (item != null)
                    item.IsChecked = false;
                return;
            }
            // In single mode the right view is closed first, then the home screen's scan command
            // takes over with no parameter.
            if (!IsMergePayMent)
            {
                SinglePrePay(PmSignType.Scan);
                _payCommandManager.ScanCmd.Execute(null);
                return;
            }
            // In combined mode the access check runs before MergePayCheck, with CanNotPay as its
            // callback. MergePayCheck then refuses scan when the N7 option is already checked.
            _operationCheck.AccessCheck(1, CanNotPay, payTypeModel);
            if (!MergePayCheck(payTypeModel.PosPayMode))
            {
                return;
            }

            UpdateMergePayList(payTypeModel);
        }

        private void ExecuteN7Cmd(PayTypeModel payTypeModel)
        {
            if (!GlobalData.Instance.IsOnline)
            {
                Toast.Show(string.Format(Consts.OfflineBanPayType, "碰一碰"), UIPro.Prompt.IconTypeEnum.Warning);
                var item = PaymentOptions!.FirstOrDefault(o => o.PmSignType == PmSignType.Scan);
                if (item != null)
                    item.IsChecked = false;
                return;
            }
            // Mirrors the scan handler. In single mode the right view is closed and the manager's
            // N7 command runs.
            if (!IsMergePayMent)
            {
                SinglePrePay(PmSignType.Scan);
                _payCommandManager.N7Cmd.Execute(null);
                return;
            }
            // In combined mode MergePayCheck runs before the access check, and the access check
            // receives the pay mode that CanNotPay can match.
            if (!MergePayCheck(payTypeModel.PosPayMode))
            {
                return;
            }
            _operationCheck.AccessCheck(1, CanNotPay, payTypeModel.PosPayMode);

            UpdateMergePayList(payTypeModel);
        }

        private async Task ExecuteCashCmd(PayTypeModel payTypeModel)
        {
            // A single cash payment goes through two checks: PrePayCheck, and the cart's
            // CheckPayWay for cash with this option's id. A refusal from the cart unchecks the
            // option. Cash does not call SinglePrePay, and FW_CashView is opened in the right
            // region instead.
            if (!IsMergePayMent)
            {
                if (!_payCommandManager.PrePayCheck())
                {
                    return;
                }
                var isCanPay = await _containerProvider.Resolve<ShoppingCartService>().CheckPayWay(PmSignType.Cash, payTypeModel.Id);
                if (!isCanPay)
                {
                    payTypeModel.IsChecked = false;
                    return;
                }

                // The pending amount is read before the cash box opens and before
                // AddOrUpdateProductToOrder runs, so the cash view gets the figure from before
                // that call.
                var amount = _amountCalculator.GetPendingAmount();
                _payCommandManager.OpenCashBox(payTypeModel.PmSign);
                _payCommandManager.AddOrUpdateProductToOrder();

                var parameter = new NavigationParameters
                {
                    {
                        "PaySource", PaySource.MorePay
                    },
                    {
                        "CashAmount", amount
                    }
                };

                _navManager.RequestNavigate<FW_CashView>(RightRegion, parameter);
                return;
            }
            UpdateMergePayList(payTypeModel);
        }

        private void ExecuteMemberCmd(PayTypeModel payTypeModel)
        {
            // Member eligibility is checked in both modes, and a refusal unchecks the member
            // option. Single mode runs the manager's member command without SinglePrePay, so the
            // right view stays open.
            if (!_payCommandManager.CanExecuteMemberCmd())
            {
                var item = PaymentOptions!.FirstOrDefault(o => o.PmSignType == PmSignType.Member);
                if (item != null)
                    item.IsChecked = false;
                return;
            }
            if (!IsMergePayMent)
            {
                _payCommandManager.MemberCmd.Execute(null);
                return;
            }

            UpdateMergePayList(payTypeModel);
        }

        private void ExecuteSchoolPayCmd(PayTypeModel payTypeModel)
        {
            // School pay is refused in combined mode with a toast, and its option is unchecked.
            if (IsMergePayMent)
            {
                var schoolPayOption = PaymentOptions!.FirstOrDefault(o => o.PmSignType == PmSignType.SchoolPay);

                if (schoolPayOption != null)
                    schoolPayOption.IsChecked = false;
                Toast.Show("组合支付不支持校园通支付方式");
                return;

            }
            // SchoolPay is not among the kinds SinglePrePay closes for, so the right view stays
            // open before the school command runs.
            SinglePrePay(PmSignType.SchoolPay);
            _payCommandManager.SchoolCmd.Execute(null);
        }

        private void ExecuteQRCodeCmd(PayTypeModel payTypeModel)
        {
            // InitPayMent binds this command only to N7 options, so in combined mode those options
            // are refused here. The MergePayCheck path below handles any other option bound to
            // this command.
            if (IsMergePayMent && payTypeModel.PmSign.PmsignToPaymentType() == PmSignType.N7)
            {
                var n7Option = PaymentOptions!.FirstOrDefault(o => o.PmSignType == PmSignType.N7);

                if (n7Option != null)
                    n7Option.IsChecked = false;
                Toast.Show("组合支付不支持离线码支付方式");
                return;
            }
            if (!IsMergePayMent)
            {
                SinglePrePay(PmSignType.N7);
                _payCommandManager.QRCodeCmd.Execute(null);
                return;
            }

            if (!MergePayCheck(payTypeModel.PosPayMode))
            {
                return;
            }

            UpdateMergePayList(payTypeModel);
        }

        private void ExcuteSharePayCmd(PayTypeModel payTypeModel)
        {
            // Share pay is refused while offline. In combined mode a SharePay option is refused
            // with a toast. Any other option bound here is added to the combined list without
            // MergePayCheck.
            if (!GlobalData.Instance.IsOnline)
            {
                Toast.Show(string.Format(Consts.OfflineBanPayType, "分享付"), UIPro.Prompt.IconTypeEnum.Warning);
                var sharePayOption = PaymentOptions!.FirstOrDefault(o => o.PmSignType == PmSignType.SharePay);

                if (sharePayOption != null)
                    sharePayOption.IsChecked = false;
                return;
            }
            if (IsMergePayMent)
            {
                if (payTypeModel.PmSign.PmsignToPaymentType() == PmSignType.SharePay)
                {
                    var sharePayOption = PaymentOptions!.FirstOrDefault(o => o.PmSignType == PmSignType.SharePay);

                    if (sharePayOption != null)
                        sharePayOption.IsChecked = false;

                    Toast.Show("组合支付不支持分享付支付方式");
                    return;
                }
                else
                {
                    UpdateMergePayList(payTypeModel);
                    return;
                }
            }

            // In single mode the right view is closed, then the manager's share-pay command runs.
            SinglePrePay(PmSignType.SharePay);
            _payCommandManager.SharePayCmd.Execute(null);
        }

        /// <summary>
        /// 执行团购
        /// </summary>
        public void ExecuteTuanGuoPayCmd(PayTypeModel payTypeModel)
        {
            // Refused while offline, without unchecking any option.
            if (!GlobalData.Instance.IsOnline)
            {
                Toast.Show(string.Format(Consts.OfflineBanPayType, "团购核销"), UIPro.Prompt.IconTypeEnum.Warning);
                return;
            }

            // Both modes run the manager's group-buy command with the pay mode. Only single mode
            // first closes the right view through SinglePrePay.
            if (!IsMergePayMent)
            {
                SinglePrePay(PmSignType.GroupVoucher);
                _payCommandManager.TuanGuoPayCmd.Execute(payTypeModel.PosPayMode);
                return;
            }

            _logger.Info("执行组合支付-团购");
            _payCommandManager.TuanGuoPayCmd.Execute(payTypeModel.PosPayMode);
        }
        private void ExecuteOtherCmd(PayTypeModel payTypeModel)
        {
            // Single mode closes the right view and passes the pay mode to the manager's generic
            // command. In combined mode, MergePayCheck throws ServiceException for a disabled mode
            // of kind Other instead of returning false.
            if (!IsMergePayMent)
            {
                SinglePrePay(PmSignType.Other);
                _payCommandManager.OtherCmd.Execute(payTypeModel.PosPayMode);
                return;
            }

            if (!MergePayCheck(payTypeModel.PosPayMode))
            {
                return;
            }

            UpdateMergePayList(payTypeModel);
        }

        private void SinglePrePay(PmSignType type)
        {
            // Never closes anything in combined mode. Of the remaining calls, only the listed
            // kinds close the right view; Cash, Member, SchoolPay and every other kind leave it
            // open.
            if (IsMergePayMent)
            {
                return;
            }

            switch (type)
            {
                case PmSignType.Scan:
                case PmSignType.N7:
                case PmSignType.Other:
                case PmSignType.SharePay:
                case PmSignType.GroupVoucher:
                case PmSignType.NoCardPay:
                case PmSignType.NoAccountPayforme:

                    if (RegionManager.Regions.ContainsRegionWithName(RightRegion))
                    {
                        _navManager.CloseMask(RightRegion);
                    }
                    break;
            }
        }

        private void ShowCommUseHotKey()
        {
            // When the user settings hide shortcuts, all shortcut texts are cleared and the hotkey
            // table is not read.
            if (!_containerProvider.Resolve<UserService>().IsShowShortcutKey())
            {
                ChangePriceShortcutKey = string.Empty;
                MoJiaoShortcutKey = string.Empty;
                MoFenShortcutKey = string.Empty;
                CouponShortcutKey = string.Empty;
                foreach (var payType in PaymentOptions!)
                {
                    payType.ShortcutKey = "";
                }
                return;
            }

            var hotKeys = _hotkeyDAL.GetAll();
            var customHotKeyMap = BuildCustomPayHotKeyMap(hotKeys);

            foreach (var payType in PaymentOptions!)
            {
                // Built-in kinds take their fixed hotkey text and never consult the custom map,
                // even if a custom key is stored for their PmSign.
                if (_hotKeyMapping.TryGetValue(payType.PmSignType, out MivedorHotKeyType hotKeyType))
                {
                    payType.ShortcutKey = HotKeyManager.GetHotKeyStr(hotKeys, hotKeyType);
                    continue;
                }

                // Other kinds look up their PmSign in the custom map. The converted key text is
                // wrapped in brackets, and an empty conversion gives an empty string rather than
                // empty brackets.
                if (!string.IsNullOrWhiteSpace(payType.PmSign) && customHotKeyMap.TryGetValue(payType.PmSign, out var keyItem))
                {
                    var keyText = KeyboardInputHelper.ConbinKeysConvertString(keyItem.Item2, keyItem.Item1);
                    payType.ShortcutKey = string.IsNullOrWhiteSpace(keyText) ? string.Empty : $"[{keyText}]";
                }
                else
                {
                    payType.ShortcutKey = string.Empty;
                }
            }

            // The whole-order price change, the two rounding actions and the coupon action take
            // their texts from fixed hotkey types rather than from the options.
            ChangePriceShortcutKey = HotKeyManager.GetHotKeyStr(hotKeys, MivedorHotKeyType.P_WholeModifyPrice);
            MoJiaoShortcutKey = HotKeyManager.GetHotKeyStr(hotKeys, MivedorHotKeyType.P_MoLingJiao);
            MoFenShortcutKey = HotKeyManager.GetHotKeyStr(hotKeys, MivedorHotKeyType.P_MoLingFen);
            CouponShortcutKey = HotKeyManager.GetHotKeyStr(hotKeys, MivedorHotKeyType.P_Coupon);
        }
  
        public void RegisterHotHey()
        {
            // Skipped entirely when hotkeys are disabled globally. Each binding is added to the
            // main window's InputBindings and runs SelectOption for its option, so a key press
            // selects the option instead of running its payment command directly.
            if (!HotKeyManager.IsEnableHotKey())
            {
                return;
            }

            var hotKeys = _hotkeyDAL.GetAll();
            var customHotKeyMap = BuildCustomPayHotKeyMap(hotKeys);

            foreach (var payment in PaymentOptions!)
            {
                if (_hotKeyMapping.TryGetValue(payment.PmSignType, out MivedorHotKeyType hotKeyType))
                {
                    var key = HotKeyManager.GetKey(hotKeys, hotKeyType);
                    var keyGesture = new KeyGesture(key.Item1, key.Item2);
                    // Each lambda captures its own option, because foreach declares a new
                    // iteration variable on every pass.
                    var keyBinding = new KeyBinding(new DelegateCommand(() => SelectOption(payment)), keyGesture)
                    {
                        CommandParameter = payment.CommandParameter
                    };
                    Application.Current.MainWindow.InputBindings.Add(keyBinding);
                    continue;
                }

                if (!string.IsNullOrWhiteSpace(payment.PmSign) && customHotKeyMap.TryGetValue(payment.PmSign, out var keyGestureItem))
                {
                    var keyGesture = new KeyGesture(keyGestureItem.Item1, keyGestureItem.Item2);
                    var keyBinding = new KeyBinding(new DelegateCommand(() => SelectOption(payment)), keyGesture)
                    {
                        CommandParameter = payment.CommandParameter
                    };
                    Application.Current.MainWindow.InputBindings.Add(keyBinding);
                }
            }
        }

        private void SelectOption(PayTypeModel option)
        {
            // In single mode a key on an option that is already checked does nothing. Otherwise,
            // if scan was checked its MaskHost view is closed, every option is unchecked, and only
            // this one is checked.
            if (!IsMergePayMent)
            {
                if (option.IsChecked)
                    return;
                if (PaymentOptions!.Any(o => o.IsChecked && o.PmSignType == PmSignType.Scan))
                {
                    _navManager.CloseMask("MaskHost");//关闭扫码页面
                }

                foreach (var item in PaymentOptions)
                {
                    item.IsChecked = false;
                }
                option.IsChecked = true;
                return;
            }
            // In combined mode CommandParameter must be a PayTypeModel with a matching option; a
            // null at either step throws NullReferenceException. The matching option is checked
            // only after MergePayCheck passes.
            var posPayMode = option.CommandParameter as PayTypeModel;

            if (!MergePayCheck(option.PosPayMode))
            {
                return;
            }

            PaymentOptions!.FirstOrDefault(o => o.PmSign == posPayMode!.PmSign)!.IsChecked = true;
        }

        private bool MergePayCheck(SymeDorPayMode type)
        {
            // Scan and N7 exclude each other. Example: with N7 checked, clicking scan unchecks
            // scan, shows a toast and returns false.
            var paymentType = type.PmSign.PmsignToPaymentType();

            if (paymentType == PmSignType.Scan || paymentType == PmSignType.N7)
            {
                PmSignType conflictingMethod = paymentType == PmSignType.Scan ? PmSignType.N7 : PmSignType.Scan;
                if (PaymentOptions!.Any(o => o.IsChecked && o.PmSignType == conflictingMethod))
                {
                    PaymentOptions!.First(o => o.PmSign == type.PmSign).IsChecked = false;
                    Toast.Show("扫码支付和离线码支付不可同时使用");
                    return false;
                }
            }

            // A disabled mode of kind Other throws instead of returning false, so callers see an
            // exception rather than a refusal.
            if (!type.Enabled && paymentType == PmSignType.Other)
            {
                throw new ServiceException($"付款方式[{type.PmName}]未在前台启用，请登录商户后台开启再使用");
            }

            return true;
        }

        public void UpdateMergePayList(PayTypeModel posPayMode, bool isDelete = false, string verifyNo = "")
        {
            // Scan and member-points cannot both be checked. If both are, the incoming option is
            // unchecked, a toast is shown, and the call stops.
            if (PaymentOptions!.FirstOrDefault(t => t.IsChecked && t.PmSignType == PmSignType.Scan) != null)
            {
                if (PaymentOptions!.FirstOrDefault(t => t.IsChecked && t.PmSignType == PmSignType.MemberPoints) != null)
                {
                    PaymentOptions!.First(o => o.PmSign == posPayMode.PmSign).IsChecked = false;
                    Toast.Show("碰一碰跟扫码支付不能同时使用");
                    return;
                }
            }

            // A failed PrePayCheck stops before the combined view is shown or any event is
            // published.
            if (!_payCommandManager.PrePayCheck())
            {
                return;
            }

            // The combined view is shown or opened before the operation is published.
            DisPlayMergePayView(RegionManager, RightRegion, _navManager);
            var pModel = PaymentOptions!.FirstOrDefault(o => o.PmSign == posPayMode.PmSign);

            // Checked options give Create. An unchecked group-buy option that is not being deleted
            // also gives Create, which refreshes its vouchers. Every other case gives Delete, and
            // CheckCount runs before that event goes out and may close the right view.
            OperationType operationType;
            if (pModel.IsChecked)
            {
                operationType = OperationType.Create;
            }
            else
            {
                if (pModel.PmSign.IsGroupBuy() && !isDelete)
                {
                    operationType = OperationType.Create;
                }
                else
                {
                    operationType = OperationType.Delete;
                    CheckCount();
                }
            }

            // Publishes a tuple of the operation, the option and the voucher number. No caller in
            // this class passes a verifyNo, so it stays empty here.
            _eventAggregator.GetEvent<FWMergePayOperationEvent>().Publish((operationType, pModel, verifyNo));
        }


        /// <summary>
        /// 显示组合付款视图
        /// </summary>
        /// <param name="regionManager"></param>
        /// <param name="regionName"></param>
        /// <param name="navManager"></param>
        private void DisPlayMergePayView(IRegionManager regionManager, string regionName, NavManager navManager)
        {
            // Does nothing when the region is not registered. It navigates to FW_MergePayView when
            // the region has no active view or its first active view is of another type. If that
            // view is already active but hidden, only its Visibility is set back to Visible.
            if (!regionManager.Regions.ContainsRegionWithName(regionName))
            {
                return;
            }

            var region = regionManager.Regions[regionName];
            if (region.ActiveViews.Count() <= 0 || region.ActiveViews.FirstOrDefault().GetType() != typeof(FW_MergePayView))
            {
                navManager.RequestNavigate<FW_MergePayView>(regionName);
                return;
            }

            var element = navManager.GetContentByName(regionName);
            if (element?.Visibility != Visibility.Visible)
            {
                element!.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 是否在多支付页面
        /// </summary>
        /// <param name="regionManager"></param>
        /// <returns></returns>
        private bool IsMorePay(IRegionManager regionManager)
        {
            // Fresh-weight tests FreshWeight_MorePay; every other version tests Retail_Pay.
            ResolveCurrentMorePayVM();
            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.FreshWeight)
            {
                return regionManager.HasActiveVisibleView("FreshWeight_MorePay");
            }

            return regionManager.HasActiveVisibleView("Retail_Pay");
        }

        /// <summary>
        /// 组合支付对话框视图是否可见
        /// </summary>
        /// <param name="regionManager"></param>
        /// <param name="regionName"></param>
        /// <param name="navManager"></param>
        /// <returns></returns>
        private bool MergerPayViewIsDisplay(IRegionManager regionManager, string regionName, NavManager navManager)
        {
            // A read-only version of the tests in DisPlayMergePayView. It returns true only when
            // the region exists, its first active view is FW_MergePayView, and the content found
            // by name is Visible.
            if (!regionManager.Regions.ContainsRegionWithName(regionName))
            {
                return false;
            }

            var region = regionManager.Regions[regionName];
            if (region.ActiveViews.Count() <= 0 || region.ActiveViews.FirstOrDefault().GetType() != typeof(FW_MergePayView))
            {
                return false;
            }

            var element = navManager.GetContentByName(regionName);
            if (element == null)
            {
                return false;
            }

            if (element.Visibility == Visibility.Visible)
            {
                return true;
            }

            return false;
        }

        private void CheckCount()
        {
            // The right view stays open whenever the list contains a group-buy option, checked or
            // not. Otherwise it closes as soon as no option is checked.
            if (PaymentOptions!.Any(o => o.PmSign.IsGroupBuy()))
            {
                return;
            }

            if (!PaymentOptions!.Any(o => o.IsChecked))
            {
                _navManager.CloseMask(RightRegion);
            }
        }

        public void UnRegisterHotHey()
        {
            // Built-in keys are removed by hotkey type through HotKeyManager.
            var customTypes = new List<MivedorHotKeyType>();
            foreach (var item in _hotKeyMapping)
            {
                customTypes.Add(item.Value);
            }
            HotKeyManager.UnRegisterMainHotHey(customTypes);

            // Custom keys are removed by matching key and modifiers among the window's
            // KeyBindings. Per map entry, the first binding with that key and modifiers is
            // removed, whatever command it runs.
            var hotKeys = _hotkeyDAL.GetAll();
            var customHotKeyMap = BuildCustomPayHotKeyMap(hotKeys);
            foreach (var pair in customHotKeyMap)
            {
                var existing = Application.Current.MainWindow.InputBindings.OfType<KeyBinding>()
                    .FirstOrDefault(kb => kb.Key == pair.Value.Item1 && kb.Modifiers == pair.Value.Item2);
                if (existing != null)
                {
                    Application.Current.MainWindow.InputBindings.Remove(existing);
                }
            }
        }

        private Dictionary<string, Tuple<Key, ModifierKeys>> BuildCustomPayHotKeyMap(List<pos_hotkey_new> hotKeys)
        {
            // Builds a map from funcName, which is compared with an option's PmSign, to a key and
            // modifiers. A null table gives an empty map.
            var map = new Dictionary<string, Tuple<Key, ModifierKeys>>();
            if (hotKeys == null)
            {
                return map;
            }

            foreach (var item in hotKeys)
            {
                // A row is skipped when it is null, when its businessType is not 199, when its
                // funcName is blank, or when its key is Key.None.
                if (item == null || item.businessType != 199)
                {
                    continue;
                }

                var payTypce = item.funcName;
                if (string.IsNullOrWhiteSpace(payTypce))
                {
                    continue;
                }

                // The stored integers are cast straight to Key and ModifierKeys without range
                // checks.
                var key = (Key)item.keyValue;
                var modifiers = (ModifierKeys)item.modifiers;
                if (key == Key.None)
                {
                    continue;
                }

                // For a repeated funcName the first row wins and later rows are ignored.
                if (map.ContainsKey(payTypce))
                {
                    continue;
                }

                map.Add(payTypce, Tuple.Create(key, modifiers));
            }

            return map;
        }

        private DelegateCommand<object> checkedCmd;

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public DelegateCommand<object> CheckedCmd =>
            checkedCmd ?? (checkedCmd = new DelegateCommand<object>(PerformCheckedCmd));

        /// <summary>
        /// 组合视图点击执行的命令
        /// </summary>
        /// <param name="result"></param>
        private async void PerformCheckedCmd(object result)
        {
            // The parameter must be a boxed bool, and true means the combined toggle was switched
            // on. The callback given to CheckPayWay sets IsMergePayMent from its result and
            // re-applies the checked option when that result is true.
            if ((bool)result)
            {
                Action<bool> updateNotice = noticeResult =>
                {
                    IsMergePayMent = noticeResult;

                    //切换支付方式的时候才刷新界面
                    if (noticeResult)
                    {
                        ResetPayType();
                    }
                };

                var isCanPay = await _containerProvider.Resolve<ShoppingCartService>().CheckPayWay(PmSignType.Merge, 0, updateNotice);
                if (!isCanPay)
                {
                    return;
                }
                // After a successful check the checked option is re-applied once more and any
                // stored group-buy vouchers are shown.
                ResetPayType();
                ShowGroupBuyInfo();
            }
            else
            {
                // Switching off unchecks every option and clears the combined view through
                // FWMergePayClearEvent. IsMergePayMent itself is not changed in this branch.
                foreach (var item in PaymentOptions!)
                {
                    item.IsChecked = false;
                }
                _eventAggregator.GetEvent<FWMergePayClearEvent>().Publish();
            }
        }

        /// <summary>
        /// 显示组合支付信息
        /// </summary>
        private void ShowGroupBuyInfo()
        {
            // Needs a stored context. It shows the combined view and has the manager navigate to
            // the more-pay view with empty parameters. It then merges the context's vouchers into
            // the group-buy option of the view model ResolveCurrentMorePayVM returns, which for
            // Retail is a MorePayViewModel.
            if (_mergeGroupBuyContext is null)
                return;

            DisPlayMergePayView(RegionManager, RightRegion, _navManager);
            var vm = ResolveCurrentMorePayVM();
            NavigationParameters navPms = new();
            _payCommandManager.NavigateToMorePayView(navPms);
            AddGroupBuyCombo(_mergeGroupBuyContext.voucherSumAmt, _mergeGroupBuyContext.payVoucherLst, vm);
        }

        /// <summary>
        /// 重新更新窗口，避免检查判断导致无法显示
        /// </summary>
        private void ResetPayType()
        {
            // Only the first checked option is switched off and back on, so handlers of its
            // IsChecked change run again with the same selection. With nothing checked, nothing
            // happens.
            var currMoneyType = PaymentOptions?.FirstOrDefault(o => o.IsChecked);
            if (currMoneyType != null)
            {
                currMoneyType.IsChecked = false;
                currMoneyType.IsChecked = true;
            }
        }

        private DelegateCommand<object> previewMouseLeftButtonDownCmd;
        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public DelegateCommand<object> PreviewMouseLeftButtonDownCmd =>
            previewMouseLeftButtonDownCmd ?? (previewMouseLeftButtonDownCmd = new DelegateCommand<object>(PerformPreviewMouseLeftButtonDownCmd));

        /// <summary>
        /// Publishes FreshWeightPayCloseEvent only when the click lands on an element whose
        /// background is the TransMaskColor resource of FW_MorePayView. Clicks elsewhere are
        /// ignored, as are clicks made when the view cannot be found.
        /// </summary>
        private void PerformPreviewMouseLeftButtonDownCmd(object obj)
        {
            if (obj is not MouseButtonEventArgs e)
            {
                return;
            }

            var fwMorePayView = GetView<FW_MorePayView>("FreshWeight_MorePay");
            if (fwMorePayView is null)
            {
                return;
            }

            if (e.OriginalSource is not FrameworkElement element)
            {
                return;
            }

            // SolidColorBrush does not overload the != operator, so this is a reference
            // comparison. Only elements that use that exact resource instance match; an equal
            // colour in a different brush does not.
            if (element.GetValue(Control.BackgroundProperty) is not SolidColorBrush brush || brush != fwMorePayView.FindResource("TransMaskColor"))
            {
                return;
            }

            _eventAggregator.GetEvent<FreshWeightPayCloseEvent>().Publish();
        }
    }
}
