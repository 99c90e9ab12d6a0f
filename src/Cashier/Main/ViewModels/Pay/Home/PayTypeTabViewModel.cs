/*
 * Builds and maintains the payment-method buttons on the cashier's pay screen, and their keyboard
 * shortcuts. InitPayTypeButtons reads the configured pay modes, gives each one an icon, a command
 * from PayCommandManager and labels, and rebuilds PayTypeButtons; event-aggregator messages
 * trigger rebuilds, label refreshes and hotkey changes. Shortcuts come from stored pos_hotkey_new
 * rows in two ways: pay types in _hotKeyMapping go through HotKeyManager, and other pay modes use
 * custom rows matched by PmSign and bound straight onto the main window's InputBindings.
 * OnNavigatedTo must run before any hotkey method, because they all read _hotKeyMapping.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Print;
using Cashier.Core.Event;
using Cashier.Data.DAL;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Enums;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.IO.KeyboardInputting;
using Cashier.Infrastructure.Model;
using Cashier.Interfaces;
using Cashier.Interfaces.HotKey;
using Cashier.Interfaces.Pay;
using Cashier.Main.Business;
using Cashier.Main.Business.HotKey;
using Cashier.Main.Business.Pay;
using Cashier.Model.Context;
using Cashier.Model.DbEntity;
using Cashier.Model.Pay;
using Cashier.Service.Sys;
using NLog;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Shared.Language.Strings;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Cashier.Model;

namespace Cashier.Main.ViewModels.Pay.Home
{
    public class PayTypeTabViewModel : MiveDorViewModelBase, INavigationAware, IHotKey
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private readonly IEventAggregator _eventAggregator;
        private readonly IContainerProvider _containerProvider;

        private readonly IAmountCalculator _amountCalculator;
        private readonly IDispatcherService _dispatcherService;

        /// <summary>
        /// 支付方式与热键映射关系
        /// </summary>
        private Dictionary<PmSignType, MivedorHotKeyType> _hotKeyMapping;

        /// <summary>
        /// 命令类管理类
        /// </summary>
        private readonly PayCommandManager _commandManager;

        private ObservableCollection<PayTypeModel> _payTypeButtons;

        /// <summary>
        /// 支付方式按钮列表
        /// </summary>
        public ObservableCollection<PayTypeModel> PayTypeButtons
        {
            get { return _payTypeButtons; }
            set
            {
                if (Equals(_payTypeButtons, value))
                {
                    return;
                }

                SetProperty(ref _payTypeButtons, value);
            }
        }

        private bool _isShowVoucherFullPayBtn;

        public bool IsShowVoucherFullPayBtn
        {
            get { return _isShowVoucherFullPayBtn; }
            set
            {
                if (_isShowVoucherFullPayBtn == value)
                {
                    return;
                }

                SetProperty(ref _isShowVoucherFullPayBtn, value);
            }
        }

        private bool _isOpenVoucherFullPayTip;

        public bool IsOpenVoucherFullPayTip
        {
            get { return _isOpenVoucherFullPayTip; }
            set
            {
                if (_isOpenVoucherFullPayTip == value)
                {
                    return;
                }

                SetProperty(ref _isOpenVoucherFullPayTip, value);
            }
        }

        /// <summary>
        /// Created lazily on first read of VoucherFullPayCommand, and reused after that.
        /// </summary>
        private DelegateCommand _voucherFullPayCommand;

        public ICommand VoucherFullPayCommand
        {
            get { return _voucherFullPayCommand ?? (_voucherFullPayCommand = new DelegateCommand(VoucherFullPay)); }
        }

        #region 初始化

        /// <summary>
        /// Every handler is subscribed here, once per instance. The reload handlers take effect
        /// only after OnNavigatedTo has set up the hotkey mapping.
        /// </summary>
        public PayTypeTabViewModel(IContainerProvider containerProvider, IEventAggregator eventAggregator, IAmountCalculator amountCalculator, IDispatcherService dispatcherService, PayCommandManager commandManager) : base(null)
        {
            PayTypeButtons = new ObservableCollection<PayTypeModel>();
            _containerProvider = containerProvider;
            _amountCalculator = amountCalculator;

            _commandManager = commandManager;
            _dispatcherService = dispatcherService;
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<PayTypeReloadEvent>().Subscribe(OnPayTypeReload);
            _eventAggregator.GetEvent<PayTypeN7ReloadEvent>().Subscribe(OnPayN7TypeReload);
            _eventAggregator.GetEvent<ShowCommUseHotKeyEvent>().Subscribe(OnShowHotKey);
            _eventAggregator.GetEvent<HomeHotHeyLoadEvent>().Subscribe(OnHotKeyLoad);
            _eventAggregator.GetEvent<HomeHotHeyUnLoadEvent>().Subscribe(OnHotKeyUnLoad);
            _eventAggregator.GetEvent<OfflineChangeEvent>().Subscribe(OnOfflineChangeed);
            _eventAggregator.GetEvent<SchoolPayParaChangeEvent>().Subscribe(OnSchoolPayPareChangeed);
            _eventAggregator.GetEvent<RefreshSupportDiscountEvent>().Subscribe(OnRefreshSupportDiscount);
            _eventAggregator.GetEvent<RefreshVocherPayBtnStatus>().Subscribe(OnRefreshVocuherPayBtn);
        }

        private void VoucherFullPay()
        {
            _commandManager.FullVoucherPay();
        }

        /// <summary>
        /// Both flags follow the argument together. In the Education business version the message
        /// is ignored, and both keep their current values.
        /// </summary>
        private void OnRefreshVocuherPayBtn(bool isShowVoucherFullPayBtn)
        {
            if (GlobalObject.SaleConfig.BusinessVersion != BusinessVersion.Education)
            {
                if (isShowVoucherFullPayBtn)
                {
                    IsShowVoucherFullPayBtn = true;
                    IsOpenVoucherFullPayTip = true;
                }
                else
                {
                    IsShowVoucherFullPayBtn = false;
                    IsOpenVoucherFullPayTip = false;
                }
            }
        }

        /// <summary>
        /// Updates the "discount not supported" label on every non-Merge button from the cart's
        /// supported pay-way list. An empty list removes the label. A first entry "ALL" marks every
        /// button as supported except group-buy ones. Otherwise, ids missing from the list get the
        /// label. For example, with pays ["3","5"], a button with Id 4 gets the label inserted at
        /// the front, and Id 3 loses it unless its PmSign is group-buy.
        /// </summary>
        private void OnRefreshSupportDiscount()
        {

            List<string> pays = _containerProvider.Resolve<ShoppingCartService>().GetSupportPayWayList();
            // The supported list is fetched before this check, so the service call happens even
            // when there are no buttons to update.
            if (PayTypeButtons.IsNullOrEmpty())
            {
                return;
            }
            foreach (var item in PayTypeButtons)
            {
                if (item.PmSign.PmsignToPaymentType() != PmSignType.Merge)
                {
                    List<string> list = new List<string>();
                    if (item.LableList.IsNotNullAndEmpty())
                    {
                        list = item.LableList.AdaptClone();
                    }
                    if (pays.IsNullOrEmpty())
                    {
                        if (list.Contains(Strings.discountNotSupported))
                        {
                            list.Remove(Strings.discountNotSupported);
                        }
                    }
                    else if ((pays[0] != "ALL" && !pays.Contains(item.Id.ToString())) || item.PmSign.IsGroupBuy())
                    {
                        if (!list.Contains(Strings.discountNotSupported))
                        {
                            list.Insert(0, Strings.discountNotSupported);
                        }
                    }
                    else
                    {
                        if (list.Contains(Strings.discountNotSupported))
                        {
                            list.Remove(Strings.discountNotSupported);
                        }
                    }
                    // A new list instance is assigned, rather than the existing LableList being
                    // edited in place.
                    item.LableList = new List<string>(list);
                }
            }
        }

        /// <summary>
        /// This reload and the reload and offline handlers below queue InitPayTypeButtons through
        /// the dispatcher service, instead of rebuilding the bound collection on the thread that
        /// published the event.
        /// </summary>
        private void OnSchoolPayPareChangeed()
        {
            _logger.Info("收到校园通信息变更，准备更新支付方式");
            _dispatcherService.BeginInvoke(() =>
            {
                InitPayTypeButtons();
            });
        }

        private void OnOfflineChangeed(bool isOffline)
        {
            // Only the switch to offline triggers a rebuild. Going back online leaves the buttons
            // as they are.
            if (isOffline)
            {
                _dispatcherService.BeginInvoke(() =>
                {
                    InitPayTypeButtons();
                });
            }
        }

        /// <summary>
        /// 组合支付初始化金额
        /// </summary>
        /// <param name="memberBlance"></param>
        public void OnCombinationPay(decimal memberBlance)
        {
            // InputMoney must be set before the command runs, because CombinationCmd takes its
            // starting amount from the manager.
            _commandManager.InputMoney = memberBlance;
            _commandManager.CombinationCmd.Execute(null);
        }


        /// <summary>
        /// 设置热键提示
        /// </summary>
        private void SetHotKeyStr()
        {
            //是否显示快捷键
            bool isShow = new UserService().IsShowShortcutKey();
            if (!isShow)
            {
                return;
            }

            var list = new EntityBaseDAL<pos_hotkey_new>().GetAll();
            foreach (var item in PayTypeButtons)
            {
                if (item.CommandParameter is SymeDorPayMode mode)
                {
                    item.ShortcutKey = GetShortKeyStr(mode.PmSign.PmsignToPaymentType(), isShow, list, mode.PmSign);
                }
                else
                {
                    // A button without an SymeDorPayMode parameter gets its hint cleared.
                    item.ShortcutKey = string.Empty;
                }

            }
        }

        /// <summary>
        /// 构建不能映射的支付方式：自定义支付方式快捷键
        /// </summary>
        /// <param name="hotKeys"></param>
        /// <returns></returns>
        private Dictionary<string, Tuple<Key, ModifierKeys>> BuildCustomPayHotKeyMap(List<pos_hotkey_new> hotKeys)
        {
            var map = new Dictionary<string, Tuple<Key, ModifierKeys>>();
            if (hotKeys == null)
            {
                return map;
            }

            foreach (var item in hotKeys)
            {
                if (item == null || item.businessType != 199 ||
                    string.IsNullOrWhiteSpace(item.funcName))
                {
                    continue;
                }

                // The stored integers are cast directly to the WPF Key and ModifierKeys enums.
                var key = (Key)item.keyValue;
                var modifiers = (ModifierKeys)item.modifiers;
                if (key == Key.None)
                {
                    continue;
                }

                if (!map.ContainsKey(item.funcName))
                {
                    map.Add(item.funcName, Tuple.Create(key, modifiers));
                }
            }

            return map;
        }

        private void OnPayTypeReload()
        {
            _logger.Info("收到初始化支付方式消息，准备更新支付方式");
            _dispatcherService.BeginInvoke(() =>
            {
                InitPayTypeButtons();
            });
        }

        private void OnPayN7TypeReload()
        {
            _logger.Info("收到N7支付方式消息，准备更新支付方式");
            _dispatcherService.BeginInvoke(() =>
            {
                InitPayTypeButtons();
            });
        }

        /// <summary>
        /// Rebuilds the whole button list from the configured pay modes, in their returned order.
        /// If the list is empty, it returns before clearing, so the previous buttons stay on
        /// screen.
        /// </summary>
        private void InitPayTypeButtons()
        {
            List<SymeDorPayMode> payModes = new PayConfigService().GetAllPayMasterList();
            if (!payModes.Any())
            {
                return;
            }
            // 清除以前的支付方式按钮，并且清除下命令的引用，
            // 防止界面上绑定命令的地方无法及时释放掉
            foreach (PayTypeModel oldPayMode in PayTypeButtons)
            {
                oldPayMode.Command = null;
                oldPayMode.CancelCommand = null;
            }

            PayTypeButtons.Clear();

            bool isShow = new UserService().IsShowShortcutKey();
            var hotKeyDal = new EntityBaseDAL<pos_hotkey_new>();
            var list = hotKeyDal.GetAll();

            foreach (SymeDorPayMode mode in payModes)
            {
                PayTypeModel payModel = new PayTypeModel
                {
                    Id = mode.Id,
                    Text = mode.GetPayModeDisplayName(),
                    CommandParameter = mode,
                    PmSign = mode.PmSign
                };

                // 设置对应命令
                PmSignType signType = mode.PmSign.PmsignToPaymentType();
                switch (signType)
                {
                    case PmSignType.SharePay:
                        {
                            payModel.ImageSource = "/Cashier;component/images/Pay/Home/sharepayicon.png";
                            payModel.Command = _commandManager.SharePayCmd;
                            payModel.IsOnlinePay = true;
                            payModel.LableList = new List<string> { Strings.OrderSharePayment };
                        }
                        break;
                    case PmSignType.GroupVoucher:
                    case PmSignType.房间支付:
                        {
                            payModel.ImageSource = "/Cashier;component/images/Pay/Home/groupbuyingicon.png";
                            payModel.Command = _commandManager.TuanGuoPayCmd;
                            payModel.IsOnlinePay = true;
                            payModel.Text = Strings.GroupBuyVerification;

                            // Group buying that is not switched on still shows a button, but it is
                            // flagged inactive.
                            if (LocalCouponInfo.OpenStatus != 1)
                            {
                                payModel.IsNotActiveGroup = true;
                             }
                        }
                        break;
                    case PmSignType.Scan:
                        {
                            payModel.ImageSource = "/Cashier;component/images/Pay/Home/scan.png";
                            payModel.Command = _commandManager.ScanCmd;
                            payModel.IsOnlinePay = true;
                        }
                        break;
                    case PmSignType.Cash:
                        {
                            payModel.ImageSource = "/Cashier;component/images/Pay/Home/cash.png";
                            payModel.Command = _commandManager.CashCmd;
                        }
                        break;
                    case PmSignType.Member:
                        {
                            payModel.ImageSource = "/Cashier;component/images/Pay/Home/member.png";
                            payModel.Command = _commandManager.MemberCmd;
                            payModel.IsOnlinePay = true;
                        }
                        break;
                    case PmSignType.QrCode:
                        {
                            payModel.ImageSource = "/Cashier;component/images/Pay/Home/qrcode.png";
                            payModel.Command = _commandManager.QRCodeCmd;
                            //脱机模式下，二维码加个离线支持标签
                            payModel.IsOnlinePay = !GlobalData.Instance.IsOnline && ShareData.AccessStatus != AccessStatus.OFFLINE;
                            payModel.LableList = new List<string>() { Strings.Offline1 };
                        }
                        break;
                    case PmSignType.Merge:
                        {
                            payModel.ImageSource = "/Cashier;component/images/Pay/Home/combination.png";
                            payModel.Command = _commandManager.CombinationCmd;
                            payModel.IsOnlinePay = true;
                        }
                        break;
                    case PmSignType.SchoolPay:
                        {
                            payModel.ImageSource = "/Cashier;component/images/Pay/Home/school@2x.png";
                            payModel.Command = _commandManager.SchoolCmd;
                            if (ObtarexPayManger.Instance.IsNotConnect())
                            {
                                payModel.IsNotConnect = true;
                            }
                        }
                        break;
                    // Group-meal pay shares SchoolCmd and the same connection check as school pay.
                    // It has no entry in _hotKeyMapping, so its shortcut can only come from a
                    // custom row.
                    case PmSignType.GroupMealPay:
                        {
                            payModel.ImageSource = "/Cashier;component/images/Pay/Home/GroupMeal@2x.png";
                            payModel.Command = _commandManager.SchoolCmd;
                            if (ObtarexPayManger.Instance.IsNotConnect())
                            {
                                payModel.IsNotConnect = true;
                            }
                        }
                        break;
                    case PmSignType.N7:
                        {
                            payModel.ImageSource = "/Cashier;component/images/Pay/Home/n7.png";
                            payModel.Command = _commandManager.N7Cmd;
                            payModel.IsOnlinePay = true;
                        }
                        break;
                    default:
                        {
                            payModel.ImageSource = "/Cashier;component/images/Pay/Home/other.png";
                            payModel.Command = _commandManager.OtherCmd;
                        }
                        break;
                }
                // 设置热键
                payModel.PmSignType = signType;
                payModel.PosPayMode = mode;
                payModel.ShortcutKey = GetShortKeyStr(signType, isShow, list, mode.PmSign);
                // CheckPmSign looks only at buttons already added in this pass, so whether a group
                // or room button is kept depends on the order of payModes.
                if (CheckPmSign(signType))
                {
                    PayTypeButtons.Add(payModel);
                }
            }
        }
        /// <summary>
        /// Group-voucher and room pay types are rejected when any current button has PmSign "12",
        /// "13" or "16". Every other type is always accepted.
        /// </summary>
        public bool CheckPmSign(PmSignType pmSignType)
        {
            if (pmSignType == PmSignType.GroupVoucher || pmSignType == PmSignType.房间支付)
            {
                string[] targetSigns = new string[] { "12", "13", "16" };
                return !PayTypeButtons.Any(p => targetSigns.Contains(p.PmSign));
            }
            return true;
        }


        /// <summary>
        /// Returns the display text for a button's shortcut, or an empty string when hints are off
        /// or no shortcut is found. Mapped types use HotKeyManager only and never fall back to the
        /// custom rows. Unmapped types look up PmSign in a custom map rebuilt from the rows on each
        /// call. If the key text is T, the result is "[T]".
        /// </summary>
        private string GetShortKeyStr(PmSignType type, bool isShow, List<pos_hotkey_new> list, string pmSign)
        {
            if (!isShow)
            {
                return string.Empty;
            }

            if (_hotKeyMapping.TryGetValue(type, out MivedorHotKeyType hotKeyType))
            {
                return HotKeyManager.GetHotKeyStr(list, hotKeyType);
            }

            var customMap = BuildCustomPayHotKeyMap(list);
            if (!string.IsNullOrWhiteSpace(pmSign) &&
                customMap.TryGetValue(pmSign, out var customHotKey))
            {
                var hotKeyText = KeyboardInputHelper.ConbinKeysConvertString(customHotKey.Item2, customHotKey.Item1);
                if (!string.IsNullOrWhiteSpace(hotKeyText))
                {
                    return $"[{hotKeyText}]";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Unlike SetHotKeyStr, this overwrites every hint, clearing them all when hints are turned
        /// off. It uses the PmSignType and PosPayMode stored on each button during the build.
        /// </summary>
        private void OnShowHotKey()
        {
            if (!PayTypeButtons.Any())
            {
                return;
            }

            bool isShow = new UserService().IsShowShortcutKey();
            var hotKeyDal = new EntityBaseDAL<pos_hotkey_new>();
            var list = hotKeyDal.GetAll();
            foreach (var item in PayTypeButtons)
            {
                item.ShortcutKey = GetShortKeyStr(item.PmSignType, isShow, list, item.PosPayMode?.PmSign);
            }
        }

        /// <summary>
        /// 当导航至此视图时
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // 设置热键映射
            _hotKeyMapping = new Dictionary<PmSignType, MivedorHotKeyType>
            {
                { PmSignType.Scan, MivedorHotKeyType.P_ScanPay },
                { PmSignType.Cash, MivedorHotKeyType.P_CashPay },
                { PmSignType.Member, MivedorHotKeyType.P_MemberPay },
                { PmSignType.QrCode, MivedorHotKeyType.P_QRCodePay },
                { PmSignType.Merge, MivedorHotKeyType.P_UnionPay },
                { PmSignType.SchoolPay, MivedorHotKeyType.P_SchoolPay },
                { PmSignType.N7, MivedorHotKeyType.N_7 },
                { PmSignType.SharePay, MivedorHotKeyType.P_SharePay },
            };
            InitPayTypeButtons();
        }

        /// <summary>
        /// Returning true means navigation reuses this instance, so OnNavigatedTo runs again and
        /// rebuilds the buttons and mapping.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        /// <summary>
        /// 注销热键
        /// </summary>
        private void OnHotKeyUnLoad()
        {
            UnRegisterHotHey();
        }

        /// <summary>
        /// Unregistering first matters because RegisterHotHey adds custom KeyBindings without
        /// checking for existing ones. Repeated loads would otherwise stack duplicate bindings.
        /// </summary>
        private void OnHotKeyLoad()
        {
            UnRegisterHotHey();
            RegisterHotHey();
            SetHotKeyStr();
        }

        /// <summary>
        /// 注销掉快捷键
        /// </summary>
        public void UnRegisterHotHey()
        {
            // This list mirrors the eight values in _hotKeyMapping. A type added there needs
            // adding here too, or its hotkey survives unload.
            HotKeyManager.UnRegisterMainHotHey(new List<MivedorHotKeyType>
            {
                MivedorHotKeyType.P_ScanPay,
                MivedorHotKeyType.P_CashPay,
                MivedorHotKeyType.P_MemberPay,
                MivedorHotKeyType.P_QRCodePay,
                MivedorHotKeyType.P_UnionPay,
                MivedorHotKeyType.P_SchoolPay,
                MivedorHotKeyType.N_7,
                MivedorHotKeyType.P_SharePay
            });

            // Custom bindings are found again by key and modifiers from freshly read rows, not by
            // the instances that were added. For each custom shortcut, only the first matching
            // binding on the main window is removed.
            var hotKeys = new EntityBaseDAL<pos_hotkey_new>().GetAll();
            var customMap = BuildCustomPayHotKeyMap(hotKeys);
            foreach (var pair in customMap)
            {
                var existing = Application.Current.MainWindow.InputBindings
                    .OfType<KeyBinding>()
                    .FirstOrDefault(kb => kb.Key == pair.Value.Item1 && kb.Modifiers == pair.Value.Item2);
                if (existing != null)
                {
                    Application.Current.MainWindow.InputBindings.Remove(existing);
                }
            }
        }

        /// <summary>
        /// 注册热键
        /// </summary>
        public void RegisterHotHey()
        {
            // With hotkeys disabled nothing is bound. Any bindings already removed by OnHotKeyLoad
            // stay removed.
            if (!HotKeyManager.IsEnableHotKey())
            {
                return;
            }

            var hotKeyDal = new EntityBaseDAL<pos_hotkey_new>();
            var list = hotKeyDal.GetAll();
            var customMap = BuildCustomPayHotKeyMap(list);

            foreach (var item in PayTypeButtons)
            {
                // Every button built by InitPayTypeButtons has its SymeDorPayMode as
                // CommandParameter, so this cast relies on buttons only coming from there.
                PmSignType type = (item.CommandParameter as SymeDorPayMode).PmSign.PmsignToPaymentType();

                // Mapped types are bound through HotKeyManager and skip the custom lookup, the
                // same order GetShortKeyStr uses for display text.
                if (_hotKeyMapping.TryGetValue(type, out MivedorHotKeyType hotKeyType))
                {
                    HotKeyManager.BindMainHotKey(list, hotKeyType, item.Command, item.CommandParameter);
                    continue;
                }

                if (!string.IsNullOrWhiteSpace(item.PosPayMode?.PmSign) &&
                    customMap.TryGetValue(item.PosPayMode.PmSign, out var customHotKey))
                {
                    // Custom shortcuts are added straight to the main window, with the pay mode as
                    // the command parameter. This is the same command and parameter a click on the
                    // button uses.
                    var keyGesture = new KeyGesture(customHotKey.Item1, customHotKey.Item2);
                    var keyBind = new KeyBinding(item.Command, keyGesture)
                    {
                        CommandParameter = item.CommandParameter
                    };
                    Application.Current.MainWindow.InputBindings.Add(keyBind);
                }
            }
        }

        #endregion
    }
}
