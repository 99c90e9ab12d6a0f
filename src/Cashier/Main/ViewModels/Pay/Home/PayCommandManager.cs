/*
 * Turns the cashier's payment buttons and scanned pay codes into payment flows, then settles the
 * order once it is fully paid. Each command handler calls PayCmd with a PmSignType and PayOptions.
 * PayCmd runs activation, pay-way, cart, busy and offline checks, picks the pay mode, and either
 * settles cash or bookkeeping quick pays at once or hands off to ExecutePayHandler.
 * ExecutePayHandler turns the cart into an order, takes the pending amount, checks group-buy
 * vouchers and opens the view for that payment type. ShowResult and OrderSettlement then finish
 * the sale: member points, stock deduction from the static SaleOrderProductCount that PrePayCheck
 * fills, audio, printing and upload. The per-payment fields isContionsGroupBuy, GroupBuyPayAmt and
 * IsUpdateScore carry state between these steps, so their call order matters.
 */
using Cashier.Business.Context;
using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Enums;
using Cashier.Common.Enums.PayEnums;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Model;
using Cashier.Common.Share;
using NavRegionNames = Cashier.Common.Share.RegionNames;
using ScanPayViewModel = Cashier.Main.ViewModels.Pay.Scan.ScanMainViewModel;
using Cashier.Common.Toast;
using Cashier.Dtos.Order;
using Cashier.Dtos.Param;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Invocation;
using Cashier.Infrastructure.Model;
using Cashier.Interfaces;
using Cashier.Interfaces.GroupBuy;
using Cashier.Interfaces.Pay;
using Cashier.Main.Business;
using Cashier.Main.Business.Order;
using Cashier.Main.Business.Pay;
using Cashier.Main.Business.Pay.SaveOrder;
using Cashier.Main.Extens;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.FreshWeight;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.ViewModels.Member;
using Cashier.Main.ViewModels.NavigationBar;
using Cashier.Main.ViewModels.Pay.GroupBuy;
using Cashier.Main.ViewModels.Pay.Scan;
using Cashier.Main.Views;
using Cashier.Main.Views.Activation;
using Cashier.Main.Views.FreshWeight;
using Cashier.Main.Views.Goods;
using Cashier.Main.Views.Offline.Message;
using Cashier.Main.Views.Pay.Cash;
using Cashier.Main.Views.Pay.GroupBuy;
using Cashier.Main.Views.Pay.Scan;
using Cashier.Main.Views.Pay.School;
using Cashier.Main.Views.Pay.Wap;
using Cashier.Model.Enums;
using Cashier.Model.Pay;
using Cashier.Model.Pay.Coupon;
using Cashier.Model.Pay.New;
using Cashier.Model.RequestParam.Pay;
using Cashier.Model.ResponseParam;
using Cashier.Model.ScanModel;
using Cashier.Service;
using Cashier.Service.Pay.Coupon;
using Cashier.Service.Pay.PayProcess;
using Cashier.Service.Singleton;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Utils;
using Cashier.UIPro.Windows;
using Infrastructure.Enums;
using Mapster;
using Member.Share;
using Member.Share.Event;
using Newtonsoft.Json;
using NLog;
using Order.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Shared.Model.Request;
using Shared.Services.Service.Speech;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Toast = Cashier.UIPro.Prompt.Toast;
using IconTypeEnum = Cashier.UIPro.Prompt.IconTypeEnum;

namespace Cashier.Main.ViewModels.Pay.Home
{
    /// <summary>
    /// Most services are resolved from the container at the moment of use, not injected. The
    /// instance also keeps state for the payment in progress, so calls made for one payment must
    /// not overlap with those for another.
    /// </summary>
    public class PayCommandManager
    {

        //
        // 摘要:
        //     The logger of NLog.
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set by CheckMobilePayAuth to the result of the "wx" auth query. It is static, so every
        /// instance sees the last value, including null when the query returns nothing.
        /// </summary>
        public static MobilePayAuthResult WX_PayInfo { get; set; }

        /// <summary>
        /// Set by CheckMobilePayAuth to the result of the "ali" auth query. It is static and shared
        /// in the same way as WX_PayInfo.
        /// </summary>
        public static MobilePayAuthResult ZFB_PayInfo { get; set; }

        /// <summary>
        /// Logged when PayConfig.Instance.IsPay is set, meaning another payment is under way and
        /// the new command is dropped.
        /// </summary>
        public const string IsPayingMessage = "正在支付中，忽略本次命令";
        /// <summary>
        /// Logged by PayCmd when PayConfig.Instance.IsRefreshOrder is set. The command is dropped
        /// so a payment cannot start while the order is being reloaded.
        /// </summary>
        public const string IsRefreshMessage = "正在刷新，忽略本次命令";

        /// <summary>
        /// Becomes true when CheckMobilePayAuth has to query the auth status. It goes back to false
        /// only when one of the two queries returns null.
        /// </summary>
        public bool IsVisCheckAuth { get; set; } = false;

        /// <summary>
        /// Set by AddOrUpdateProductToOrder when a group-buy coupon was used. ExecutePayHandler
        /// resets it first, then passes it to the scan and cash views.
        /// </summary>
        private bool isContionsGroupBuy = false;

        /// <summary>
        /// Amount covered by group-buy coupons, worked out in AddOrUpdateProductToOrder. It is
        /// reset with isContionsGroupBuy and sent to the scan and cash views together with it.
        /// </summary>
        private decimal GroupBuyPayAmt = 0;

        /// <summary>
        /// Decides whether ShowResult and ShowSuccessView post member points through
        /// SetOrderMemberSorce before settling. Cash and quick-pay paths set it to true and the
        /// bookkeeping path sets it to false, so it must be assigned before ShowResult runs.
        /// </summary>
        public bool IsUpdateScore;

        /// <summary>
        /// 记录订单中的商品数量，更新库存
        /// </summary>
        public static Dictionary<long, decimal> SaleOrderProductCount = new Dictionary<long, decimal>();

        private readonly NavManager _navManager;

        private readonly IEventAggregator _eventAggregator;
        private readonly PayHomeViewModel _payHomeViewModel;
        private readonly IContainerProvider _containerProvider;

        private readonly IOperationCheck _operationCheck;
        private readonly IAmountCalculator _amountCalculator;
        private readonly Printer.Core.Interface.IPrinterModulsService _printerModulsService;
        private readonly Product.Core.Interfaces.IProductStockService _productStockService;
        private readonly global::Infrastructure.Product.IProductService _productService;

        private readonly MemberViewModel _memberViewModel;
        private readonly ICouponUsageChecker _couponUsageChecher;

        /// <summary>
        /// All dependencies are stored before the commands are built, because the command delegates
        /// use these fields when they run.
        /// </summary>
        public PayCommandManager(
            NavManager navManager,
            IContainerProvider containerProvider,
            PayHomeViewModel payHomeViewModel,
            IEventAggregator eventAggregator,
            IOperationCheck operationCheck,
            IAmountCalculator amountCalculator,
            Printer.Core.Interface.IPrinterModulsService printerModulsService,
            global::Infrastructure.Product.IProductService productService,
            Product.Core.Interfaces.IProductStockService productStockService,
            MemberViewModel memberViewModel,
            ICouponUsageChecker couponUsageChecher)
        {
            _printerModulsService = printerModulsService;
            _navManager = navManager;
            _eventAggregator = eventAggregator;
            _payHomeViewModel = payHomeViewModel;
            _containerProvider = containerProvider;
            _operationCheck = operationCheck;
            _amountCalculator = amountCalculator;
            _productService = productService;
            _productStockService = productStockService;
            _memberViewModel = memberViewModel;
            _couponUsageChecher = couponUsageChecher;

            // The scan command takes an object parameter from the binding and ignores it.
            ScanCmd = new(ExecuteScanCmd);
            N7Cmd = new DelegateCommand(ExecuteN7Cmd);
            // Cash, member, QR-code and combination commands get CanExecuteCurrentCmd as their
            // can-execute predicate. The others have none.
            CashCmd = new DelegateCommand(ExecuteCashCmd, CanExecuteCurrentCmd);
            MemberCmd = new DelegateCommand(ExecuteMemberCmd, CanExecuteCurrentCmd);
            QRCodeCmd = new DelegateCommand(ExecuteQRCodeCmd, CanExecuteCurrentCmd);
            CombinationCmd = new DelegateCommand(ExecuteCombinationCmd, CanExecuteCurrentCmd);
            // The bound SymeDorPayMode is passed on as PayOptions.PosPayMode, which PayCmd uses as
            // the pay mode for PmSignType.Other.
            OtherCmd = new DelegateCommand<SymeDorPayMode>(ExecuteOtherCmd);
            SchoolCmd = new DelegateCommand(ExecuteSchoolCmd);
            SharePayCmd = new DelegateCommand(ExecuteSharePayCmd);
            // Takes a SymeDorPayMode parameter but does not read it. The group-voucher flow always
            // goes through PmSignType.GroupVoucher.
            TuanGuoPayCmd = new DelegateCommand<SymeDorPayMode>(ExecuteTuanGuoPayCmd);
        }

        public DelegateCommand<object> ScanCmd { get; }

        public ICommand SchoolCmd { get; }
        public ICommand N7Cmd { get; }

        public ICommand CashCmd { get; }

        public ICommand MemberCmd { get; }

        public ICommand QRCodeCmd { get; }

        public ICommand CombinationCmd { get; }

        public ICommand OtherCmd { get; }

        public ICommand SharePayCmd { get; set; }

        public ICommand TuanGuoPayCmd { get; set; }

        /// <summary>
        /// Read only by ExecuteCombinationCmd. PayCmd copies it into the pay mode's InputMoney, and
        /// the merge view receives it as "MemberAmount".
        /// </summary>
        public decimal InputMoney { get; set; }

        private void ExecuteTuanGuoPayCmd(SymeDorPayMode symeDorPayMode)
        {
            // The PayHomeViewModel is resolved from the container here instead of using the
            // injected _payHomeViewModel. OperationCheck runs on it before the group-voucher
            // payment starts.
            var vm = _containerProvider.Resolve<PayHomeViewModel>();
            _containerProvider.Resolve<IOperationCheck>().OperationCheck(vm);
            PayCmd(PmSignType.GroupVoucher);
        }

        private void ExecuteSharePayCmd()
        {
            PayCmd(PmSignType.SharePay);
        }

        /// <summary>
        /// Returns true in every case, so the predicate never disables the commands. All gating
        /// happens inside PayCmd and the checks it calls.
        /// </summary>
        private bool CanExecuteCurrentCmd()
        {
            return true;
        }

        /// <summary>
        /// 校园通支付
        /// </summary>
        private void ExecuteSchoolCmd()
        {
            // Runs on the UI thread because the handler shows a message box, toasts and
            // navigation, and awaits device and activation calls between them.
            InvocationHelper.DispatchInUiThreadAsync(async () =>
            {
                await _operationCheck.ActivetionCheck(0);
                // 根据当前后台配置判断是否需要检一下海马连接
                if (ObtarexPayManger.Instance.IsNotConnect()) // 需要检查连接状态保持串口连接状态
                {
                    // The message box returns true only when the user chooses to go to the
                    // connection settings. Otherwise the command just ends.
                    bool dginfo = CyMessageBox.Show("设备未连接,前往连接", CyMessageBoxButton.OKCancel, "前往连接");
                    if (dginfo)
                    {
                        // The Title key sent to SecondView depends on whether the current edu pay
                        // type is SchoolPay. If the device still reports not connected at this
                        // point, the combined campus-and-meal key replaces it.
                        string scannerlinks = GlobalData.Instance.CurEduPayType == EduPayType.SchoolPay ? "sabeiCampusAccess" : "sabeiGroupMealAccess";
                        if (ObtarexPayManger.Instance.IsNotConnect())
                        {
                            scannerlinks = "sabeiCampusAndGroupMealAccess";
                        }
                        NavigationParameters parametersView = new NavigationParameters
                        {
                            { "Title", scannerlinks }
                        };
                        // Opens SecondView in the main second region with the chosen title, then
                        // SchoolPaySetView in the work region with ShowPopop set.
                        _navManager.RequestNavigate<SecondView>("MainSecondRegion", parametersView);
                        _navManager.RequestNavigate<SchoolPaySetView>("MainSecondWorkRegion", new NavigationParameters
                        {
                            { "ShowPopop", true }
                        });
                    }
                    // Payment never starts in this branch, whatever the user chose. They must run
                    // the command again once the device is connected.
                    return;
                }
                // PrePayCheck refills SaleOrderProductCount and checks inventory. PayCmd runs the
                // same check again later in this flow.
                if (!PrePayCheck(PaySource.None))
                {
                    return;
                }

                // The offline switch in CanExecuteScanCmd has no SchoolPay case. Here it therefore
                // blocks only on a payment already in progress or a receivable amount of zero or
                // less.
                if (!CanExecuteScanCmd(MiveDorPaymentMethod.SchoolPay))
                {
                    return;
                }
                // With no terminal parameters the user gets a toast and the device is reopened,
                // but the payment is not retried; the command must be run again.
                if (Global.SchoolTerminalPara == null)
                {
                    Toast.Show("无法连上海马设备");
                    await ObtarexPayManger.Instance.Open();
                    return;
                }
                _logger.Info("执行校园通支付命令");
                PayCmd(PmSignType.SchoolPay);
            });
        }




        /// <summary>
        /// The parameter from the bound control is not used.
        /// </summary>
        private void ExecuteScanCmd(object obj)
        {
            _logger.Info("执行扫码支付命令");
            PayCmd(PmSignType.Scan);
        }

        private void ExecuteN7Cmd()
        {
            _logger.Info("执行N7支付命令");
            PayCmd(PmSignType.N7);
        }

        private void ExecuteCashCmd()
        {
            _logger.Info("执行现金支付命令");
            PayCmd(PmSignType.Cash);
        }

        private void ExecuteMemberCmd()
        {
            _logger.Info("执行会员支付命令");
            PayCmd(PmSignType.Member);
        }

        private void ExecuteQRCodeCmd()
        {
            // The offline-code payment is refused only when all three hold: the app type is not
            // Ka在线预购, the till is offline, and the access status is anything but NoAccess. In that
            // case a tip view opens in the mask host.
            if (GlobalData.Instance.CurAppType != AppChannelType.Ka在线预购 &&
                !GlobalData.Instance.IsOnline &&
                ShareData.AccessStatus != Infrastructure.Enums.AccessStatus.NoAccess)
            {
                _navManager.RequestNavigate<CannotOfflinePayTipView>(NavRegionNames.MaskHost);
                return;
            }

            _logger.Info("执行离线码支付");
            // The pay source comes from the business version: Weight for fresh mode, ShopCart
            // otherwise.
            PayCmd(PmSignType.QrCode, new PayOptions { PaySource = GetPaySource() });
        }

        private void ExecuteCombinationCmd()
        {
            // The combined payment carries the typed InputMoney through PayOptions. PayCmd later
            // copies it into the pay mode.
            PayOptions options = new() { InputMoney = InputMoney };
            PayCmd(PmSignType.Merge, options);
        }

        private void ExecuteOtherCmd(SymeDorPayMode posPayMode)
        {
            _logger.Info("执行其他支付命令");
            // The chosen custom pay mode goes into PosPayMode, which PayCmd uses as the pay mode
            // for PmSignType.Other.
            var options = new PayOptions();
            options.PaySource = GetPaySource();
            options.PosPayMode = posPayMode;
            PayCmd(PmSignType.Other, options);
        }

        /// <summary>
        /// Quick pay skips the inventory check and leaves SaleOrderProductCount untouched.
        /// Otherwise the check returns whether the sale can go ahead and replaces
        /// SaleOrderProductCount with the quantities it counted. OrderSettlement later deducts
        /// those quantities from stock.
        /// </summary>
        public bool PrePayCheck(PaySource paySource = PaySource.None)
        {
            if (paySource == PaySource.QuickPay)
            {
                return true;
            }
            var shoppingCartService = _containerProvider.Resolve<ShoppingCartService>();
            var isCanSale = true;
            // Clear empties the current dictionary before the tuple assignment below swaps in the
            // one returned by CheckOrderProductInventory.
            SaleOrderProductCount.Clear();
            (isCanSale, SaleOrderProductCount) = shoppingCartService.CheckOrderProductInventory();
            return isCanSale;
        }

        /// <summary>
        /// The checks run in this order: payment in progress, then offline, then amount. Offline
        /// blocks only Scan and PhoneScanCardPay; any other method falls through to the amount
        /// check. A receivable amount of 0 or less shows a toast and returns false.
        /// </summary>
        public bool CanExecuteScanCmd(MiveDorPaymentMethod miveDorPayment = MiveDorPaymentMethod.Scan)
        {
            if (PayConfig.Instance.IsPay)
            {
                _logger.Debug(IsPayingMessage);
                return false;
            }

            if (!GlobalData.Instance.IsOnline)
            {
                switch (miveDorPayment)
                {
                    case MiveDorPaymentMethod.Scan:
                        Toast.Show(string.Format(Consts.OfflineBanPayType, "扫码支付"), IconTypeEnum.Warning);
                        return false;
                    case MiveDorPaymentMethod.PhoneScanCardPay:
                        Toast.Show(string.Format(Consts.OfflineBanPayType, "碰一碰"), IconTypeEnum.Warning);
                        return false;
                }
            }

            if (_payHomeViewModel.ReceivableMoney <= 0)
            {
                Toast.Show("应收金额为0无法支付");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true at once when both cached auth infos have status "5". Otherwise it queries
        /// WeChat, then Alipay, and stores both results. It returns false only when both statuses
        /// are "0"; for example "0" and "5" gives true. A null from either query also gives true
        /// and clears IsVisCheckAuth.
        /// </summary>
        public async Task<bool> CheckMobilePayAuth()
        {
            if (Pos.Instance.WX_PayAuthInfo?.authentication_status == "5" && Pos.Instance.ZFB_PayAuthInfo?.authentication_status == "5")
            {
                return true;
            }
            IsVisCheckAuth = true;
            //拿微信支付查询
            var wxStatus = await _operationCheck.CheckPayAuth("wx");
            WX_PayInfo = wxStatus;
            var aliStatus = await _operationCheck.CheckPayAuth("ali");
            ZFB_PayInfo = aliStatus;

            if (wxStatus == null || aliStatus == null)
            {
                IsVisCheckAuth = false;
                return true;
            }
            if (wxStatus?.authentication_status == "0" && aliStatus?.authentication_status == "0")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Member payment needs no payment in progress, an online till and a logged-in member. If
        /// no member is logged in it starts the member login command and returns false, so the
        /// payment has to be started again after login.
        /// </summary>
        public bool CanExecuteMemberCmd()
        {
            if (PayConfig.Instance.IsPay)
            {
                _logger.Debug(IsPayingMessage);
                return false;
            }

            if (!GlobalData.Instance.IsOnline)
            {
                Toast.Show(string.Format(Consts.OfflineBanPayType, "会员支付"), IconTypeEnum.Warning);
                return false;
            }

            if (MemberManager.Instance.GetMember() == null)
            {
                _memberViewModel.MemberLoginCmd.Execute(null);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Works like CanExecuteScanCmd, but being offline blocks every combined payment, not just
        /// certain methods.
        /// </summary>
        private bool CanExecuteCombinationCmd()
        {
            if (PayConfig.Instance.IsPay)
            {
                _logger.Debug(IsPayingMessage);
                return false;
            }
            if (!GlobalData.Instance.IsOnline)
            {
                Toast.Show(string.Format(Consts.OfflineBanPayType, "组合支付"), IconTypeEnum.Warning);
                return false;
            }

            if (_payHomeViewModel.ReceivableMoney <= 0)
            {
                Toast.Show("应收金额为0无法支付");
                return false;
            }

            return true;
        }



        /// <summary>
        /// 修正订单
        /// </summary>
        private void OrderCorrect()
        {
        }

        /// <summary>
        /// Takes a pay code entered through the cart search box. An invalid code is only logged. An
        /// inactive user gets the activation view. Otherwise it builds a scan PayNavParam with the
        /// code and the first pay master whose sign maps to Scan. It calls ExecutePayHandler
        /// directly, so PayCmd's cart, busy, offline and inventory checks do not run on this path.
        /// </summary>
        public async void HomeSearchTextScanCode(string paycode)
        {
            _logger.Info("从购物车获取到付款码：" + paycode);
            var validator = _containerProvider.Resolve<PayCodeValidator>();
            var paycodeModel = validator.ValidatePayCode(paycode);
            if (!paycodeModel.IsOk)
            {
                _logger.Info("无效的付款码：" + paycodeModel.PayCode);
                return;
            }
            if (!await _operationCheck.ActivetionUserCheck())
            {
                ShowActivatView();
                return;
            }
            var payNavParam = new PayNavParam
            {
                payType = PmSignType.Scan,
                scanPaySource = PaySource.ShoppingCartScanCode,
                payCode = paycode,
                payModel = GlobalData.Instance.AllPayMasterList.FirstOrDefault(t => t.PmSign.PmsignToPaymentType() == PmSignType.Scan),
            };
            // Because payCode is not empty, ExecutePayHandler marks the scan context as IsPay and
            // opens PayPendingView instead of the code-entry view.
            ExecutePayHandler(PmSignType.Scan, payNavParam);
        }

        /// <summary>
        /// Entry point for every payment button. The checks run in a fixed order and each one ends
        /// the command early: activation, pay-way permission, non-empty cart (quick pay excepted),
        /// payment in progress, order refresh, offline bans, the share-pay group-buy ban,
        /// inventory, and an enabled pay mode. It is async void, so callers cannot await it or see
        /// its exceptions.
        /// </summary>
        public async void PayCmd(PmSignType pmSignType, PayOptions? options = null)
        {
            if (pmSignType == PmSignType.None)   // 如果选择第三方支付，但是第三方支付未启用
            {
                return;
            }
            else
            {
                if (options == null) { options = new PayOptions(); }
                // Any method other than these three passes 0 to the activation check.
                int target = 0;
                if (pmSignType == PmSignType.Scan || pmSignType == PmSignType.N7 || pmSignType == PmSignType.QrCode)
                {
                    target = 1;// 需要拦截过期用户
                }
                if (!await _operationCheck.ActivetionUserCheck(target))
                {
                    ShowActivatView();
                    return;
                }
                var shoppingCartService = _containerProvider.Resolve<ShoppingCartService>();
                // The id passed to CheckPayWay is the custom pay mode's id, or 0 when there is
                // none. If the check fails, the matching option in the fresh-weight more-pay panel
                // is unchecked so the rejected method does not stay selected.
                if (!await shoppingCartService.CheckPayWay(pmSignType, options.PosPayMode == null ? 0 : options.PosPayMode.Id, null))
                {
                    var coupon = _containerProvider.Resolve<FW_MorePayViewModel>().PaymentOptions?.FirstOrDefault(o => o.PmSignType == pmSignType);
                    if (coupon != null)
                    {
                        coupon.IsChecked = false;
                    }
                    return;
                }
                // Quick pay may go on with an empty cart, because its amount comes from
                // PayOptions.QuickPayAmt and not from the cart.
                if (!shoppingCartService.ShoppingCartIsExistsProcut() && options.PaySource != PaySource.QuickPay)
                {
                    Toast.Show("请选购商品");
                    return;
                }
                if (PayConfig.Instance.IsPay)
                {
                    _logger.Info(IsPayingMessage);
                    return;
                }

                if (PayConfig.Instance.IsRefreshOrder)
                {
                    _logger.Info(IsRefreshMessage);
                    return;
                }

                // Combined, scan and share payments are refused offline. Each toast fills
                // Consts.OfflineBanPayType with the localized name of the method.
                if (pmSignType == PmSignType.Merge && !GlobalData.Instance.IsOnline)
                {
                    Toast.Show(string.Format(Consts.OfflineBanPayType, Shared.Language.Helper.LocalizationHelper.GetStringByValue(Shared.Language.Strings.Strings.组合支付, Shared.Language.Helper.LocalizationHelper.CurrentLocale)), IconTypeEnum.Warning);
                    return;
                }
                if (pmSignType == PmSignType.Scan && !GlobalData.Instance.IsOnline)
                {
                    Toast.Show(string.Format(Consts.OfflineBanPayType, Shared.Language.Helper.LocalizationHelper.GetStringByValue(Shared.Language.Strings.Strings.扫码支付, Shared.Language.Helper.LocalizationHelper.CurrentLocale)), IconTypeEnum.Warning);
                    return;
                }
                if (pmSignType == PmSignType.SharePay && !GlobalData.Instance.IsOnline)
                {
                    Toast.Show(string.Format(Consts.OfflineBanPayType, Shared.Language.Helper.LocalizationHelper.GetStringByValue(Shared.Language.Strings.Strings.分享付, Shared.Language.Helper.LocalizationHelper.CurrentLocale)), IconTypeEnum.Warning);
                    return;
                }
                // The null-conditional chain makes this true only when the cart and its order
                // exist and the coupon list is not empty. A null order gives null, and null ==
                // true is false.
                if (pmSignType == PmSignType.SharePay && !shoppingCartService?.ShopCartOrder?.Coupons.IsNullOrEmpty() == true)
                {
                    Toast.Show(Shared.Language.Helper.LocalizationHelper.GetStringByValue(Shared.Language.Strings.Strings.团购的订单不允许使用分享付, Shared.Language.Helper.LocalizationHelper.CurrentLocale));
                    return;
                }
                if (!PrePayCheck(options.PaySource))
                {
                    return;
                }
                // Other uses the mode supplied by the caller, which may be null. Every other type
                // uses the cached mode for its sign. A null mode skips the enabled check below.
                SymeDorPayMode posPayMode = new SymeDorPayMode();
                //传递自选支付方式
                if (pmSignType == PmSignType.Other)
                {
                    posPayMode = options.PosPayMode;
                }
                else
                {
                    posPayMode = CacheDataProvider.GetCurPayMode(pmSignType);
                }

                // A disabled mode stops the payment. Cash gets its own message; other modes get a
                // message with the mode's name in brackets.
                if (posPayMode != null && posPayMode.Enabled == false)
                {
                    string toastStr = pmSignType == PmSignType.Cash ? Shared.Language.Helper.LocalizationHelper.GetStringByValue(Shared.Language.Strings.Strings.现金支付后台未开启, Shared.Language.Helper.LocalizationHelper.CurrentLocale) : Shared.Language.Helper.LocalizationHelper.GetStringByValue(Shared.Language.Strings.Strings.付款方式, Shared.Language.Helper.LocalizationHelper.CurrentLocale) + $"[{posPayMode.PmName}]" + Shared.Language.Helper.LocalizationHelper.GetStringByValue(Shared.Language.Strings.Strings.未在前台启用请登录商户后台开启再使用, Shared.Language.Helper.LocalizationHelper.CurrentLocale);
                    toastStr ??= "";
                    Toast.Show(toastStr);
                    return;
                }
                // For a combined payment the typed amount travels on the pay mode.
                // ExecutePayHandler reads it back as "MemberAmount".
                if (pmSignType == PmSignType.Merge)
                {
                    posPayMode.InputMoney = options.InputMoney;
                }
                // The empty pay code makes the scan context IsPay false, so a scan payment opens
                // the code-entry view instead of the pending view.
                var payNavParam = new PayNavParam
                {
                    scanPaySource = options.PaySource,
                    payCode = string.Empty,
                    payType = pmSignType,
                    payModel = posPayMode
                };
                // In quick pay the amount is the caller's QuickPayAmt, not the pending order
                // amount, and ExecutePayHandler keeps it. The cash box opens only when the caller
                // gave a PosPayMode with a sign.
                if (options.PaySource == PaySource.QuickPay)
                {
                    posPayMode.ReceivableMoney = options.QuickPayAmt;
                    payNavParam.amount = options.QuickPayAmt;
                    OpenCashBox(options.PosPayMode?.PmSign);
                    // Cash and bookkeeping quick pays need no payment view. SimplePay writes the
                    // flow, member points are enabled, and ShowResult settles the order.
                    if (pmSignType == PmSignType.Cash || pmSignType == PmSignType.Other)
                    {
                        SimplePay(posPayMode, options.PaySource);
                        IsUpdateScore = true;
                        ShowResult();
                        return;
                    }
                }
                ExecutePayHandler(pmSignType, payNavParam);
            }
        }

        /// <summary>
        /// Does nothing for an empty sign. The drawer opens only when the cash-box setting is not
        /// the confirm-on-receipt option and some pay master with the same sign has OpenCashBox
        /// set.
        /// </summary>
        public void OpenCashBox(string pmSign)
        {
            if (String.IsNullOrEmpty(pmSign))
            {
                return;
            }
            if (GlobalObject.SaleConfig.CashBoxSelected != "确认收款弹出" && GlobalData.Instance.AllPayMasterList.Any(t => t.OpenCashBox && t.PmSign == pmSign))
            {
                _printerModulsService.OpenCash();
            }
        }

        /// <summary>
        /// Resets the group-buy state, then works out the amount to charge and opens the view for
        /// the payment type. Any exception, including the zero-amount one thrown below, is caught
        /// and the handler ends with no further action.
        /// </summary>
        private async void ExecutePayHandler(PmSignType pmSignType, PayNavParam param)
        {
            try
            {
                isContionsGroupBuy = false;
                GroupBuyPayAmt = 0;
                // Member payment is checked here and not in PayCmd. HomeSearchTextScanCode also
                // arrives here without going through PayCmd.
                if (pmSignType == PmSignType.Member && !CanExecuteMemberCmd())
                {
                    return;
                }

                // Outside quick pay the amount is always the order's pending amount. Group-buy pay
                // modes skip the cart-to-order step. Every other mode syncs the cart first, which
                // also sets isContionsGroupBuy and GroupBuyPayAmt.
                if (param.scanPaySource != PaySource.QuickPay)
                {
                    //普通商品不额外处理
                    if (param.payModel?.PmSign.IsGroupBuy() != true)
                    {
                        _logger.Info("ExecutePayHandler-调用购物车商品转订单");
                        //按现在业务逻辑如果订单新增或修改失败，提前终止支付流程
                        if (!AddOrUpdateProductToOrder()) { return; }
                    }
                    var pendingAmount = _amountCalculator.GetPendingAmount();
                    // A negative pending amount means the order is overpaid. For example, -5
                    // produces a toast showing 5 formatted as currency, and no payment starts.
                    if (pendingAmount < 0)
                    {
                        Toast.Show(string.Format(Shared.Language.Helper.LocalizationHelper.GetStringByValue(Shared.Language.Strings.Strings.已超收金额请先撤销部分已收金额, Shared.Language.Helper.LocalizationHelper.CurrentLocale), Math.Abs(pendingAmount).ToString().FormatCurrency()));
                        return;
                    }
                    param.amount = pendingAmount;
                }

                // Network payments cannot charge zero or less. For example, a quick-pay scan with
                // amount 0 throws here and the outer catch ends the handler.
                if (pmSignType.IsNetWorkPay() && param.amount <= 0)
                {
                    throw new Exception("订单金额为0，仅支持现金支付");
                }


                //支付前校验团购抵扣的课程券/体验券是否可用
                if (!await VoucherIsUse())
                {
                    return;
                }

                // The cash box opens before the null fallback below. A mode filled in by that
                // fallback therefore does not open the box here.
                if (param.payModel != null)
                {
                    OpenCashBox(param.payModel.PmSign);
                }

                // HomeSearchTextScanCode can pass a null mode when no pay master maps to Scan. The
                // cached mode is used instead, and the payment stops if that is null too.
                if (param.payModel == null)
                {
                    param.payModel = CacheDataProvider.GetCurPayMode(pmSignType);
                    if (param.payModel == null)
                    {
                        _logger.Warn($"未找到支付方式信息，支付方式: {pmSignType}");
                        Toast.Show(Shared.Language.Helper.LocalizationHelper.GetStringByValue(Shared.Language.Strings.Strings.未找到支付方式信息无法发起支付, Shared.Language.Helper.LocalizationHelper.CurrentLocale));
                        return;
                    }
                }
                switch (pmSignType)
                {
                    case PmSignType.Scan:
                        {
                            _logger.Info("执行扫码支付");
                            // IsPay is true only when a pay code was already captured. The
                            // group-buy flag and amount set by AddOrUpdateProductToOrder go along
                            // so the scan view can account for coupons.
                            var paysContext = new PaysContext()
                            {
                                ScanPaySource = param.scanPaySource,
                                PayParamter = new PayParamter()
                                {
                                    Amount = param.amount,
                                    PayTypeEnum = PayTypeEnumsDto.BarCode,
                                    auth_no = param.payCode,
                                },
                                PayType = PayTypeEnumsDto.BarCode,
                                IsPay = !string.IsNullOrWhiteSpace(param.payCode),
                                IsContionsGroupBuy = isContionsGroupBuy,
                                GroupBuyPayAmount = GroupBuyPayAmt,
                            };
                            var parametersView = new NavigationParameters();
                            parametersView.Add(ScanPayViewModel.ScanPayContextKey, paysContext);
                            // With a code the flow goes straight to PayPendingView with an extra
                            // "IsPay" flag. Without one it opens ScanMainView to collect the
                            // customer's code. The customer-facing screen is then told to show the
                            // scan prompt.
                            if (paysContext.IsPay)
                            {
                                parametersView.Add("IsPay", true);
                                _navManager.RequestNavigate<Views.Pay.Scan.PayPendingView>(NavRegionNames.MaskHost, parametersView);
                            }
                            else
                            {
                                _navManager.RequestNavigate<ScanMainView>(NavRegionNames.MaskHost, parametersView);
                            }

                            _eventAggregator.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.ScanCode, true));
                        }
                        break;
                    case PmSignType.N7:
                        {
                            _logger.Info("执行N7支付");
                            // The N7 context fixes IsPay to true, so it opens PayPendingView.
                            // Unlike the scan context, it carries no group-buy fields.
                            var paysContext = new PaysContext()
                            {
                                ScanPaySource = param.scanPaySource,
                                PayParamter = new PayParamter()
                                {
                                    Amount = param.amount,
                                    PayTypeEnum = PayTypeEnumsDto.N7,
                                },
                                PayType = PayTypeEnumsDto.N7,
                                IsPay = true,
                            };
                            var parametersView = new NavigationParameters();
                            parametersView.Add(ScanPayViewModel.ScanPayContextKey, paysContext);
                            if (paysContext.IsPay)
                            {
                                parametersView.Add("IsPay", true);
                                _navManager.RequestNavigate<Views.Pay.Scan.PayPendingView>(NavRegionNames.MaskHost, parametersView);
                            }
                            else
                            {
                                _navManager.RequestNavigate<ScanMainView>(NavRegionNames.MaskHost, parametersView);
                            }
                            _eventAggregator.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.N7, true));
                        }
                        break;
                    case PmSignType.Cash:
                        // With second confirmation on, the cash view collects and confirms the
                        // tendered money. Otherwise the pending amount is booked straight away as
                        // a cash flow and the order settles through ShowResult.
                        if (GlobalObject.SaleConfig.CashSecondConfirm)
                        {
                            var messageParam = new NavigationParameters
                            {
                                { "PaySource", param.scanPaySource },
                                { "CashAmount", param.amount },
                                { "isContionsGroupBuy", isContionsGroupBuy },
                                { "GroupBuyPayAmt", GroupBuyPayAmt }
                            };
                            _navManager.RequestNavigate<CashMainView>(NavRegionNames.MaskHost, messageParam);
                            _eventAggregator.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.Cash, true));
                        }
                        else
                        {
                            param.payModel.ReceivableMoney = param.amount;
                            SimplePay(param.payModel, param.scanPaySource);
                            IsUpdateScore = true;
                            ShowResult();
                        }
                        break;
                    case PmSignType.Other:
                        _logger.Info($"执行其他支付方式：{param.payModel.PmName}");
                        // Bookkeeping payments post no member points. The flag is cleared before
                        // OtherPay calls ShowResult.
                        IsUpdateScore = false;
                        OtherPay(param);
                        break;
                    case PmSignType.QrCode:
                        {
                            // Offline-code payment is refused when the order has a member-points
                            // discount.
                            if (IsContainMemberPoints())
                            {
                                Toast.Show(Shared.Language.Helper.LocalizationHelper.GetStringByValue(Shared.Language.Strings.Strings.离线码支付不支持会员积分抵扣请选择其他支付方式, Shared.Language.Helper.LocalizationHelper.CurrentLocale));
                                return;
                            }
                            _logger.Info("执行离线码支付");
                            var messageParam = new NavigationParameters
                            {
                                { "money", param.amount },
                                { "paysource", param.scanPaySource },
                            };
                            _navManager.RequestNavigate<WapPayMainView>(NavRegionNames.MaskHost, messageParam);
                            break;
                        }
                    case PmSignType.Member:
                        {
                            // The member view is opened by its registered name. It gets the
                            // amount, an auto-pay flag and whether this is a quick pay.
                            var messageParam = new NavigationParameters
                            {
                                { "IsAutoPay", true },
                                { "MemberAmount", param.amount },
                                { "IsQuickPay", param.scanPaySource == PaySource.QuickPay }
                            };
                            _navManager.RequestNavigate(NavRegionNames.MaskHost, "MemberRightMainView", messageParam);
                        }
                        break;
                    case PmSignType.SchoolPay:
                        {
                            // Campus payment applies the same member-points ban and shows the same
                            // message as the offline-code payment.
                            if (IsContainMemberPoints())
                            {
                                Toast.Show(Shared.Language.Helper.LocalizationHelper.GetStringByValue(Shared.Language.Strings.Strings.离线码支付不支持会员积分抵扣请选择其他支付方式, Shared.Language.Helper.LocalizationHelper.CurrentLocale));
                                return;
                            }
                            _logger.Info("执行校园通支付");
                            var messageParam = new NavigationParameters
                            {
                                { "money", param.amount },
                                { "paysource", param.scanPaySource },
                            };
                            _navManager.RequestNavigate<SchoolMainView>(NavRegionNames.MaskHost, messageParam);
                        }
                        break;
                    case PmSignType.Merge:
                        _logger.Info("执行组合支付");
                        // The combined view gets the pending amount as CashAmount and the typed
                        // member amount from the pay mode. It also gets the logged-in member,
                        // which may be null.
                        var navigationParameters = new NavigationParameters
                        {
                            { "PaySource", param.scanPaySource },
                            { "CashAmount", param.amount },
                            { "MemberAmount", param.payModel.InputMoney },
                            { "MemberInfo", MemberManager.Instance.GetMember() }
                        };
                        var shoppingCartViewModel = _containerProvider.Resolve<ShoppingCartViewModel>();
                        // When the cart holds group-buy coupons, each key and value from
                        // GetGroupBuyParamter is added so the combined view sees the vouchers.
                        if (shoppingCartViewModel.ShopCartOrder?.Coupons?.Any() == true)
                        {
                            foreach (var groupBuyParam in shoppingCartViewModel.GetGroupBuyParamter())
                            {
                                navigationParameters.Add(groupBuyParam.Key, groupBuyParam.Value);
                            }
                        }
                        _navManager.RequestNavigate<MorePayView>("Retail_Pay", navigationParameters);
                        break;
                    case PmSignType.SharePay:
                        _logger.Info("执行分享付支付");
                        var paysourceParam = new NavigationParameters()
                        {
                            { "PaySource", param.scanPaySource },
                            { "SharePayAmount", param.amount },
                        };
                        _navManager.RequestNavigate(NavRegionNames.MaskHost, "SharePayMainView", paysourceParam);
                        break;
                    case PmSignType.GroupVoucher:
                        // The voucher flow stops when the cart view model rejects the group-buy
                        // status. The context starts with no channel and an empty auth number, so
                        // GroupBuyView fills them in.
                        if (!_containerProvider.Resolve<ShoppingCartViewModel>().CheckTuangGouStatus())
                        {
                            return;
                        }
                        var groupBuyPaysContext = new PaysContext()
                        {
                            ScanPaySource = param.scanPaySource,
                            PayParamter = new PayParamter()
                            {
                                Amount = param.amount,
                                PayTypeEnum = PayTypeEnumsDto.GroupBuy,
                                groupBuyType = GroupBuyChannelType.None,
                                auth_no = string.Empty,
                            },
                            PayType = PayTypeEnumsDto.GroupBuy
                        };
                        var groupBuyParameters = new NavigationParameters();
                        groupBuyParameters.Add(ScanPayViewModel.ScanPayContextKey, groupBuyPaysContext);
                        _navManager.RequestNavigate<GroupBuyView>(NavRegionNames.MaskHost, groupBuyParameters);
                        _eventAggregator.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.GroupBuy, true));
                        break;
                }
            }
            catch(Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns true when any order discount has the MemberPoint activity type. An empty or null
        /// discount list gives false.
        /// </summary>
        private bool IsContainMemberPoints()
        {
            var appOrder = _containerProvider.Resolve<IAppOrderService>();
            if (appOrder.OrderDiscounts.IsNullOrEmpty()) return false;
            if (appOrder.OrderDiscounts.Any(t => t.GetActivityTypeEnum() == ActivityType.MemberPoint))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// true 成功 false 失败
        /// </summary>
        /// <returns></returns>
        public bool AddOrUpdateProductToOrder()
        {
            // Copies the current cart into the order service and works out how much of the order
            // group-buy coupons cover. It returns false only when the cart is empty; a failure in
            // the order service is not reported here. ExecutePayHandler relies on the group-buy
            // fields it sets.
            var shoppingCartService = _containerProvider.Resolve<ShoppingCartService>();
            // Init reloads the cart state before it is read, so the order is built from the latest
            // cart.
            shoppingCartService.Init();
            if (shoppingCartService.ShopCartOrder == null || (shoppingCartService.ShopCartOrder?.ShoppingCartItems?.Any() ?? false) == false)
            {
                Toast.Show("请选购商品");
                return false;
            }
            // The cart items are passed as JSON together with quantity, remark and the current
            // IsPay flag.
            var shoppItems = JsonConvert.SerializeObject(shoppingCartService.ShopCartOrder.ShoppingCartItems);
            var service = _containerProvider.Resolve<IAppOrderService>();
            _logger.Info("AddOrUpdateProductToOrder-调用购物车商品转订单");

            service.AddOrUpdateProductToOrder(shoppItems, shoppingCartService.ShopCartOrder.CurOrderQuatity, shoppingCartService.ShopCartOrder.Remark, PayConfig.Instance.IsPay);
            if (_containerProvider.Resolve<CouponUsageChecker>().UsedGroupBuyCoupon())
            {
                isContionsGroupBuy = true;

                // The pending amount is read after the order update so it reflects the coupons
                // just applied.
                var pendingAmount = _amountCalculator.GetPendingAmount();
                //有团购抵扣还有优惠金额，已收团购券且【待收金额=优惠金额】特殊处理使用团购券的实际金额 eg：使用20团购券购买30元的商品 待收 == 优惠金额 30
                if (service.IsAllGroupBuyFlow() && pendingAmount > 0 && _amountCalculator.GetOriginPrice() == pendingAmount)
                {
                    GroupBuyPayAmt = service.OrderInfo.Amt;
                }
                else
                {
                    // In the general case the coupon share is the original price minus what is
                    // still pending. For example, origin 50 and pending 30 give 20.
                    GroupBuyPayAmt = _amountCalculator.GetOriginPrice() - pendingAmount;
                }
            }
            else
            {
                isContionsGroupBuy = false;
                GroupBuyPayAmt = 0;
            }
            return true;
        }

        /// <summary>
        /// 务必保证支付成功后才调用本方法。
        /// </summary>
        public async void BuliderNewOrder(bool isDeleteOriginOrder = true)
        {
            // Call only after a successful payment. The order is deleted, or marked cancel-pay
            // when isDeleteOriginOrder is false. If products remain, it is rebuilt under a new
            // order number that keeps product discounts and paid flows. It is async void: callers
            // resume as soon as DeleteOrder yields. With false there is no await, so the whole
            // rebuild finishes before the call returns.
            var service = _containerProvider.Resolve<IAppOrderService>();
            var orderNo = service.OrderInfo.OrderNo;
            if (isDeleteOriginOrder)
                await service.DeleteOrder(orderNo);
            else
                service.SetCancelPay(orderNo);
            //修改删除订单我们需要将取消支付修改进队列
            _containerProvider.Resolve<IOrderUploadQueue>().NotifyWork();
            _logger.Info($"删除订单[{orderNo}]");
            if (!service.IsEmptyOrder())//如果订单中存在商品信息；不允许修改订单
            {
                // 执行1：清除内存订单信息，重新生成订单.仅假删除内存订单信息队列。
                _logger.Info("清除内存订单信息，重新生成订单");
                //保存优惠信息
                var disCounts = service.OrderDiscounts.Where(f => f.GetDiscountTypeEnum() == Common.Enums.DiscountObject.ProductDiscount);
                // Only flows with PayStatusCode 1 are carried over. The Where queries are
                // deferred, and the Adapt calls turn them into lists, which must happen before
                // ClearAll empties the service.
                var payFlows = service.OrderFlows.Where(f => f.PayStatusCode == 1);
                var discountsDtos = disCounts.Adapt<List<SymeDorOrderDiscountDto>>();
                var payFlowDtos = payFlows.Adapt<List<SymeDorOrderFlowDto>>();
                service.ClearAll();   // 清空后重新生成新的订单。
                // Rebuilds the order from the cart. This gives OrderInfo a new order number and
                // resets the group-buy fields.
                AddOrUpdateProductToOrder();
                //将订单的优惠信息加入，流水为已支付的即会员支付的流水
                if (payFlowDtos != null && payFlowDtos.Any())
                {
                    // The header for saving is taken from the rebuilt order. Each copied flow then
                    // supplies its own sign and trace data before a save.
                    var param = new OrderParamter()
                    {
                        TakeNo = service.OrderInfo.TakeNo,
                        OrderSource = service.OrderInfo.OrderSource,
                        OrderChannel = service.OrderInfo.OrderChannel.ToString(),
                        FoodType = service.OrderInfo.FoodType,
                        PackageType = service.OrderInfo.PackageType,
                        Memo = service.OrderInfo.Memo,
                        OrderType = OrderPosType.销售单,
                        DeliveryPaidAmt = service.OrderInfo.DeliveryPaidAmt,
                        packageAmt = service.OrderInfo.PackageAmt,
                        IsN7 = service.SymeDorOrderExt.IsN7,
                        IsQuickPay = service.SymeDorOrderExt.IsQuickPay,
                        MemberInfo = new global::Infrastructure.DTO.Paramter.MemberDetailDto
                        {
                            member_no = service.OrderInfo.MemberNo,
                            member_card_no = service.OrderInfo.MemberCardNo,
                            balance = service.OrderInfo.MemberBalance,
                            score = service.OrderInfo.MemberPoints,
                            GiveScore = service.OrderInfo.GivePoints,
                            GiveExperience = service.OrderInfo.GiveExperience,
                            nick_name = service.OrderInfo.ConsumerName,
                            phone = service.OrderInfo.ConsumerPhone
                        }
                    };
                    foreach (var item in payFlowDtos)
                    {
                        param.PmSign = item.PmSign;
                        param.TraceNo = item.TraceNo;
                        param.TraceTime = item.TraceTime;
                        item.OrderNo = service.OrderInfo.OrderNo;
                        // Each copied flow moves to the new order number and gets a new id, so it
                        // does not reuse the id of the flow it was copied from.
                        item.Id = IdWorker.Instance.nextId();
                        service.AddPayFlow(item);
                        service.Save(param);
                    }
                }
                if (discountsDtos != null && discountsDtos.Any())
                {
                    foreach (var item in discountsDtos)
                    {
                        // Product discounts are added back with their type, mode, activity,
                        // amount, ratio and activity details. The remaining arguments are passed
                        // as null.
                        service.AddDiscount(item.GetDiscountTypeEnum(), item.GetDiscountModeEnum(),
                            item.ActivityType, item.DiscAmt, null, item.DiscountRatio.ToDecimal(), null,
                            item.ActivityNumber, item.ActivityName);
                    }
                }
                _logger.Info($"重新生成订单号[{service.OrderInfo?.OrderNo}]");
            }
        }

        /// <summary>
        /// 需要在支付成功后才设置和上传
        /// </summary>
        public async Task SetOrderMemberSorce(string? authCode = null)
        {
            try
            {
                var member = MemberManager.Instance.GetMember();
                if (member != null)
                {
                    //支付成功后增加会员积分
                    var model = GetAggregateRequestModel(authCode, null, member.PointRatio);
                    if (model?.BasePayListInfoList?.Any() == true)
                    {
                        var orderService = _containerProvider.Resolve<IAppOrderService>();
                        var result = await _containerProvider.Resolve<AppPaymentService>().MemberAggregatePay(model);
                        if (result != null && result.Success && result.ActualData != null)
                        {
                            if (result.ActualData.payResult == 1)
                            {
                                decimal balance = 0;
                                int score = 0;
                                decimal amount = 0;
                                int discountScore = 0;
                                if (member != null)
                                {
                                    var memberDiscount = model.BasePayListInfoList.FirstOrDefault(f => f.pmSign.PmsignToPaymentType() == PmSignType.Member);
                                    if (memberDiscount != null)
                                    {
                                        discountScore = memberDiscount.score.ToInt();
                                        // The balance is charged the member payment minus the
                                        // value of the points spent. For example, totalFee 50 with
                                        // 100 points worth 1 gives 49. A balance of 200 becomes
                                        // 151, and points 500 plus 10 earned minus 100 spent give
                                        // 410.
                                        amount = memberDiscount.totalFee.ToDecimal() - MemberManager.Instance.GetScoreAmt(discountScore, member.PointRatio);
                                    }
                                    balance = member.balance - amount;
                                    score = member.score + result.ActualData.score - discountScore;
                                }
                                orderService.UpadteMemberInfo(model.orderNo, balance, score, discountScore, result.ActualData.score, result.ActualData.experience);
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(result?.Message))
                            {
                                _logger.Info("会员聚合支付修改积分失败：" + result.Message);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error($"支付成功后增加会员积分发生错误，错误原因：{e}");
            }
        }

        /// <summary>
        /// Builds the member aggregate pay request from the current order. It returns null when the
        /// order is missing, has no member number or has no flows. Flows are read newest first and
        /// only one entry per sign is kept, so the newest flow of each sign wins. Extra pay modes
        /// are added afterwards, and a points-only entry is added when a points discount was not
        /// absorbed by a member payment.
        /// </summary>
        public AggregatePayReq? GetAggregateRequestModel(string? authCode = null, List<SymeDorPayMode>? posPayModes = null, decimal pointRatio = 0.00M, bool isN7 = false)
        {
            var orderService = _containerProvider.Resolve<IAppOrderService>();
            SymeDorOrderDto orderInfo = orderService.OrderInfo;

            //判断当前是否会员订单
            if (orderInfo == null || string.IsNullOrEmpty(orderInfo.MemberNo))
                return null;

            //查看当前订单是否有非正常的支付流水
            var flows = orderService.OrderFlows?.OrderByDescending(o => o.CreateTime);
            if (flows == null || !flows.Any())
            {
                return null;
            }
            var discounts = orderService.OrderDiscounts;
            //是否存在会员积分抵扣
            var isMemPiont = false;
            var isPointsOnMemberPay = false;
            // The placeholder is replaced only by a product discount of the MemberPoint type. The
            // Id > 0 check at the end tells a real discount from the placeholder.
            var memberDiscount = new SymeDorOrderDiscountDto();
            if (discounts != null && discounts.Any())
            {
                var memberPointDiscount = discounts.FirstOrDefault(f => f.GetDiscountTypeEnum() == DiscountObject.ProductDiscount && f.GetActivityTypeEnum() == ActivityType.MemberPoint);
                if (memberPointDiscount != null)
                {
                    isMemPiont = true;
                    memberDiscount = memberPointDiscount;
                }
            }

            //判断流水是否非正常支付方式。
            var aggregatePayReq = new AggregatePayReq();
            aggregatePayReq.memberNo = orderInfo.MemberNo;
            aggregatePayReq.memberCardNo = orderInfo.MemberCardNo;
            aggregatePayReq.orderNo = orderInfo.OrderNo;
            aggregatePayReq.merchantNo = PosInfo.MerchantNo;
            aggregatePayReq.paidAmt = orderInfo.PaidAmt.ToString();
            aggregatePayReq.storeId = GlobalData.Instance.UserInfo.user_info.storeId.ToString();
            aggregatePayReq.BasePayListInfoList = new List<BasePayInfo>();
            foreach (var item in flows)
            {
                if (!aggregatePayReq.BasePayListInfoList.Exists(p => p.pmSign == item.PmSign)) //排除重复
                {
                    PmSignType _PmSignType = item.PmSign.PmsignToPaymentType();
                    // N7 flows are always skipped. Scan flows are skipped when the request is for
                    // N7.
                    if (_PmSignType == PmSignType.None) // 中台不支持的支付方式，直接忽略，不要报错
                        continue;
                    //不支持的支付
                    if (_PmSignType == PmSignType.N7) continue;
                    if (_PmSignType == PmSignType.Scan && isN7) continue;
                    //分享付在中台也是记为会员支付
                    var memberPayInfo = new BasePayInfo();
                    memberPayInfo.memberNo = aggregatePayReq.memberNo;
                    memberPayInfo.pmSign = item.PmSign;
                    if (_PmSignType == PmSignType.Scan && !string.IsNullOrEmpty(authCode))
                    {
                        memberPayInfo.authNo = authCode;
                    }
                    if (_PmSignType == PmSignType.Member && isMemPiont)
                    {
                        isPointsOnMemberPay = true;
                        // A member payment absorbs the points discount. For example, 40 paid plus
                        // a 10 discount gives totalFee "50", with the score taken from the
                        // discount amount and ratio.
                        memberPayInfo.totalFee = (item.PaidAmt + memberDiscount.DiscAmt).ToString();
                        memberPayInfo.score = MemberManager.Instance.GetScore(memberDiscount.DiscAmt, memberDiscount.DiscountRatio.ToDecimal()).ToString();
                    }
                    else
                    {
                        memberPayInfo.totalFee = item.PaidAmt.ToString();
                    }
                    if (_PmSignType == PmSignType.Member)
                        memberPayInfo.sendSmsFlag = GlobalData.IsSendSmsMember ? "1" : "0";
                    // Each added flow overwrites the terminal time and trace. Because the loop
                    // runs newest first, the values that remain come from the oldest flow
                    // included.
                    aggregatePayReq.terminalTime = item.TraceTime;
                    aggregatePayReq.terminalTrace = item.TraceNo;
                    aggregatePayReq.BasePayListInfoList.Add(memberPayInfo);
                }
            }
            if (posPayModes != null && posPayModes.Any())
            {
                // Extra pay modes are added only for signs not already in the list, and their
                // amounts come from ReceivableMoney.
                foreach (var item in posPayModes)
                {
                    var memberPayInfo = new BasePayInfo();
                    if (aggregatePayReq.BasePayListInfoList.Exists(p => p.pmSign == item.PmSign)) continue; //排除重复
                    memberPayInfo.memberNo = aggregatePayReq.memberNo;
                    memberPayInfo.pmSign = item.PmSign;
                    if (item.PmSign.PmsignToPaymentType() == PmSignType.Member && isMemPiont)
                    {
                        isPointsOnMemberPay = true;
                        memberPayInfo.totalFee = (item.ReceivableMoney + memberDiscount.DiscAmt).ToString();
                        memberPayInfo.score = MemberManager.Instance.GetScore(memberDiscount.DiscAmt, memberDiscount.DiscountRatio.ToDecimal()).ToString();
                    }
                    else
                    {
                        memberPayInfo.totalFee = item.ReceivableMoney.ToString();
                    }
                    if (item.PmSign.PmsignToPaymentType() == PmSignType.Member)
                        memberPayInfo.sendSmsFlag = GlobalData.IsSendSmsMember ? "1" : "0";
                    aggregatePayReq.BasePayListInfoList.Add(memberPayInfo);
                }
            }

            // When points were spent but no member payment carried them, a separate member-sign
            // entry holds the point value. Its ratio is the pointRatio argument when positive,
            // otherwise the discount's own ratio.
            if (memberDiscount != null && memberDiscount.Id > 0 && !isPointsOnMemberPay)//如果存在积分扣减，且未使用会员付款. 那么添加聚合支付积分扣减。
            {
                var discountInfo = new BasePayInfo();
                discountInfo.memberNo = aggregatePayReq.memberNo;
                discountInfo.pmSign = PmSignType.Member.PmTypeToPmSign();
                discountInfo.totalFee = memberDiscount.DiscAmt.ToString();
                decimal _pointRatio = pointRatio > 0 ? pointRatio : memberDiscount.DiscountRatio.ToDecimal();
                discountInfo.score = MemberManager.Instance.GetScore(memberDiscount.DiscAmt, _pointRatio).ToString();
                discountInfo.sendSmsFlag = GlobalData.IsSendSmsMember ? "1" : "0";
                aggregatePayReq.BasePayListInfoList.Add(discountInfo);
            }

            return aggregatePayReq;
        }

        /// <summary>
        /// 获取会员聚合支付接口响应实体
        /// </summary>
        /// <returns></returns>
        public async Task<AggregatePayResp> AggregatePayRespAsync(string? authCode = null)
        {
            var model = GetAggregateRequestModel(authCode);
            var result = await _containerProvider.Resolve<AppPaymentService>().MemberAggregatePay(model);
            if (result != null && result.Success == true && result.ActualData != null)
            {
                return result.ActualData;
            }

            if (!string.IsNullOrEmpty(result?.Message))
            {
                _logger.Info("会员聚合支付修改积分失败：" + result.Message);
            }
            return null;
        }

        /// <summary>
        /// 获取会员聚合支付接口响应实体
        /// </summary>
        /// <returns></returns>
        public async Task<AggregatePayResp?> GetMergePayByAggPayRespAsync(AggregatePayReq model)
        {
            try
            {
                LoadingWindowHelper.ShowLoading("");
                var _appOrderService = _containerProvider.Resolve<IAppOrderService>();
                var _payment = _containerProvider.Resolve<AppPaymentService>();
                var result = await _payment.MemberAggregatePay(model);
                LoadingWindowHelper.CloseLoading();
                if (result != null && result.Success == true && result.ActualData != null)
                {
                    return result.ActualData;
                }

                if (!string.IsNullOrEmpty(result?.Message))
                {
                    Toast.Show(result?.Message);
                    if (result.Message.Contains("会员") && result.Message.Contains("不足"))
                    {
                        _eventAggregator.GetEvent<OnRefresMemberEvent>().Publish();
                    }
                    _logger.Info("会员聚合支付修改积分失败：" + result.Message);
                }
                else if (result == null)
                {
                    var queryReq = new AggregatePayQueryReq();
                    queryReq.orderNo = _appOrderService.OrderInfo.OrderNo;
                    queryReq.terminalTime = model.terminalTime;
                    queryReq.terminalTrace = model.terminalTrace;
                    queryReq.memberCardNo = model.memberCardNo;
                    result = await _payment.AggregateQuery(queryReq);
                    if (result != null && result.Success == true && result.ActualData != null)
                    {
                        return result.ActualData;
                    }

                    if (!string.IsNullOrEmpty(result?.Message))
                    {
                        Toast.Show(result?.Message);
                        if (result.Message.Contains("会员") && result.Message.Contains("不足"))
                        {
                            _eventAggregator.GetEvent<OnRefresMemberEvent>().Publish();
                        }
                        _logger.Info("会员聚合支付失败：" + result.Message);
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                _logger.Info($"会员聚合支付失败：{ex}");
                return null;
            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }
        }

        /// <summary>
        /// 执行其他支付方式
        /// </summary>
        /// <param name="param"></param>
        private void OtherPay(PayNavParam param)
        {
            var saveOrderCmd = _containerProvider.Resolve<ISaveOrderCmd>();

            var payParamter = new ISaveOrderCmd.PayParamter(
                PmSignType.Other,
                Common.Enums.MiveDorSaleOrderType.Sale,
                param.amount,
                param.amount,
                0,
                string.Empty,
                string.Empty,
                pmSign: param.payModel.PmSign,
                pmName: param.payModel.PmName,
                paySource: param.scanPaySource);

            var bussinessResult = saveOrderCmd.ExecuteSaveOrder(payParamter);
            if (!bussinessResult)
            {
                _logger.Warn($"[记账-{param.payModel.PmName}]订单保存失败！");
                Toast.Show("订单保存失败感叹号");
                return;
            }

            _eventAggregator.GetEvent<OrderFlowChangeEvent>().Publish();
            ShowResult();
        }

        /// <summary>
        /// 简单支付
        /// </summary>
        /// <param name="item"></param>
        public void SimplePay(SymeDorPayMode item, PaySource paySource, GroupVoucherInfo? voucherInfo = null)
        {
            var payMethod = item.PmSign.PmsignToPaymentType();
            var payAmount = item.ReceivableMoney;
            var saveOrderCmd = _containerProvider.Resolve<SaveOrderCmd>();
            var payParamter = new ISaveOrderCmd.PayParamter(
                payMethod,
                Common.Enums.MiveDorSaleOrderType.Sale,
                payAmount,
                payAmount,
                0,
                String.Empty,
                String.Empty,
                pmSign: item.PmSign,
                pmName: item.PmName,
                paySource: paySource,
                voucherInfo: voucherInfo);

            saveOrderCmd.ExecuteSaveOrder(payParamter);
        }

        /// <summary>
        /// 执行团购支付
        /// </summary>
        /// <param name="voucherInfo"></param>
        /// <param name="paySource"></param>
        public void ExcuteGroupVoucher(PaySource paySource, GroupVoucherInfo voucherInfo)
        {
            var payMethod = PmSignType.None;
            switch (voucherInfo.VoucherChannel)
            {
                case GroupBuyChannelType.威易店:
                    payMethod = PmSignType.GroupVoucher;
                    break;

                case GroupBuyChannelType.花生换购:
                    payMethod = PmSignType.GroupVoucher;
                    break;
            }

            // 飞猪撸豆
            if (voucherInfo.VoucherChannel == GroupBuyChannelType.飞猪)
            {
                payMethod = PmSignType.GroupVoucher;
            }

            var symeDorPayMode = CacheDataProvider.GetCurPayMode(payMethod);
            symeDorPayMode.ReceivableMoney = voucherInfo.VoucherProductSumAmt;

            //开单
            AddOrUpdateProductToOrder();
            var service = _containerProvider.Resolve<IAppOrderService>();
            // For a VoucherType 2 voucher the flow uses the original price and the difference is
            // booked as a discount. For example, original 30 and discount 10 give a flow of 30
            // plus a 10 reduce-amount discount.
            if (voucherInfo.VoucherType == 2)   // 如果是iCard消费券，将商品金额更新，同时优惠。
            {
                symeDorPayMode.ReceivableMoney = voucherInfo.VoucherOrigPrce;
                service.AddDiscount(DiscountObject.ProductDiscount, DiscountMode.ReduceAmount,
                    (int)ActivityType.iCard消费券, voucherInfo.VoucherDiscAmt, null, null, null, voucherInfo.VerifyNo, voucherInfo.VoucherName);
            }
            //支付
            SimplePay(symeDorPayMode, paySource, voucherInfo);
        }

        /// <summary>
        /// 团购券订单结单
        /// </summary>
        public async void FullVoucherPay()
        {
            //团购券结单只保留部分快捷支付，加此判断过滤扫码支付仍然支付异常跳转
            if (!GlobalData.IsShowVoucherFullPayBtn || PayConfig.Instance.IsPay)
            {
                _logger.Info("购物车商品存在非团购商品，或者在支付中");
                return;
            }
            _logger.Info("购物车商品均为团购券抵扣商品，直接结账");
            var _appOrderService = _containerProvider.Resolve<IAppOrderService>();

            //支付前校验团购券是否可用
            if (!await VoucherIsUse(_appOrderService))
            {
                return;
            }

            //旧单变新单并刷新内存数据
            var orderNo = _appOrderService.OrderInfo.OrderNo;
            //清除原来的流水数据
            BuliderNewOrder(false);

            // The cart is reloaded after the rebuild so its coupon list matches the new order.
            var shoppingCartService = _containerProvider.Resolve<ShoppingCartService>();
            shoppingCartService.Init();
            //将订单合并操作之前不支持的支付手段_转换为对应的支付方式写入流水 合并商品情形
            if (shoppingCartService.ShopCartOrder.Coupons.IsNotNullAndEmpty())
            {
                foreach (var item in shoppingCartService.ShopCartOrder.Coupons)
                {
                    //生成支付流水
                    var voucherInfo = item.Value?.groupVoucherInfo;
                    if (voucherInfo != null)
                    {
                        //排除已经支付的
                        if (_appOrderService.OrderFlows.IsNotNullAndEmpty()
                            && _appOrderService.OrderFlows.Any(x => x.OutTradeNo == voucherInfo.VerifyNo))
                            continue;

                        ExcuteGroupVoucher(PaySource.ShopCart, voucherInfo);
                    }
                }
            }
            ShowResult();
        }

        /// <summary>
        /// Opens the more-pay panel for the current business version. Retail uses the retail pay
        /// region; any other version uses the fresh-weight region. If that panel is already active,
        /// nothing is navigated again, but IsMore is still set.
        /// </summary>
        public void NavigateToMorePayView(NavigationParameters parameter)
        {
            _containerProvider.Resolve<ShoppingCartViewModel>().IsMore = true;

            IRegionManager regionManager = _containerProvider.Resolve<IRegionManager>();

            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Retail)
            {
                var region = regionManager.Regions[NavRegionNames.Retail_Pay];
                if (region != null)
                {
                    if (region.ActiveViews.Any(v => v is MorePayView))
                    {
                        return;
                    }
                }
                _navManager.RequestNavigate<MorePayView>(NavRegionNames.Retail_Pay, parameter);
            }
            else
            {
                var region = regionManager.Regions[NavRegionNames.FreshWeight_MorePay];
                if (region != null)
                {
                    if (region.ActiveViews.Any(v => v is FW_MorePayView))
                    {
                        return;
                    }
                }
                _navManager.RequestNavigate<FW_MorePayView>(NavRegionNames.FreshWeight_MorePay, parameter);
            }
        }

        /// <summary>
        /// 判断团购券是否可用
        /// </summary>
        /// <param name="_appOrderService"></param>
        /// <returns></returns>
        public async Task<bool> VoucherIsUse(IAppOrderService? _appOrderService = null)
        {
            try
            {
                _appOrderService ??= _containerProvider.Resolve<IAppOrderService>();
                //请求接口获取券状态
                var ids = _appOrderService.OrderFlows.Where(f => f.PmSign.IsGroupBuy() && f.PayStatusCode == 1).Select(f => f.OutTradeNo).ToArray();
                if (ids != null && ids.Any())
                {
                    LoadingWindowHelper.ShowLoading("");
                    var couponService = _containerProvider.Resolve<CouponService>();
                    var reqModel = new ClientVerifyNoReq();
                    reqModel.VerifyNos = ids;
                    var result = await couponService.QueryVerifyNoStatus(reqModel);
                    LoadingWindowHelper.CloseLoading();
                    if (result == null)
                    {
                        Toast.Show("结账前校验团购券是否可用失败");
                        return false;
                    }
                    if (result.Success && result.ActualData != null && result.ActualData.Length > 0)
                    {
                        //非可用状态
                        var errdata = result.ActualData.Where(w => w.ResultCode != "01");
                        if (errdata != null && errdata.Any())
                        {
                            var errmsg = string.Empty;
                            foreach (var item in errdata)
                            {
                                // Each unusable voucher adds its number, the reason label and its
                                // message, followed by a semicolon. The trailing semicolon is
                                // trimmed before the toast is built.
                                errmsg += item.VerifyNo + "不可用原因：" + item.ResultMsg + ";";
                            }
                            var toastfomat = "当前订单存在三方团购[" + errmsg.TrimEnd(';') + "]不可用状态，请核对，撤销后在结账";
                            Toast.Show(toastfomat);
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error($"查下团购券可用状态发生错误，错误原因:{ex}");
                return false;
            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }
        }

        /// <summary>
        /// 记账处理
        /// </summary>
        public void OfflinePayment(IList<SymeDorPayMode> miveDorPosPayMode, PaySource paySource = PaySource.Onfinal_N7_Jz)
        {
            var orderService = _containerProvider.Resolve<IAppOrderService>();
            //创建相应支付方式的支付流水
            foreach (var item in miveDorPosPayMode)
            {
                //过滤掉会员卡支付，防止重施积分
                if (item.PmSign.PmsignToPaymentType() != PmSignType.Member && !item.PmSign.IsGroupBuy())
                    SimplePay(item, paySource);
            }

            //绘制页面
            if (orderService.OrderFlows != null && orderService.OrderFlows.Any())
            {
                ShowResult();
            }
        }

        /// <summary>
        /// Reads the order's payment status. With toasts on, an unpaid or overpaid order shows a
        /// message and leaves the mask open. The comparison relies on overpaid states ranking above
        /// FullyPaid. Otherwise the mask closes. When the order is fully paid, points are posted if
        /// IsUpdateScore is set, the order settles, and the success view lists the successful
        /// flows. Errors are only logged.
        /// </summary>
        public async void ShowResult(bool isShowToast = true)
        {
            try
            {
                var orderService = _containerProvider.Resolve<IAppOrderService>();
                var paymentRes = orderService.QueryResult();

                if (isShowToast)
                {
                    if (paymentRes == PaymentStatus.UnPaid)
                    {
                        Toast.Show("金额未收齐");
                        return;
                    }
                    else if (paymentRes > PaymentStatus.FullyPaid)
                    {
                        Toast.Show("金额已超收");
                        return;
                    }
                }

                _navManager.CloseMask(NavRegionNames.MaskHost);

                if (paymentRes == PaymentStatus.FullyPaid)
                {
                    if (IsUpdateScore)
                    {
                        await SetOrderMemberSorce();
                    }
                    OrderSettlement(false, true, IsUpdateScore);

                    var jumpSuccess = _containerProvider.Resolve<JumpSuccess>();
                    var flowList = orderService.GetPaySuccessFlowList();
                    if (flowList != null && flowList.Any())
                    {
                        //显示成功页面
                        jumpSuccess.ShowSuccessView(flowList);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("订单结单失败，失败原因："+ex.Message);
            }
        }

        //注意：此方法现在只用于预售单转换订单中支付过的流水以后,再更新服务器端订单状态.
        //若有其他需求，请确认订单中流水不为空，再调用方法。
        public async void ShowSuccessView(PaymentStatus paymentRes, IAppOrderService appOrderService)
        {
            appOrderService ??= _containerProvider.Resolve<IAppOrderService>();

            if (paymentRes == PaymentStatus.FullyPaid)
            {
                if (IsUpdateScore)
                {
                    await SetOrderMemberSorce();
                }
                OrderSettlement(false, true, IsUpdateScore);

                var jumpSuccess = _containerProvider.Resolve<JumpSuccess>();
                var flowList = appOrderService.GetPaySuccessFlowList();
                if (flowList != null && flowList.Any())
                {
                    //显示成功页面
                    jumpSuccess.ShowSuccessView(flowList);
                }
            }
        }

        /// <summary>
        /// Returns the SpecId of each product with overselling off (flag "0") and stock of zero or
        /// less. For example, stock -1 with flag "0" is listed, while the same stock with any other
        /// flag is not. Null or empty input gives an empty list.
        /// </summary>
        private List<long> GetSoldOutProductIds(List<global::Infrastructure.DTO.Product.ProductInfoDto> orderProducts)
        {
            List<long> soldOutProductIds = new List<long>();
            if (orderProducts == null || !orderProducts.Any())
            {
                return soldOutProductIds;
            }
            foreach (var item in orderProducts)
            {
                //开启库存判断&&库存小于等于零
                if (item.overSellFlag == "0" && item.invQuantity <= 0)
                {
                    soldOutProductIds.Add(item.SpecId);
                }
            }
            return soldOutProductIds;
        }

        /// <summary>
        /// Settles the order in the service, then deducts stock, plays audio, prints, records the
        /// previous order and queues upload. SaleOrderProductCount is cleared at the end so the
        /// next PrePayCheck starts from an empty count.
        /// </summary>
        public async void OrderSettlement(bool isOffLineOrder = false, bool isEditPayStatus = true, bool isUpdateScore = false)
        {
            var orderService = _containerProvider.Resolve<IAppOrderService>();
            orderService.OrderSettlement(isOffLineOrder, isEditPayStatus);
            // Stock is deducted here only for OrderType 0 and only when PrePayCheck recorded
            // quantities. Products whose stock then runs out are published so the product list can
            // mark them sold out.
            if (orderService.OrderInfo.OrderType == 0 && SaleOrderProductCount.Any())
            {
                //在线支付订单(即先保存订单再扣减库存)，直接扣减累加计算出来的销售数量
                _productStockService.UpdateReduceBatchSync(SaleOrderProductCount, 100);
                var productIds = SaleOrderProductCount.Select(t => t.Key).ToList();
                var productInfoDtos = _productService.GetProductByIds(productIds);
                List<long> soldOutProductIds = GetSoldOutProductIds(productInfoDtos);
                if (soldOutProductIds != null && soldOutProductIds.Any())
                {
                    _logger.Info("存在已售罄的商品，商品规格ID列表：" + string.Join(",", soldOutProductIds));
                    _eventAggregator.GetEvent<UpdateProductSoldOutStatusEvent>().Publish(soldOutProductIds);
                }
            }

            string _orderNo = orderService.OrderInfo.OrderNo;
            if (!isOffLineOrder)
            {
                // Audio plays only for an online, paid order with vice-screen broadcast on. Cash,
                // member and bookkeeping get a spoken label. A group-buy coupon or voucher forces
                // Merge, and Merge, the network types and any type not listed leave the label
                // empty.
                if (orderService.OrderInfo.PayStatus == 1 && GlobalObject.SaleConfig.IsViceBroadCast)
                {
                    var cType = string.Empty;
                    PmSignType? _type = orderService.OrderInfo.PmSign?.PmsignToPaymentType();
                    if (_couponUsageChecher.UsedGroupBuyCoupon() || _couponUsageChecher.UsedVoucher())
                    {
                        _type = PmSignType.Merge;
                    }

                    if (_type.HasValue)
                    {
                        switch (_type.Value)
                        {
                            case PmSignType.Scan:
                            case PmSignType.N7:
                            case PmSignType.威有云闪付:
                            case PmSignType.Merge:
                            case PmSignType.SharePay:
                            case PmSignType.SchoolPay:
                            case PmSignType.GroupVoucher:
                            case PmSignType.QrCode:
                            case PmSignType.花生换购支付宝与微信刷脸取货:
                            case PmSignType.花生换购支付宝与微信扫码取货:
                            case PmSignType.美团闪惠:
                                break;
                            case PmSignType.Cash:
                                cType = "现金收款";
                                break;

                            case PmSignType.Member:
                                cType = "会员卡收款";
                                break;

                            case PmSignType.Other:
                                cType = "记账收款";
                                break;

                            default:
                                break;
                        }
                    }
                    SoundUtil.PlayAudio(orderService.OrderInfo.PaidAmt,
                                            _orderNo,
                                            GlobalData.Instance.CurAppType,
                                            cType);
                }
            }

            if (Global.IsOpenPrint)
            {
                try
                {
                    // Prints only when a checkout template is in use. Otherwise it asks the user
                    // to set one up. Printing errors are logged and never stop settlement.
                    if (_printerModulsService.IsExitIsUsingPrintTemplate((int)Printer.Core.Enums.TemplatePrintType.CheckOut))
                    {
                        orderService.Print(_orderNo, false);
                    }
                    else
                    {
                        Toast.Show("请前往【模版-小票模版】设置模版");
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "打印异常");
                }
            }

            // The settled order is kept as the previous order before the save event is published
            // and the upload queue is woken.
            PreviousOrderServer.Instance.PreOrder = orderService.GetOrderEntityDto(_orderNo);
            _eventAggregator.GetEvent<OrderSaveSucessEvent>().Publish();
            _containerProvider.Resolve<IOrderUploadQueue>().NotifyWork();

            SaleOrderProductCount.Clear();
        }

        /// <summary>
        /// Splits the share-pay discount over the order, then uploads it at once through the
        /// share-pay upload path. An empty order number falls back to the current order's number.
        /// </summary>
        public void ShareOrderShareDiscount(string OrderNo)
        {
            var orderService = _containerProvider.Resolve<IAppOrderService>();
            orderService.ShareOrderShareDiscount();
            if (string.IsNullOrEmpty(OrderNo))
            {
                OrderNo = orderService.OrderInfo.OrderNo;
            }
            //设置为分享付直接上传订单
            _containerProvider.Resolve<IOrderUploadQueue>().UploadSharePayOrder(OrderNo);
            _eventAggregator.GetEvent<OrderSaveSucessEvent>().Publish();
        }

        /// <summary>
        /// Opens the activation view in the mask host with the top bar's current activation status.
        /// </summary>
        private void ShowActivatView()
        {
            MainTopBarViewModel mainTopBarViewMode = _containerProvider.Resolve<MainTopBarViewModel>();
            NavigationParameters parameter = new();
            parameter.Add("Status", mainTopBarViewMode.ActivationStatus);
            _containerProvider.Resolve<NavManager>().RequestNavigate<ActivateMainView>(NavRegionNames.MaskHost, parameter);
        }
        /// <summary>
        /// 获取售卖端
        /// </summary>
        /// <returns></returns>
        private PaySource GetPaySource()
        {
            // Fresh mode reports Weight. Every other business version reports ShopCart.
            var paySource = PaySource.None;
            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Fresh)
            {
                _logger.Info("生鲜模式执行支付命令");
                paySource = PaySource.Weight;
            }
            else
            {
                _logger.Info("商超模式执行支付命令");
                paySource = PaySource.ShopCart;
            }
            return paySource;
        }
    }
}
