/*
 * View model for the quick-cashier screen, where the cashier enters an amount, picks one payment
 * option and pays through a single-product quick order. OnNavigatedTo builds PaymentOptions from
 * the configured pay modes, picks a default selection, then fills in shortcut labels and registers
 * key bindings. OnNavigatedFrom resets the screen and removes those bindings. PerformInputEnterCmd
 * checks the amount and the selection, has CreateQuickPayOrder build the order, and hands payment
 * to PayCommandManager. ShowCommUseHotKey and RegisterHotHey both read _hotKeyMapping and
 * PaymentOptions, so they only work after OnNavigatedTo has set both.
 */
using Cashier.Interfaces.HotKey;
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Validation;
using Cashier.Interfaces.HotKey;
using Cashier.Core.Event;
using Cashier.Data.DAL;
using Cashier.Infrastructure;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.IO.KeyboardInputting;
using Cashier.Infrastructure.Invocation;
using Cashier.Main.Business;
using Cashier.Main.Business.DownData;
using Cashier.Main.Business.HotKey;
using Cashier.Main.Business.Pay;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Views;
using Cashier.Main.Views.Pay.Quick;
using Cashier.Model.Context;
using Cashier.Model.DbEntity;
using Cashier.Model.Enums;
using Cashier.Model.Pay;
using Cashier.Model.ViewBindable;
using Cashier.Service.Pay;
using Cashier.Service.Product;
using Cashier.Service.Sys;
using HandyControl.Controls;
using Infrastructure;
using Infrastructure.Enums;
using Member.Share.Servers;
using Order.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Shared.Language.Strings;
using Shared.Util.Helper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using TextBox = HandyControl.Controls.TextBox;
using Cashier.Common.Model;
using Cashier.UIPro.Windows;
using Cashier.Main;
using Cashier.Common.Global;
using Cashier.Service.Sys;
using Cashier.Main.Views.Pay.Home;
using Newtonsoft.Json.Linq;
using Cashier.UIPro.Prompt;
using Infrastructure.DTO.Product;
using System.Reflection;
using System.Drawing;
using Member.Share.Servers;
using IconTypeEnum = Cashier.UIPro.Prompt.IconTypeEnum;

namespace Cashier.Main.ViewModels.Pay.Quick
{
    public class QuickMainViewModel : MiveDorViewModelBase, INavigationAware, IHotKey
    {
        /// <summary>
        /// The container is kept so the cart, product and order services are resolved when a
        /// payment runs, not when the view model is built.
        /// </summary>
        private readonly IContainerProvider _containerProvider;
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly PayConfigService _payConfigService;
        private readonly NavManager _navManager;
        private readonly PayCommandManager _payCommandManager;
        private readonly IMemberService _memberService;
        private readonly global::Infrastructure.Product.IProductService _productService;

        /// <summary>
        /// 支付类型 -> 快捷键类型
        /// </summary>
        private Dictionary<PmSignType, MivedorHotKeyType> _hotKeyMapping;

        /// <summary>
        /// 找零
        /// </summary>
        private string giveChange;
        public string GiveChange
        {
            get { return giveChange; }
            set
            {
                // An ordinal comparison means assigning an identical string raises no change
                // notification.
                if (String.Equals(giveChange, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref giveChange, value);
            }
        }

        /// <summary>
        /// Static, so one value is shared by every instance. The member-pay navigation reads it as
        /// the prefilled amount and then resets it to zero, so each value is used once.
        /// </summary>
        private static decimal _receivableMoney;
        private PayHomeViewModel _payHomeViewModel;

        /// <summary>
        /// 正在焦点 输入框
        /// </summary>
        private TextBox _textBox;

        /// <summary>
        /// The view that holds the payment key bindings. It is set in OnNavigatedTo, and
        /// RegisterHotHey and UnRegisterHotHey both require it to be non-null.
        /// </summary>
        private UserControl _currentControl;

        /// <summary>
        /// 抬头
        /// </summary>

        private string titleText = Strings.快速收银;
        public string TitleText
        {
            get { return titleText; }
            set
            {
                if (String.Equals(titleText, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref titleText, value);
            }
        }

        /// <summary>
        /// 收款金额
        /// </summary>
        private string inputCashMoney;
        public string InputCashMoney
        {
            get { return inputCashMoney; }
            set
            {
                if (String.Equals(inputCashMoney, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref inputCashMoney, value);
                // Raising a change for InputEnterCmd makes bindings re-read the command. The
                // getter returns the cached instance, so the command object itself stays the same.
                OnPropertyChanged(nameof(InputEnterCmd));
            }
        }

        private ObservableCollection<PayTypeModel> eyk;
        /// <summary>
        /// The whole collection is replaced on each navigation. The setter compares by reference,
        /// so re-assigning the same collection does nothing.
        /// </summary>
        public ObservableCollection<PayTypeModel> PaymentOptions
        {
            get { return eyk; }
            set
            {
                if (Equals(eyk, value))
                {
                    return;
                }
                eyk = value;
                OnPropertyChanged(nameof(InputEnterCmd));
                OnPropertyChanged(nameof(PaymentOptions));
            }
        }

        private DelegateCommand inputEnterCmd;
        public ICommand InputEnterCmd
        {
            get
            {
                // The command is created on the first read and reused afterwards.
                inputEnterCmd = inputEnterCmd ?? new DelegateCommand(PerformInputEnterCmd);
                return inputEnterCmd;
            }
        }

        /// <summary>
        /// The constructor only stores collaborators. No UI or data work happens until navigation.
        /// </summary>
        public QuickMainViewModel(
            IContainerProvider containerProvider,
            IRegionManager regionManager,
            IEventAggregator eventAggregator,
            global::Infrastructure.Product.IProductService productService,
            PayConfigService payConfigService,
            PayHomeViewModel payHomeViewModel,
            PayCommandManager payCommandManager,
            PaymentOptionsService paymentOptionsService,
            NavManager navManager, IMemberService memberService) : base(regionManager)
        {
            _containerProvider = containerProvider;
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _productService = productService;
            _payHomeViewModel = payHomeViewModel;
            _navManager = navManager;
            _payCommandManager = payCommandManager;
            _payConfigService = payConfigService;
            _memberService = memberService;
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true makes Prism reuse this instance for every navigation to the view, so
            // state such as PaymentOptions carries over and OnNavigatedTo must rebuild it.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Restores a white title background, clears the entered amount and removes the key
            // bindings, so payment shortcuts stop working once the screen is left.
            _eventAggregator.GetEvent<PayTitleBackgroundChangedEvent>().Publish("#FFFFFF");
            InputCashMoney = string.Empty;
            UnRegisterHotHey();
        }

        /// <summary>
        /// 显示常用快捷支付键
        /// </summary>
        private void ShowCommUseHotKey()
        {
            // When shortcut display is turned off, every label is blanked and the hotkey table is
            // not read.
            if ( !GlobalContainer.Resolve<UserService>().IsShowShortcutKey() )
            {
                foreach ( var payment in PaymentOptions )
                {
                    payment.ShortcutKey = "";
                }
                return;
            }
            // Every hotkey row is read on each call, so labels reflect the stored settings at that
            // moment.
            var hotkeyDal = new EntityBaseDAL<pos_hotkey_new>();
            var hotKeys = hotkeyDal.GetAll();
            Dictionary<string, Tuple<Key, ModifierKeys>> keyMap = BuildCustomPayHotKeyMap( hotKeys );
            foreach ( var payment in PaymentOptions )
            {
                MivedorHotKeyType hotKeyType;
                // Pay types listed in _hotKeyMapping take their label from the matching built-in
                // hotkey type. Custom entries are never consulted for them.
                if ( _hotKeyMapping.TryGetValue( payment.PmSignType, out hotKeyType ) )
                {
                    payment.ShortcutKey = HotKeyManager.GetHotKeyStr( hotKeys, hotKeyType );
                    continue;
                }

                Tuple<Key, ModifierKeys> tuple;
                // Any other option is matched by its PmSign against the custom map. A gesture
                // found there is shown in square brackets, and no match or an empty gesture string
                // gives an empty label.
                if ( !string.IsNullOrWhiteSpace( payment.PmSign ) && keyMap.TryGetValue( payment.PmSign, out tuple ) )
                {
                    string hotKeyStr = KeyboardInputHelper.ConbinKeysConvertString( tuple.Item2, tuple.Item1 );
                    payment.ShortcutKey = string.IsNullOrWhiteSpace( hotKeyStr ) ? string.Empty : $"[{hotKeyStr}]";
                }
                else
                {
                    payment.ShortcutKey = string.Empty;
                }
            }
        }

        /// <summary>
        /// 获取支付方式的显示名称
        /// 根据支付标识返回对应名称，未知标识时使用PmName
        /// </summary>
        /// <param name="posPayMode">支付方式实体</param>
        /// <returns>支付方式的显示名称</returns>
        public static string GetPayModeDisplayName(SymeDorPayMode posPayMode)
        {
            // A null entity is rejected with an exception, not given a fallback name.
            if (posPayMode == null)
                throw new ArgumentNullException(nameof(posPayMode), "支付方式实体不能为null");

            // The listed sign codes map to fixed localized labels. Any other code uses PmName, or
            // a fixed fallback text when PmName is null.
            switch (posPayMode.PmSign)
            {
                case "01":
                    return global::Shared.Language.Strings.Strings.扫码支付;
                case "02":
                    return  global::Shared.Language.Strings.Strings.现金支付;
                case "03":
                    return global::Shared.Language.Strings.Strings.会员支付;
                case "04":
                    return global::Shared.Language.Strings.Strings.离线码支付;
                case "05":
                    return global::Shared.Language.Strings.Strings.组合支付;
                case "06":
                    return global::Shared.Language.Strings.Strings.分享付;
                case "07":
                    return global::Shared.Language.Strings.Strings.小程序支付;
                case "12":
                    return global::Shared.Language.Strings.Strings.美团团购;
                case "13":
                    return global::Shared.Language.Strings.Strings.抖音团购;
                case "16":
                    return global::Shared.Language.Strings.Strings.淘宝闪购团购;
                default:
                    return posPayMode.PmName ?? "未知支付方式";
            }
        }
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The mapping is rebuilt on every navigation. It covers six pay types; all others can
            // only get shortcuts through custom hotkey rows.
            _hotKeyMapping = new Dictionary<PmSignType, MivedorHotKeyType>
            {
                { PmSignType.Cash,   MivedorHotKeyType.P_CashPay  },
                { PmSignType.Alipay, MivedorHotKeyType.QuickPayAlipay },
                { PmSignType.Wechat, MivedorHotKeyType.QuickPayWechat},
                { PmSignType.Member, MivedorHotKeyType.P_MemberPay},
                { PmSignType.PeriodPay, MivedorHotKeyType.QuickPayPeriod},
                { PmSignType.SharePay, MivedorHotKeyType.P_SharePay}
            };
            // The view in the MaskHost region receives the key bindings registered below.
            _currentControl = GetView<QuickMainView>("MaskHost");
            _eventAggregator.GetEvent<PayTitleBackgroundChangedEvent>().Publish("#E5ECF7");
            // Other code can publish this event to make the shortcut labels refresh.
            _eventAggregator.GetEvent<ShowCommUseHotKeyEvent>().Subscribe(ShowCommUseHotKey);
            // When the quick view is active, its amount box is cleared and focused for typing.
            var topView = _regionManager.Regions["MaskHost"].ActiveViews.OfType<QuickMainView>().FirstOrDefault();
            if (topView != null)
            {
                topView.textbox.Text = string.Empty;
                _textBox = topView.textbox;
                SetFocusOnTextBox();
            }
            var post = _payConfigService.GetAllPayMasterList();
            // With no configured pay modes, the method returns here. PaymentOptions keeps its
            // previous value, and no hotkeys, member-pay handling or offline defaults are applied.
            if (!post.Any())
            {
                return;
            }

            PaymentOptions = new ObservableCollection<PayTypeModel>();
            foreach (var posPayModeModel in post)
            {
                var paySignType = posPayModeModel.PmSign.PmsignToPaymentType();
                // Merge and group-buy modes are left out of quick pay.
                if (posPayModeModel.PmSign.PmsignToPaymentType() == PmSignType.Merge || posPayModeModel.PmSign.IsGroupBuy())
                {
                    continue;
                }
                var payTypeModel = new PayTypeModel()
                {
                    IsChecked = false,
                    Text = GetPayModeDisplayName(posPayModeModel),
                    PmSign = posPayModeModel.PmSign
                };
                // A school-pay option whose device is not connected is flagged, and checking it
                // opens the connection prompt through ChangeChanged.
                if (payTypeModel.PmSign.IsSchoolPayPmsign() && ObtarexPayManger.Instance.IsNotConnect()) 
                {
                    payTypeModel.ChangeChanged += (opt) =>
                    {
                        if (opt.IsChecked)
                        {
                            ObtarexNotice();
                        }
                    };
                    payTypeModel.IsNotConnect = true;
                }

                if (payTypeModel.PmSign.IsGroupBuy() && LocalCouponInfo.OpenStatus != 1)
                {
                    payTypeModel.IsNotActiveGroup = true;
                }
                payTypeModel.PmSignType = paySignType;
                payTypeModel.PosPayMode = posPayModeModel;
                PaymentOptions.Add(payTypeModel);
            }
            // By default, the first option not flagged as disconnected is selected. If every
            // option is flagged, nothing is selected.
            var firstConnected = PaymentOptions.Where(x => !x.IsNotConnect).FirstOrDefault();
            if (firstConnected != null)
            {
                firstConnected.IsChecked = true;
            }
            // Labels are filled before bindings are registered, and both need PaymentOptions and
            // _hotKeyMapping set above.
            ShowCommUseHotKey();
            RegisterHotHey();
            // On a member-pay navigation, the stored amount is prefilled and cleared. Only options
            // whose CommandParameter is a 印花支付 pay mode stay checked, and payment starts at once.
            if (navigationContext.Parameters.ContainsKey("IsMemberPay"))
            {
                InputCashMoney = _receivableMoney.ToString();
                _receivableMoney = 0;
                foreach (var nav in PaymentOptions)
                {
                    var maskItem = nav.CommandParameter as MiveDorPosPayMode;
                    if (maskItem != null && maskItem.MiveDorPayType == MiveDorPaymentMethod.印花支付)
                    {
                        nav.IsChecked = true;
                    }
                    else
                    {
                        nav.IsChecked = false;
                    }
                }
                PerformInputEnterCmd();
            }

            //处理离线，默认选中现金支付
            if (!GlobalData.Instance.IsOnline)
            {
                // Offline, the online-only methods are marked and unchecked, cash is checked and
                // every other option is unchecked. This runs after the member-pay branch, so it
                // only changes the selection left behind.
                foreach (var nav in PaymentOptions)
                {
                    switch (nav.PmSignType)
                    {
                        case PmSignType.Alipay:
                        case PmSignType.Wechat:
                        case PmSignType.Member:
                        case PmSignType.SharePay:
                            nav.IsOnlinePay = true;
                            nav.IsChecked = false;
                            break;
                        case PmSignType.Cash:
                            nav.IsChecked = true;
                            break;
                        default:
                            nav.IsChecked = false;
                            break;
                    }
                }
            }
        }

        private void SelectOption(PayTypeModel option)
        {
            // Checking an option that is already checked does nothing. Otherwise all options are
            // cleared first, which keeps at most one selected.
            if (option.IsChecked) return;
            foreach (var opt in PaymentOptions)
            {
                opt.IsChecked = false;
            }
            option.IsChecked = true;
        }

        private void SetFocusOnTextBox()
        {
            // Deferred to ContextIdle so focus is set after the view has finished loading. The
            // caret is then placed after any existing text.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                _textBox.Focus();
                _textBox.CaretIndex = _textBox.Text.Length;
            }), DispatcherPriority.ContextIdle);
        }
        
        /// <summary>
        /// 执行快捷收银
        /// </summary>
        private void PerformInputEnterCmd()
        {

            // An empty amount only shows a warning. A zero or negative amount, such as "0", throws
            // a ServiceException, while "12.50" continues to PriceHelper's own checks.
            if (string.IsNullOrEmpty(InputCashMoney))
            {
                Toast.Show("请输入收款金额", IconTypeEnum.Warning);
                return;
            }

            decimal totalAmount = InputCashMoney.EnsureAmount();
            if (totalAmount <= decimal.Zero)
            {
                throw new ServiceException("快速收款金额必须大于0");
            }

            PriceHelper.CheckAmount(totalAmount);
            // A missing selection is an error, not a silent return.
            var currentOption = PaymentOptions.FirstOrDefault(p => p.IsChecked);
            if (currentOption == null)
            {
                throw new ServiceException("请选择一种快速收款方式");
            }
            // When CreateQuickPayOrder returns false, nothing is paid. The school-pay connection
            // check runs only after the order has been created.
            if (CreateQuickPayOrder())
            {
                if (currentOption.PmSign.IsSchoolPayPmsign() && ObtarexPayManger.Instance.IsNotConnect())
                {
                    ObtarexNotice();
                    return;
                }
                _logger.Info("执行快速收款");
                // Tagging the source as QuickPay and passing the amount lets PayCmd treat the
                // payment as a quick payment for the chosen pay mode.
                PayOptions payOption = new PayOptions()
                {
                    PaySource = PaySource.QuickPay,
                    PosPayMode = currentOption.PosPayMode,
                    QuickPayAmt = totalAmount
                };
                _payCommandManager.PayCmd(currentOption.PmSignType, payOption);
            }
        }

        private void ObtarexNotice()
        {
            // Runs on the UI thread and rechecks the connection, since it may have changed since
            // the option was checked. On confirm, the mask closes, the second region opens with a
            // title key chosen from the edu pay type and connection state, and the school-pay
            // settings view is asked to show its popup.
            InvocationHelper.DispatchInUiThreadAsync(async () =>
            {
                if (ObtarexPayManger.Instance.IsNotConnect())
                {
                    if (CyMessageBox.Show("设备未连接,前往连接", CyMessageBoxButton.OKCancel, "前往连接"))
                    {
                        _navManager.CloseMask("MaskHost");
                        var pid = GlobalData.Instance.CurEduPayType == EduPayType.SchoolPay ? "sabeiCampusAccess" : "sabeiGroupMealAccess";
                        if (ObtarexPayManger.Instance.IsNotConnect())
                        {
                            pid = "sabeiCampusAndGroupMealAccess";
                        }
                        var param = new NavigationParameters()
                                {
                                    { "Title", pid }
                                };
                        _navManager.RequestNavigate<SecondView>("MainSecondRegion", param);
                        _navManager.RequestNavigate<SchoolPaySetView>("MainSecondWorkRegion", new NavigationParameters()
                        {
                            { "ShowPopop", true }
                        });
                    }
                }
            });
        }

        public void UnRegisterHotHey()
        {
            // Removes every input binding on the view, including any not added by RegisterHotHey.
            _currentControl.InputBindings.Clear();
        }
        /// <summary>
        /// 注册快捷支付热键
        /// </summary>
        public void RegisterHotHey()
        {
            // When hotkeys are turned off globally, no bindings are added.
            if ( !HotKeyManager.IsEnableHotKey() )
            {
                return;
            }
            var hotkeyDal = new EntityBaseDAL<pos_hotkey_new>();
            var hotKeys = hotkeyDal.GetAll();
            Dictionary<string, Tuple<Key, ModifierKeys>> keyMap = BuildCustomPayHotKeyMap( hotKeys );
            foreach ( var payment in PaymentOptions )
            {
                MivedorHotKeyType hotKeyType;
                // Built-in pay types bind the gesture from their mapped hotkey type. Pressing it
                // only selects the option; it does not start payment.
                if ( _hotKeyMapping.TryGetValue( payment.PmSignType, out hotKeyType ) )
                {
                    var config = HotKeyManager.GetKey( hotKeys, hotKeyType );
                    var keyGesture = new KeyGesture( config.Item1, config.Item2 );
                    var keyBinding = new KeyBinding( new DelegateCommand( () =>
                    {
                        SelectOption(payment);
                    } ), keyGesture );

                    _currentControl.InputBindings.Add( keyBinding );
                }
                else
                {
                    // Other options bind only when a custom row exists for their PmSign. Options
                    // without one get no shortcut.
                    Tuple<Key, ModifierKeys> tuple;
                    if ( !string.IsNullOrWhiteSpace( payment.PmSign ) && keyMap.TryGetValue( payment.PmSign, out tuple ) )
                    {
                        var keyGesture = new KeyGesture( tuple.Item1, tuple.Item2 );
                        var keyBinding = new KeyBinding( new DelegateCommand( () =>
                        {
                            SelectOption(payment);
                        } ), keyGesture );
                        _currentControl.InputBindings.Add( keyBinding );
                    }
                }
            }
        }

        /// <summary>
        /// Builds a PmSign-to-gesture map from the custom pay-method rows. A null list gives an
        /// empty map. Null rows, a blank funcName and Key.None are skipped, and for a repeated
        /// funcName the first row wins. For example, two rows for one funcName keep only the first
        /// gesture.
        /// </summary>
        private Dictionary<string, Tuple<Key, ModifierKeys>> BuildCustomPayHotKeyMap( List<pos_hotkey_new> hotKeys )
        {
            var map = new Dictionary<string, Tuple<Key, ModifierKeys>>();
            if ( hotKeys == null )
            {
                return map;
            }
            foreach ( var hotKey in hotKeys )
            {
                if ( hotKey == null || hotKey.businessType != (int)HotKeyTypeEnum.自定义支付方式 )
                {
                    continue;
                }
                var pmSign = hotKey.funcName;
                if ( string.IsNullOrWhiteSpace( pmSign ) )
                {
                    continue;
                }
                var key = (Key)hotKey.keyValue;
                var modifier = (ModifierKeys)hotKey.modifiers;
                if ( key == Key.None || map.ContainsKey( pmSign ) )
                {
                    continue;
                }
                map.Add( pmSign, Tuple.Create( key, modifier ) );
            }
            return map;
        }

        /// <summary>
        /// The amount is parsed again here and must be greater than zero. This holds even when the
        /// method is reached through the member-pay path.
        /// </summary>
        private bool CreateQuickPayOrder()
        {
            var receivable = InputCashMoney.ToDecimal();
            Assert.GreaterThanZero(receivable, "快速收款金额必须大于0");
            var shopcartService = _containerProvider.Resolve<ShoppingCartService>();
            // The cart is initialized before being read. Any item already entered blocks quick
            // payment with a warning, and the method returns false.
            shopcartService.Init();
            var shopItems = shopcartService.ShopCartOrder.ShoppingCartItems;
            if ( shopItems != null && shopItems.Any() )
            {
                Toast.Show( "当前已录入了商品不允许快速付款", IconTypeEnum.Warning );
                return false;
            }

            // The product is looked up by a fixed barcode, and only the first match is used.
            var productmodel = _containerProvider.Resolve<OldProductService>()
                .GetProductModelsByBarcode(_productService, "999999", true, EnumShowMode.Pay, Pos.Instance.Data.ProductShowInfo.IsCheckShowWeightUnit).FirstOrDefault();
            if (productmodel == null)
            {
                // With no matching product, offline mode throws a ValidationException, while
                // online mode shows a notice and returns false.
                if (GlobalData.Instance.IsOnline == false)
                {
                    throw new ValidationException("暂无无码商品,请前往商户后台添加");
                }
                CyMessageBox.Show("温馨提示", CyMessageBoxButton.OK, "我知道了", new CyMessagePart()
                {
                    Text = "暂无无码商品,请前往商户后台添加",
                    Color = Cashier.UIPro.Extensions.CustomBrushes.Color333,
                });
                return false;
            }

            var orderService = _containerProvider.Resolve<IAppOrderService>();
            // The order is created from the parsed amount and the found product, and only then
            // does the method report success.
            orderService.CreateQuickPayOrder(receivable, productmodel);

            return true;
        }
    }
}
