/*
 * Drives the cashier screen's top bar. It debounces text typed into the fresh-goods search box and
 * routes searches, scanned codes and arrow or Enter keys to the shopping cart view model. It keeps
 * the clock, the greeting and the activation countdown current with a one-minute timer. It
 * maintains the notification list of pending orders, after-sale counts, mute warnings,
 * service-mark notices and share-pay results from Prism events, and opens the matching view when
 * one is clicked. Search state is shared between the debounced path (`Search`/`SearchAsync`) and
 * the Enter path (`PerformSearchTextBoxEnterCmd`) through `_isEnter` and `_searchCts`. The Enter
 * path must set `_isEnter` before the cart acts and clear it only after one debounce interval.
 */
using Cashier.Common.Enums;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Http;
using Cashier.Common.Model;
using Cashier.Common.Services;
using Cashier.Common.Util;
using Cashier.Core.Event;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Invocation;
using Cashier.Infrastructure.Model;
using Cashier.Interfaces;
using Cashier.Main.Business.Menu;
using Cashier.Main.Business.Model;
using Cashier.Main.Mask;
using Cashier.Main.Models;
using Cashier.Main.ViewModels.Activation;
using Cashier.Main.ViewModels.FreshWeight;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.Views;
using Cashier.Main.Views.Activation;
using Cashier.Main.Views.Head;
using Cashier.Main.Views.NavigationBar;
using Cashier.Main.Views.Offline.Message;
using Printer.Core.Interface;
using Cashier.Service.Sys.Setting;
using Cashier.UIPro.Controls;
using Cashier.UIPro.Windows;
using Infrastructure.Enums;
using Microsoft.Win32;
using NLog;
using Order.Core.Event;
using Order.Core.Interfaces;
using Order.Core.Models.TakeOrder;
using Order.Core.Models.TakeOrder.Response;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Product.Core.Interfaces;
using Cashier.Common.Share;
using Scales.Share;
using ServiceMark.Share;
using Shared.Language.Helper;
using Shared.Language.Strings;
using Shared.Services;
using Shared.Util;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using PrinterMainView = Printer.Main.Views.PrinterMainView;
using ServiceMarkMainView = ServiceMark.Main.Views.ServiceMarkMainView;

namespace Cashier.Main.ViewModels.NavigationBar
{
    /// <summary>
    /// Binds to the top bar view. Most work is delegated to the resolved `ShoppingCartViewModel`,
    /// to `NavManager` for region navigation, and to the event aggregator for cross-module
    /// messages.
    /// </summary>
    public class MainTopBarViewModel : BindableBase
    {
        #region MyRegion

        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region 依赖注入参数

        private readonly ShoppingCartViewModel _shopCartViewModel;

        private readonly IContainerProvider _containerProvider;

        private readonly IEventAggregator _eventAggregator;

        private readonly ITakeOrderService _takeOrderService;

        private readonly IPrinterModulsService _PrintModuleService;

        private readonly IOperationCheck _operationCheck;

        /// <summary>
        /// Raises `OnBarcodeScanned` for scanner input. `SetFreshSearchVisibility` attaches
        /// `HandleScanned` to it only while the fresh search box is visible.
        /// </summary>
        private readonly Cashier.Common.Services.ScannerInputDetector _scannerInputDetector;

        /// <summary>
        /// The search box control handed over by `FreshSearchLoadedCmd`. It stays null until that
        /// command runs, so members that touch it depend on the view having loaded first.
        /// </summary>
        private SearchTextBox searchTextBox;
        public IRegionManager TRegionManager => _navManager.IRegionManager;

        /// <summary>
        /// Wraps the Prism region manager and is used for every navigation in this class, either
        /// through its generic `RequestNavigate&lt;T&gt;` or through `IRegionManager` directly.
        /// </summary>
        private readonly NavManager _navManager;

        /// <summary>
        /// Created once in `LoadedCmdMethod` and ticking every minute. The null check there keeps
        /// repeated Loaded events from starting extra timers.
        /// </summary>
        private DispatcherTimer _showTimeTimer;

        private bool _isAutoOpen;

        public bool IsAutoOpen
        {
            set
            {
                if (_isAutoOpen == value)
                {
                    return;
                }

                _isAutoOpen = value;
                OnPropertyChanged(nameof(IsAutoOpen));
            }
            get => _isAutoOpen;
        }

        private bool _isAiMode;

        public bool IsAiMode
        {
            set
            {
                if (_isAiMode == value)
                {
                    return;
                }

                _isAiMode = value;
                OnPropertyChanged(nameof(IsAiMode));
            }
            get => _isAiMode;
        }

        private string _monthDay;

        public string MonthDay
        {
            get => _monthDay;
            set
            {
                if (string.Equals(_monthDay, value, StringComparison.Ordinal)) return;
                _monthDay = value;
                OnPropertyChanged(nameof(MonthDay));
            }
        }
        private Visibility _freshSearchVisibility;

        public Visibility FreshSearchVisibility
        {
            get => _freshSearchVisibility;
            set
            {
                if (_freshSearchVisibility == value)
                    return;
                _freshSearchVisibility = value;
                OnPropertyChanged(nameof(FreshSearchVisibility));
            }
        }

        private string _hourMin;

        public string HourMin
        {
            get => _hourMin;
            set
            {
                if (string.Equals(_hourMin, value, StringComparison.Ordinal)) return;
                _hourMin = value;
                OnPropertyChanged(nameof(HourMin));
            }
        }

        private string _position;

        public string Position
        {
            get => _position;
            set
            {
                if (string.Equals(_position, value, StringComparison.Ordinal)) return;
                _position = value;
                OnPropertyChanged(nameof(Position));
            }
        }

        private bool _isManager;

        public bool IsManager
        {
            get => _isManager;
            set
            {
                if (_isManager == value)
                    return;
                _isManager = value;
                OnPropertyChanged(nameof(IsManager));
            }
        }

        private bool _showKeyBoard;

        public bool ShowKeyBoardPopupEx
        {
            get { return _showKeyBoard; }
            set
            {
                if (_showKeyBoard == value)
                    return;
                _showKeyBoard = value;
                OnPropertyChanged(nameof(ShowKeyBoardPopupEx));
            }
        }

        private bool _isFirstLoad = true;

        public bool IsFirstLoad
        {
            get { return _isFirstLoad; }
            set
            {
                if (_isFirstLoad == value)
                    return;
                _isFirstLoad = value;
                OnPropertyChanged(nameof(IsFirstLoad));
            }
        }

        private string _storeName;

        public string StoreName
        {
            get => _storeName;
            set
            {
                if (string.Equals(_storeName, value, StringComparison.Ordinal)) return;
                _storeName = value;
                OnPropertyChanged(nameof(StoreName));
            }
        }

        private string _staffID;

        public string StaffID
        {
            get => _staffID;
            set
            {
                if (string.Equals(_staffID, value, StringComparison.Ordinal)) return;
                _staffID = value;
                OnPropertyChanged(nameof(StaffID));
            }
        }
        private string _showDate;
        public string ShowDate
        {
            get => _showDate;
            set
            {
                if (string.Equals(_showDate, value, StringComparison.Ordinal)) return;
                _showDate = value;
                OnPropertyChanged(nameof(ShowDate));
            }
        }

        public DelegateCommand DownCommand { get; }

        private DelegateCommand _navShowModelCommand;

        public DelegateCommand NavShowModelCommand
        {
            get { return _navShowModelCommand; }
            set
            {
                if (Equals(_navShowModelCommand, value))
                {
                    return;
                }
                _navShowModelCommand = value;
                OnPropertyChanged(nameof(NavShowModelCommand));
            }
        }

        private Visibility _menuBtnVisibility;

        public Visibility MenuBtnVisibility
        {
            get { return _menuBtnVisibility; }
            set
            {
                if (_menuBtnVisibility == value)
                    return;

                _menuBtnVisibility = value;
                OnPropertyChanged(nameof(MenuBtnVisibility));
            }
        }

        private Visibility _searchVisibilityValue;

        /// <summary>
        /// Private backing property with an unusual name. It raises change notification for both
        /// itself and the public `SearchVisibility`, so bindings on either name refresh together.
        /// </summary>
        private Visibility _searchVisibility
        {
            get => _searchVisibilityValue;
            set
            {
                if (_searchVisibilityValue == value)
                    return;

                _searchVisibilityValue = value;
                OnPropertyChanged(nameof(SearchVisibility));
                OnPropertyChanged(nameof(_searchVisibility));
            }
        }

        /// <summary>
        /// Besides storing the value, it recomputes `GoodsSearchVisibility`. The goods result list
        /// shows only when the box exists, holds text, and the search is being made visible. Any
        /// other value, or an empty box, collapses it. `DoEnterMethod` ignores input while this is
        /// Visible.
        /// </summary>
        public Visibility SearchVisibility
        {
            get { return _searchVisibility; }
            set
            {
                if (SearchVisibility == value) return;
                _searchVisibility = value;
                if (searchTextBox == null || string.IsNullOrEmpty(searchTextBox.Text) || value != Visibility.Visible)
                {
                    GoodsSearchVisibility = Visibility.Collapsed;
                }
                else
                {
                    GoodsSearchVisibility = Visibility.Visible;
                }
                OnPropertyChanged(nameof(SearchVisibility));
            }

        }

        private Visibility _keyBoardVisibility = Visibility.Collapsed;

        public Visibility KeyBoardVisibility
        {
            get { return _keyBoardVisibility; }
            set
            {
                if (_keyBoardVisibility == value)
                    return;
                _keyBoardVisibility = value;
                OnPropertyChanged(nameof(KeyBoardVisibility));
            }
        }

        private Visibility _goodsSearchVisibility;

        public Visibility GoodsSearchVisibility
        {
            get { return _goodsSearchVisibility; }
            set
            {
                if (_goodsSearchVisibility == value)
                    return;
                _goodsSearchVisibility = value;
                OnPropertyChanged(nameof(GoodsSearchVisibility));
            }
        }

        private Visibility _messageNotifyControl_Visibility;

        public Visibility MessageNotifyControl_Visibility
        {
            get { return _messageNotifyControl_Visibility; }
            set
            {
                if (_messageNotifyControl_Visibility == value)
                    return;
                _messageNotifyControl_Visibility = value;
                OnPropertyChanged(nameof(MessageNotifyControl_Visibility));
            }
        }

        /// <summary>
        /// 标记搜索框是否处于聚焦状态（键盘输入焦点）
        /// 用于控制是否允许响应导航命令（如 ↑ ↓ Enter），避免在未聚焦或支付中误触发
        /// </summary>
        private bool _isSearchBoxFocused;
        /// <summary>
        /// 标记搜索框是否处于聚焦状态（键盘输入焦点）
        /// 用于控制是否允许响应导航命令（如 ↑ ↓ Enter），避免在未聚焦或支付中误触发
        /// </summary>
        private bool IsSearchBoxFocused
        {
            get => _isSearchBoxFocused;
            set
            {
                if (_isSearchBoxFocused == value) return;
                _isSearchBoxFocused = value;
                OnPropertyChanged(nameof(IsSearchBoxFocused));
            }
        }

        /// <summary>
        /// Holds one of "Normal", "NoPrint" or "LostConn", as set by `UpdatePrintCount`. The view
        /// is expected to switch its printer icon on these exact strings.
        /// </summary>
        private string _printState = "Normal";
        public string PrintState
        {
            get => _printState;
            set
            {
                if (string.Equals(_printState, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref _printState, value);
            }
        }

        private bool _isActivation;

        public bool IsActivation
        {
            get => _isActivation;
            set
            {
                if (_isActivation == value)
                    return;
                _isActivation = value;
                OnPropertyChanged(nameof(IsActivation));
            }
        }

        private bool _isMessage;

        public bool IsMessage
        {
            get => _isMessage;
            set
            {
                if (_isMessage == value)
                    return;
                _isMessage = value;
                OnPropertyChanged(nameof(IsMessage));
            }
        }

        private string _remainingTime;

        public string RemainingTime
        {
            get => _remainingTime;
            set
            {
                if (string.Equals(_remainingTime, value, StringComparison.Ordinal)) return;
                _remainingTime = value;
                OnPropertyChanged(nameof(RemainingTime));
            }
        }

        private ActivationStatus _activationStatus;

        public ActivationStatus ActivationStatus
        {
            get => _activationStatus;
            set
            {
                if (_activationStatus == value)
                    return;
                _activationStatus = value;
                OnPropertyChanged(nameof(ActivationStatus));
            }
        }

        /// <summary>
        /// Typing updates go through here. An empty value first closes the pay-result view. While
        /// an Enter is being processed (`_isEnter`) or a payment is in progress, the new value is
        /// discarded and the backing field keeps its old text. Otherwise a debounced search starts
        /// before the field is updated and the change is announced.
        /// </summary>
        public string SearchText
        {
            get => _searchText;
            set
            {
                if (string.Equals(_searchText, value, StringComparison.Ordinal)) return;
                if (string.IsNullOrEmpty(value))
                {
                    CloseCheckCommand?.Execute(null);
                }
                if (!_isEnter && !Service.Singleton.PayConfig.Instance.IsPay)
                {
                    SearchTextChanged(value);
                    _searchText = value;
                    OnPropertyChanged(nameof(SearchText));
                }
            }
        }

        private ShoppingCartViewModel _shoppingCartVM;

        public ShoppingCartViewModel ShoppingCartVM
        {
            get => _shoppingCartVM;
            set
            {
                if (Equals(_shoppingCartVM, value))
                    return;
                _shoppingCartVM = value;
                OnPropertyChanged(nameof(ShoppingCartVM));
            }
        }

        private FW_MorePayViewModel _morePayVM;

        public FW_MorePayViewModel MorePayVM
        {
            get => _morePayVM;
            set
            {
                if (Equals(_morePayVM, value))
                    return;
                _morePayVM = value;
                OnPropertyChanged(nameof(MorePayVM));
            }
        }

        private bool _isShowServiceMarkExipre;

        public bool IsShowServiceMarkExipre
        {
            get => _isShowServiceMarkExipre;
            set
            {
                if (_isShowServiceMarkExipre == value)
                    return;
                _isShowServiceMarkExipre = value;
                OnPropertyChanged(nameof(IsShowServiceMarkExipre));
            }
        }

        #endregion

        #region 路由命令

        /// <summary>
        /// 菜单导航命令
        /// </summary>
        public DelegateCommand MenuCommand { get; }

        /// <summary>
        /// 删除商品命令
        /// </summary>
        public DelegateCommand DeleteCommand => new DelegateCommand(Delete);

        /// <summary>
        /// 打印机切换命令
        /// </summary>
        public DelegateCommand PrinterCommand { get; }

        public DelegateCommand LoadedCmd { get; }

        public DelegateCommand ChangeAccountCmd { get; }

        public DelegateCommand LockScreenCommand { get; }

        public DelegateCommand MinCommand { get; }

        public DelegateCommand ExitCommand { get; }

        private ICommand _activationCmd;

        public ICommand ActivationCmd
        {
            get => _activationCmd;
            private set
            {
                if (Equals(_activationCmd, value)) return;
                _activationCmd = value;
                OnPropertyChanged(nameof(ActivationCmd));
            }
        }

        private ICommand _doEnterCommand;

        public ICommand DoEnterCommand
        {
            get => _doEnterCommand;
            private set
            {
                if (Equals(_doEnterCommand, value)) return;
                _doEnterCommand = value;
                OnPropertyChanged(nameof(DoEnterCommand));
            }
        }

        private ICommand _realSearchCommand;

        public ICommand RealSearchCommand
        {
            get => _realSearchCommand;
            private set
            {
                if (Equals(_realSearchCommand, value)) return;
                _realSearchCommand = value;
                OnPropertyChanged(nameof(RealSearchCommand));
            }
        }

        private ICommand _freshSearchLoadedCmd;

        public ICommand FreshSearchLoadedCmd
        {
            get => _freshSearchLoadedCmd;
            private set
            {
                if (Equals(_freshSearchLoadedCmd, value)) return;
                _freshSearchLoadedCmd = value;
                OnPropertyChanged(nameof(FreshSearchLoadedCmd));
            }
        }

        private ICommand _closeCheckCommand;

        public ICommand CloseCheckCommand
        {
            get => _closeCheckCommand;
            private set
            {
                if (Equals(_closeCheckCommand, value)) return;
                _closeCheckCommand = value;
                OnPropertyChanged(nameof(CloseCheckCommand));
            }
        }

        private ICommand _searchTextBoxEnterCmd;

        public ICommand SearchTextBoxEnterCmd
        {
            get => _searchTextBoxEnterCmd;
            private set
            {
                if (Equals(_searchTextBoxEnterCmd, value)) return;
                _searchTextBoxEnterCmd = value;
                OnPropertyChanged(nameof(SearchTextBoxEnterCmd));
            }
        }

        private ICommand _navigateCommand;

        public ICommand NavigateCommand
        {
            get => _navigateCommand;
            private set
            {
                if (Equals(_navigateCommand, value)) return;
                _navigateCommand = value;
                OnPropertyChanged(nameof(NavigateCommand));
            }
        }

        private ICommand _netCheckCommand;

        public ICommand NetCheckCommand
        {
            get => _netCheckCommand;
            private set
            {
                if (Equals(_netCheckCommand, value)) return;
                _netCheckCommand = value;
                OnPropertyChanged(nameof(NetCheckCommand));
            }
        }

        private ICommand _switchOfflineCommand;

        public ICommand SwitchOfflineCommand
        {
            get => _switchOfflineCommand;
            private set
            {
                if (Equals(_switchOfflineCommand, value)) return;
                _switchOfflineCommand = value;
                OnPropertyChanged(nameof(SwitchOfflineCommand));
            }
        }

        private ICommand _moveUpCommand;

        public ICommand MoveUpCommand
        {
            get => _moveUpCommand;
            private set
            {
                if (Equals(_moveUpCommand, value)) return;
                _moveUpCommand = value;
                OnPropertyChanged(nameof(MoveUpCommand));
            }
        }

        private ICommand _moveDownCommand;

        public ICommand MoveDownCommand
        {
            get => _moveDownCommand;
            private set
            {
                if (Equals(_moveDownCommand, value)) return;
                _moveDownCommand = value;
                OnPropertyChanged(nameof(MoveDownCommand));
            }
        }

        private ICommand _moveLeftCommand;

        public ICommand MoveLeftCommand
        {
            get => _moveLeftCommand;
            private set
            {
                if (Equals(_moveLeftCommand, value)) return;
                _moveLeftCommand = value;
                OnPropertyChanged(nameof(MoveLeftCommand));
            }
        }

        private ICommand _moveRightCommand;

        public ICommand MoveRightCommand
        {
            get => _moveRightCommand;
            private set
            {
                if (Equals(_moveRightCommand, value)) return;
                _moveRightCommand = value;
                OnPropertyChanged(nameof(MoveRightCommand));
            }
        }

        private ICommand _openKeyBoardCommand;

        public ICommand OpenKeyBoardCommand
        {
            get => _openKeyBoardCommand;
            private set
            {
                if (Equals(_openKeyBoardCommand, value)) return;
                _openKeyBoardCommand = value;
                OnPropertyChanged(nameof(OpenKeyBoardCommand));
            }
        }

        #endregion

        /// <summary>
        /// Dependencies are stored first because several commands and `RegisterEvent` use them
        /// immediately. Commands are all created here, so their getters never return null after
        /// construction.
        /// </summary>
        public MainTopBarViewModel(IContainerProvider containerProvider, IEventAggregator eaAggregator, NavManager navManager,
                                   ITakeOrderService takeOrderService, Printer.Core.Interface.IPrinterModulsService printerModulsService, IOperationCheck operationCheck, Cashier.Common.Services.ScannerInputDetector scannerInputDetector)
        {
            _PrintModuleService = printerModulsService;
            _navManager = navManager;
            _shopCartViewModel = containerProvider.Resolve<ShoppingCartViewModel>();
            _containerProvider = containerProvider;
            _eventAggregator = eaAggregator;
            _takeOrderService = takeOrderService;
            _operationCheck = operationCheck;
            _scannerInputDetector = scannerInputDetector;

            LoadedCmd = new DelegateCommand(LoadedCmdMethod);
            MenuCommand = new DelegateCommand(MenuCommandMethod);
            ChangeAccountCmd = new DelegateCommand(ChangeAccountMethod);
            LockScreenCommand = new DelegateCommand(LockScreenMethod);
            ActivationCmd = new DelegateCommand(ActivationMethod);
            DoEnterCommand = new DelegateCommand<string>(DoEnterMethod);
            RealSearchCommand = new DelegateCommand<string>(RealSearchMethod);
            FreshSearchLoadedCmd = new DelegateCommand<SearchTextBox>(FreshSearchLoadedMethod);
            SearchTextBoxEnterCmd = new DelegateCommand<string>(async (code) => await PerformSearchTextBoxEnterCmd(code));
            CloseCheckCommand = new DelegateCommand(CloseMaskViewMethod);
            MinCommand = new DelegateCommand(MinMethod);
            ExitCommand = new DelegateCommand(ExitMethod);
            NetCheckCommand = new DelegateCommand(NetCheckMethod);
            SwitchOfflineCommand = new DelegateCommand(SwitchOfflineMethod);
            MoveUpCommand = new DelegateCommand(MoveUpMethod);
            MoveDownCommand = new DelegateCommand(MoveDownMethod);
            PrinterCommand = new DelegateCommand(PrinterMethod);
            // Registers `UpdatePrintCount` as the callback for printer changes, so `PrintState`
            // follows the printer module without polling.
            _PrintModuleService.PrinterChanged(UpdatePrintCount);
            MoveLeftCommand = new DelegateCommand(MoveLeftMethod);
            MoveRightCommand = new DelegateCommand(MoveRightMethod);
            OpenKeyBoardCommand = new DelegateCommand(OpenKeyBoardMethod);
            NavigateCommand = new DelegateCommand<string>(NavigateMethod);

            // Both this bound property and `_shopCartViewModel` are resolved from the container.
            // Whether they are the same instance depends on the container registration.
            ShoppingCartVM = _containerProvider.Resolve<ShoppingCartViewModel>();
            MorePayVM = _containerProvider.Resolve<FW_MorePayViewModel>();


            // Order and notification events are subscribed at construction. The focus and menu
            // events are subscribed later in `LoadedCmdMethod`.
            RegisterEvent();
        }

        /// <summary>
        /// 键盘事件收拢
        /// </summary>
        /// <param name="direction"></param>
        private void NavigateMethod(string direction)
        {
            // Arrow and page keys keep the pay-result view open even with an empty search box, so
            // they can move through the cart. Any other key with empty text closes it. "PageUp"
            // and "PageDown" have no case below; they only skip this closing step and then reach
            // the log line.
            if (string.IsNullOrEmpty(SearchText)
                && direction != "Up"
                && direction != "PageUp"
                && direction != "Down"
                && direction != "PageDown"
                && direction != "Right"
                && direction != "Left")
            {
                CloseCheckCommand?.Execute(null);
            }

            // Delete is handled before the focus and payment checks, so it reaches the cart's
            // delete command even when the search box is unfocused or a payment is running.
            if (direction == "Delete")
            {
                DeleteCommand.Execute();
                return;
            }
            else if (!IsSearchBoxFocused)
            {
                if (_logger.IsDebugEnabled)
                {
                    _logger.Debug($"焦点未在搜索框，忽略导航命令：{direction}");
                }
                return;
            }
            // Read once per key. While paying, every key except Delete is dropped here after the
            // close step above.
            var isPay = Service.Singleton.PayConfig.Instance.IsPay;
            // 如果正在付款中则直接退出执行
            if (isPay)
            {
                if (_logger.IsDebugEnabled)
                {
                    _logger.Debug($"正在付款中，忽略本次按键[{direction}]操作");
                }
                return;
            }
            // Enter runs the enter command with a null code. Up and Down move the cart selection,
            // and Left and Right change the quantity through `ModifyNumCommandMethod`.
            switch (direction)
            {
                case "Enter":
                    SearchTextBoxEnterCmd?.Execute(null);
                    break;
                case "Up":
                    MoveUpCommand?.Execute(null);
                    break;
                case "Down":
                    MoveDownCommand?.Execute(null);
                    break;
                case "Left":
                    MoveLeftCommand?.Execute(null);
                    break;
                case "Right":
                    MoveRightCommand?.Execute(null);
                    break;
            }
            _logger.Info($"NavigateCommand 执行：{direction}");
        }

        /// <summary>
        /// Acts as a toggle. A second press hides the on-screen keyboard. Opening it also refocuses
        /// the search box so that keyboard taps land there.
        /// </summary>
        private void OpenKeyBoardMethod()
        {
            // 1. 当前屏幕已经展开键盘就隐藏
            if (KeyBoardVisibility == Visibility.Visible)
            {
                KeyBoardVisibility = Visibility.Collapsed;
                return;
            }

            // 2. 显示键盘界面
            KeyBoardVisibility = Visibility.Visible;
            SetFreshSearchTextFocus();
        }

        /// <summary>
        /// Passes "0" to the cart's quantity method. `MoveRightMethod` passes "1".
        /// </summary>
        private void MoveLeftMethod()
        {
            _shopCartViewModel.ModifyNumCommandMethod("0");
        }
        private void MoveRightMethod()
        {
            _shopCartViewModel.ModifyNumCommandMethod("1");
        }
        /// <summary>
        /// Example: with 3 and 3, the difference is 0 and the state is "Normal". With 2 and 3 it is
        /// "LostConn". With any count and 0, the state is "NoPrint" and the difference is never
        /// checked.
        /// </summary>
        private void UpdatePrintCount(int userCount, int totalCount)
        {
            if (totalCount == 0)
            {
                PrintState = "NoPrint";
                return;
            }
            if (totalCount - userCount == 0)
            {
                PrintState = "Normal";
            }
            else
            {
                PrintState = "LostConn";
            }
        }

        private void MoveUpMethod()
        {
            _shopCartViewModel.MoveUpMethod();
        }

        /// <summary>
        /// Navigates the outer second region to the printer main view first, then the printer
        /// region to the printer view.
        /// </summary>
        private void PrinterMethod()
        {

            _navManager.IRegionManager.RequestNavigate("MainSecondRegion", nameof(PrinterMainView));
            _navManager.IRegionManager.RequestNavigate("PrinterMainRegion", nameof(Printer.Main.Views.PrinterView));
            return;
        }

        private void MoveDownMethod()
        {
            _shopCartViewModel.MoveDownMethod();
        }
        /// <summary>
        /// Shows the offline-exit notice in the "OfflineNotice" region, not in the mask host used
        /// by the other dialogs.
        /// </summary>
        private void SwitchOfflineMethod()
        {
            _navManager.RequestNavigate<UserExitOfflineView>("OfflineNotice");
            return;
        }
        private void NetCheckMethod()
        {
            _navManager.RequestNavigate<NetworkCheckView>(Cashier.Common.Share.RegionNames.MaskHost);
            return;
        }

        private void CloseMaskViewMethod()
        {
            _shopCartViewModel.ClosePayResultView();
        }

        //交易撤销
        public void Delete()
        {
            _shopCartViewModel.DeleteCommand.Execute();
        }


        /// <summary>
        /// Runs when the search box loads. It stores the control, focuses it, and tracks keyboard
        /// focus so navigation keys and scans are accepted only while the box has focus.
        /// </summary>
        private void FreshSearchLoadedMethod(SearchTextBox text)
        {
            searchTextBox = text;
            SetFreshSearchTextFocus();
            searchTextBox.GotKeyboardFocus += (s, e) =>
            {
                IsSearchBoxFocused = true;
            };
            searchTextBox.LostKeyboardFocus += (s, e) =>
            {
                IsSearchBoxFocused = false;
            };
            // The focus call above happens before the handlers are attached, so its
            // GotKeyboardFocus is not seen. This line syncs the flag with the real focus state.
            IsSearchBoxFocused = searchTextBox.IsKeyboardFocused;
        }

        /// <summary>
        /// Both the keyboard focus and the logical focus are set on the stored box. Callers rely on
        /// this after clearing text or opening the on-screen keyboard.
        /// </summary>
        public void SetFreshSearchTextFocus()
        {
            Keyboard.Focus(searchTextBox);
            searchTextBox?.Focus();
        }

        /// <summary>
        /// Every text change becomes a non-Enter search. `SearchAsync` later drops such searches if
        /// an Enter is in progress.
        /// </summary>
        private void SearchTextChanged(string value)
        {
            Search((value, false));
        }

        /// <summary>
        /// Each call cancels and disposes the previous token source under `_searchLock` and creates
        /// a new one. Only the last search requested within `Delay` milliseconds survives. Example:
        /// keys at 0, 50 and 100 ms cancel the first two waits, and only the third searches, at
        /// about 220 ms.
        /// </summary>
        private void Search((string code, bool isEnter) item)
        {
            lock (_searchLock)
            {
                // 取消之前的搜索任务
                _searchCts?.Cancel();
                _searchCts?.Dispose();
                _searchCts = new CancellationTokenSource();
            }

            var token = _searchCts.Token;
            var delay = Delay;

            _ = SearchAsync(item, delay, token);
        }
        /// <summary>
        /// Waits the debounce delay and then hands the search to the UI thread. Cancellation by a
        /// newer `Search` call surfaces as `OperationCanceledException` from `Task.Delay` and is
        /// ignored. Other exceptions are only logged.
        /// </summary>
        private async Task SearchAsync((string code, bool isEnter) item, int delayMs, CancellationToken token)
        {
            try
            {
                await Task.Delay(delayMs, token);
                if (token.IsCancellationRequested)
                    return;

                // A typed-text search that finishes its wait while an Enter is being processed is
                // skipped, so it cannot overwrite the result list the Enter path is about to
                // reset. Searches with `isEnter` true still run.
                if (_isEnter && !item.isEnter)
                {
                    _logger.Info("跳过防抖搜索，因 _isEnter=true 且 isEnter=false");
                    return;
                }
                // 现在才真正执行搜索
                InvocationHelper.DispatchInUiThreadAsync(async () =>
                {
                    _logger.Info("SearchAsync，内容：" + item.code);
                    if (!string.IsNullOrEmpty(item.code))
                    {
                        GoodsSearchVisibility = Visibility.Visible;
                    }
                    else
                    {
                        GoodsSearchVisibility = Visibility.Collapsed;
                    }
                    await _shopCartViewModel.SearchReal(item.code);
                });
            }
            catch (OperationCanceledException)
            {
                // 忽略取消异常
            }
            catch (Exception ex)
            {
                _logger.Error("搜索防抖任务执行失败", ex);
            }
        }



        /// <summary>
        /// Debounce interval in milliseconds. The Enter path waits the same interval before
        /// clearing `_isEnter`.
        /// </summary>
        private const int Delay = 120;

        /// <summary>
        /// True only while `PerformSearchTextBoxEnterCmd` is running. It blocks `SearchText`
        /// updates and suppresses pending typed-text searches.
        /// </summary>
        private bool _isEnter;
        /// <summary>
        /// Backing field for `SearchText`. The Enter path resets it directly to bypass the setter's
        /// guards.
        /// </summary>
        private string _searchText;

        /// <summary>
        /// Handles Enter in the search box and scanned codes. It either runs a debounced search or
        /// adds the code to the cart, then always clears the box and results.
        /// </summary>
        public async Task PerformSearchTextBoxEnterCmd(string payCode)
        {
            #region 解决扫码枪编写的是库存号
            // When this check fails, the code is treated as a search term with `isEnter` true
            // instead of being entered into the cart.
            if (!await _operationCheck.ActivetionUserCheck())
            {
                Search((payCode, true));
                return;
            }
            #endregion

            try
            {
                // Set before the cart acts so that `ExitSearch` clearing the box, and any
                // debounced searches already waiting, do not trigger new searches.
                _isEnter = true;
                await _containerProvider.Resolve<IOperationCheck>().ActivetionCheck();
                _shopCartViewModel.DoEnter(payCode);
                ExitSearch();
            }
            finally
            {
                // Keeping `_isEnter` set for one more debounce interval makes searches that were
                // scheduled while the code arrived find it still true and skip. Afterwards the
                // text is cleared, a change is raised, the pay-result view is closed, an empty
                // search is queued and the result list is collapsed.
                await Task.Delay(Delay);
                _searchText = "";
                RaisePropertyChanged(nameof(SearchText));
                _isEnter = false;
                _logger.Info($"_isEnter设置为false");
                CloseCheckCommand?.Execute(null);
                Search(("", false));
                GoodsSearchVisibility = Visibility.Collapsed;

            }
        }

        public void SetIsAiMode(bool isAiMode)
        {
            IsAiMode = isAiMode;
        }

        /// <summary>
        /// Clearing `Text` directly on the control is what empties the box. During an Enter, the
        /// resulting `SearchText` update is discarded by the setter.
        /// </summary>
        public void ExitSearch()
        {
            searchTextBox.Text = string.Empty;
            SetFreshSearchTextFocus();
        }

        /// <summary>
        /// Ignored while `SearchVisibility` is Visible. Otherwise it runs the activation check and
        /// adds the code to the cart on the UI thread, then clears and refocuses the box.
        /// </summary>
        private void DoEnterMethod(string str)
        {
            if (SearchVisibility == Visibility.Visible)
            {
                return;
            }

            InvocationHelper.DispatchInUiThreadAsync(async () =>
            {

                await _containerProvider.Resolve<IOperationCheck>().ActivetionCheck();
                _shopCartViewModel.DoEnter(str);
                ExitSearch();
            });
        }
        /// <summary>
        /// Immediate, non-debounced search. It shows the result list for non-empty text and hides
        /// it for empty text before asking the cart to search.
        /// </summary>
        private async void RealSearchMethod(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                GoodsSearchVisibility = Visibility.Visible;
            }
            else
            {
                GoodsSearchVisibility = Visibility.Collapsed;
            }
            await _shopCartViewModel.SearchReal(str);
        }

        /// <summary>
        /// Opens the activation dialog only for users holding the cash-register application
        /// resource, and only while `IsActivation` is false. The current `ActivationStatus` is
        /// passed as the "Status" navigation parameter.
        /// </summary>
        private async void ActivationMethod()
        {
            if (!Common.PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.POSCashRegisterInformationApply, true)) return;
            if (IsActivation) return;
            await _containerProvider.Resolve<IOperationCheck>().ActivetionCheck();
            NavigationParameters ps = new NavigationParameters();
            ps.Add("Status", ActivationStatus);
            _navManager.RequestNavigate<ActivateMainView>(Cashier.Common.Share.RegionNames.MaskHost, ps);
        }

        public void MinMethod()
        {
            var window = _containerProvider.Resolve<MainView>();
            if (window != null)
            {
                window.WindowState = WindowState.Minimized;
            }
        }
        /// <summary>
        /// After the user confirms, the main window is minimized before `Pos.Instance.Exit()` runs.
        /// Any result other than true leaves the application running.
        /// </summary>
        private void ExitMethod()
        {
            var result = CyMessageBox.Show(LocalizationHelper.GetString("ExitDialogTip"), "", LocalizationHelper.GetString("ConfirmExit"), "");
            if (result == true)
            {
                var window = _containerProvider.Resolve<MainView>();
                if (window != null)
                {
                    window.WindowState = WindowState.Minimized;
                }
                Pos.Instance.Exit();
            }
        }

        private void LockScreenMethod()
        {
            Infrastructure.Helper.Win32Func.LockWorkStation();
        }

        /// <summary>
        /// Initial setup when the bar loads. It sets the message flag by UI culture, shows the
        /// fresh search only in the Fresh business version, subscribes to the menu and focus
        /// events, loads the user's role and admin flag, and starts the clock.
        /// </summary>
        private void LoadedCmdMethod()
        {
            IsMessage = true;
            if (LocalizationHelper.ReturnFormat() == "zh-CN")
            {
                IsMessage = false;
            }
            // This value is temporary. `ShowCurrentTimer` at the end of this method recomputes it
            // through `ActivationStatusChange`.
            IsActivation = true;
            MenuBtnVisibility = Visibility.Hidden;
            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Fresh)
            {
                SetFreshSearchVisibility(true);
            }
            else
            {
                SetFreshSearchVisibility(false);
            }
            SetFreshSearchTextFocus();
            SearchVisibility = Visibility.Collapsed;
            MessageNotifyControl_Visibility = Visibility.Visible;
            _eventAggregator.GetEvent<HideLeftNavMessageEvent>().Subscribe(OnHideMenu);
            _eventAggregator.GetEvent<ShellMessageEvent>().Subscribe(OnHideMenu);
            _eventAggregator.GetEvent<LeftMenuEvent>().Subscribe(OnHideMenu);
            _eventAggregator.GetEvent<MainMessageEvent>().Subscribe(OnGetFocus);
            _eventAggregator.GetEvent<MainGetFocusEvent>().Subscribe(OnModulesGetFocus);
            _eventAggregator.GetEvent<MainServiceMarkExpireEvent>().Subscribe(OnShowServiceMarkExpire);
            Position = Common.Global.Global.UserInfo.cashierRoleName;

            IsManager = Common.Global.Global.UserInfo.IsAdmin();

            // The timer interval is one minute, so the clock and the countdown update once per
            // minute after the first immediate call below.
            if (_showTimeTimer is null)
            {
                _showTimeTimer = new DispatcherTimer();
                //注册定时轮询显示时间的函数
                _showTimeTimer.Tick += ShowCurrentTimer;
                _showTimeTimer.Interval = new TimeSpan(0, 0, 1, 0);
                _showTimeTimer.Start();
            }
            // Called directly so the time and activation text appear at load instead of after the
            // first tick.
            ShowCurrentTimer(null, null);
        }

        /// <summary>
        /// Handler for the scanner detector, attached only while fresh search is visible. Scans are
        /// dropped when the box lacks focus, when paying, or when the code is blank. Otherwise they
        /// go through the same enter command as a typed Enter.
        /// </summary>
        public void HandleScanned(string code)
        {
            if (!IsSearchBoxFocused)
            {
                if (_logger.IsDebugEnabled)
                {
                    _logger.Debug("焦点未在搜索框，忽略命令");
                }
                return;
            }
            if (Service.Singleton.PayConfig.Instance.IsPay)
            {
                // 支付中，全部吞下
                return;
            }
            // 调用扫码枪的指令
            if (string.IsNullOrWhiteSpace(code))
            {
                return;
            }
            _logger.Info($"扫描到：{code}");
            SearchTextBoxEnterCmd.Execute(code);
        }



        /// <summary>
        /// Opens the account-switch dialog and clears the service-mark expiry flag both in
        /// `GlobalData` and on this bar, so the new user does not inherit the previous notice.
        /// </summary>
        private void ChangeAccountMethod()
        {
            _navManager.RequestNavigate<ChangeAccountView>(Cashier.Common.Share.RegionNames.MaskHost);
            var b= false;
            GlobalData.IsShowServiceMarkExipre = b;
            IsShowServiceMarkExipre = b;
        }

        private void MenuCommandMethod()
        {
            _navManager.RequestNavigate<CategoryMenuView>(Cashier.Common.Share.RegionNames.MaskHost);
        }


        /// <summary>
        /// Picks the greeting by hour. Hours 6–8 and 9–11 use the morning texts, and 12–13 use the
        /// noon text. The next branch repeats the lower bound 12, but hours 12 and 13 are already
        /// taken, so it only covers 14–17. Everything else, including 0–5, falls to the evening
        /// text.
        /// </summary>
        private void ShowTime()
        {
            DateTime dateTimeNow = DateTime.Now;
            var iHour = dateTimeNow.Hour;
            if (iHour >= 06 && iHour < 09)
            {
                _shopCartViewModel.GreetText = "早上好";
            }
            else if (iHour >= 09 && iHour < 12)
            {
                _shopCartViewModel.GreetText = "上午好";
            }
            else if (iHour >= 12 && iHour < 14)
            {
                _shopCartViewModel.GreetText = "中午好";
            }
            else if (iHour >= 12 && iHour < 18)
            {
                _shopCartViewModel.GreetText = "下午好";
            }
            else
            {
                _shopCartViewModel.GreetText = "晚上好";
            }

            // Month and day are zero-padded with localized suffixes, so March 5 becomes "03", the
            // month suffix, "05", then the day suffix. `HourMin` for 9:07 is "09:07".
            MonthDay = dateTimeNow.Month.ToString().PadLeft(2, '0') + Shared.Language.Strings.Strings.月 + dateTimeNow.Day.ToString().PadLeft(2, '0') + Shared.Language.Strings.Strings.日;
            HourMin = dateTimeNow.Hour.ToString().PadLeft(2, '0') + ":" + dateTimeNow.Minute.ToString().PadLeft(2, '0');
        }

        /// <summary>
        /// Timer tick handler. It also runs once directly at load with null arguments.
        /// </summary>
        private void ShowCurrentTimer(object sender, EventArgs e)
        {
            ShowTime();
            ActivationStatusChange();
        }

        /// <summary>
        /// Computes the activation display from a monotonic tick count rather than the wall clock,
        /// so changing the PC time does not change the countdown.
        /// </summary>
        public void ActivationStatusChange()
        {
            // A zero start tick means no time sync has been done yet. The bar shows as activated
            // while a local time check runs, and that check's callback re-enters this method on
            // the captured UI context.
            if (GlobalData.CheckStartTickCount == 0)
            {
                IsActivation = true;
                var ctx = SynchronizationContext.Current;
                var _systemSettingService = _containerProvider.Resolve<SystemSettingService>();
                if (_systemSettingService != null)
                {
                    _systemSettingService.CheckLocalTimeAsync(() =>
                    {
                        ctx?.Post(_ =>
                        {
                            ActivationStatusChange();
                        }, null);
                    }, true).ConfigureAwait(false);
                }
                return;
            }
            int n = Environment.TickCount;
            // The subtraction is wrapped to uint so it stays correct when `Environment.TickCount`
            // rolls over. Example: last sync at 2147483000 and now at -2147483000 gives 1296 ms,
            // not a negative value.
            var diff = unchecked((uint)(n - GlobalData.LastSyncTickCount));

            // Total time since the sync base: the accumulated milliseconds plus the ticks since
            // the last sync.
            ulong elapsedMs = GlobalData.TotalAccumulatedMs + diff;
            // 当前时间 = 基准 + 已累计经过
            if (Common.Global.Global.IsActivation)
            {
                // The first activation type shows as fully activated with no remaining-time text.
                // The second type is evaluated against its own expiry date by `Activa2StatusFunc`.
                if (Common.Global.Global.ActivationStatus == (int)ActivationType.Activ1)
                {
                    ActivationStatus = ActivationStatus.Activated_2;
                    RemainingTime = "";
                    IsActivation = true;
                    return;
                }
                else if (Common.Global.Global.ActivationStatus == (int)ActivationType.Activ2)
                {
                    IsActivation = false;
                    Activa2StatusFunc(Common.Global.Global.DeviceExpireDate);
                    return;
                }
            }
            IsActivation = false;
            // Reaching this point means not activated, or activated with another type. Current
            // time is the base date plus elapsed ticks, and the device expiry date is compared
            // against it.
            var currentTime = GlobalData.CheckStartDateTime.AddMilliseconds(elapsedMs);
            // 计算剩余时间
            var timeLeft = Common.Global.Global.DeviceExpireDate - currentTime;
            if (timeLeft.TotalMilliseconds <= 0)
            {
                ActivationStatus = ActivationStatus.Expired;
                RemainingTime = Strings.去激活;
            }
            else if (timeLeft.TotalDays >= 1)
            {
                // 转换为整数天数
                ActivationStatus = ActivationStatus.Active;
                // Whole days are rounded up, so 2.3 days left shows a day count of 3.
                RemainingTime = Strings.剩余 + Math.Ceiling(timeLeft.TotalDays).ToString("N0") + Strings.Day;
            }
            else if (timeLeft.TotalDays < 1)
            {
                ActivationStatus = ActivationStatus.Warning;
                // Under a day, the text is hours floored and minutes rounded up, both padded to
                // two digits. Example: 5 h 20.5 min becomes "05:21".
                RemainingTime = Math.Floor(timeLeft.TotalHours).ToString("N0").PadLeft(2, '0') + ":" + Math.Ceiling(timeLeft.TotalMinutes % 60).ToString("N0").PadLeft(2, '0');
            }
        }

        /// <summary>
        /// Lets callers refresh the display from a date string. It applies only to the second
        /// activation type and only when the string parses as a date.
        /// </summary>
        public void Activa2StatusChange(string expirationDate)
        {
            if (Common.Global.Global.ActivationStatus == (int)ActivationType.Activ2 && !string.IsNullOrEmpty(expirationDate) && DateTime.TryParse(expirationDate, out var date))
            {
                Activa2StatusFunc(date);
            }
        }

        /// <summary>
        /// Uses `DateTimeUtilsHelper.GetCurrentTime` rather than the tick-based clock. A past
        /// expiry shows Error with the renew text.
        /// </summary>
        private void Activa2StatusFunc(DateTime expireDate)
        {
            var timeLeft = expireDate - Common.Helper.DateTimeUtilsHelper.GetCurrentTime();
            if (timeLeft <= TimeSpan.Zero)
            {
                ActivationStatus = ActivationStatus.Error;
                RemainingTime = Shared.Language.Strings.Strings.SM_RenewNow;
                return;
            }
            // Days are rounded up before the 7-day threshold. For example, 5.1 days gives 6 and a
            // Warning_2 countdown, while 6.2 days gives 7 and is treated as activated. In the
            // activated case `RemainingTime` is left as it was.
            if (timeLeft.TotalDays >= 1)
            {
                var rt = (int)Math.Ceiling(timeLeft.TotalDays);
                if (rt < 7)
                {
                    ActivationStatus = ActivationStatus.Warning_2;
                    RemainingTime = Strings.剩余 + rt.ToString("N0") + Strings.Day;
                }
                else
                {
                    ActivationStatus = ActivationStatus.Activated_2;
                    IsActivation = true;
                }
            }
            else
            {
                // Under a day, the countdown is shown as hh:mm:ss from the `TimeSpan` components.
                ActivationStatus = ActivationStatus.Warning_2;
                RemainingTime = $"{timeLeft.Hours:D2}:{timeLeft.Minutes:D2}:{timeLeft.Seconds:D2}";
            }

        }

        /// <summary>
        /// In the Standard business version focus requests are ignored. Otherwise the search box is
        /// cleared and refocused.
        /// </summary>
        private void OnModulesGetFocus()
        {
            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Standard)
            {
                return;
            }
            ExitSearch();
            SetFreshSearchTextFocus();
        }
        private void OnGetFocus(MessageBase message)
        {
            if (message.OpType == MessageOpType.Focus)
            {
                OnModulesGetFocus();
            }
        }
        /// <summary>
        /// Shared handler for three events. It branches on `OpType`, so one message can match at
        /// most one of the blocks below.
        /// </summary>
        private void OnHideMenu(MessageBase message)
        {
            if (message.OpType == MessageOpType.HideLeftNav && message.Params.Length == 1)
            {
                if ((bool)message.Params[0])
                {
                    MenuBtnVisibility = Visibility.Visible;
                }
                else
                {
                    MenuBtnVisibility = Visibility.Hidden;
                }
            }
            // 换账号
            if (message.OpType == MessageOpType.RefreshUser && message.Params.Length == 1 && (bool)message.Params[0])
            {
                Position = Common.Global.Global.UserInfo.cashierRoleName;
                IsManager = Common.Global.Global.UserInfo.IsAdmin();
                ActivationStatusChange();
            }
            //切换类别
            if (message.OpType == MessageOpType.CloseBackgroundOnly)
            {
                // A category switch keeps the fresh search only for the weighing menu in the Fresh
                // version, clearing it in that case. Any other menu, or any other version, hides
                // it.
                if (message.Params.Length == 1 && message.Params[0] != null)
                {
                    if ((MenuType)message.Params[0] == MenuType.GoodsWeighMenu)
                    {
                        if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Fresh)
                        {
                            SetFreshSearchVisibility(true);
                            ExitSearch();
                        }
                        else
                        {
                            SetFreshSearchVisibility(false);
                        }
                    }
                    else
                    {
                        SetFreshSearchVisibility(false);
                    }
                }
            }
        }

        /// <summary>
        /// Also controls scanner routing. The handler is detached every time and attached again
        /// only when visible. Repeated calls therefore never stack handlers, and hiding the box
        /// stops scans from reaching this bar.
        /// </summary>
        private void SetFreshSearchVisibility(bool visible)
        {
            FreshSearchVisibility = visible ? Visibility.Visible : Visibility.Collapsed;
            _scannerInputDetector.OnBarcodeScanned -= HandleScanned;
            if (visible)
            {
                _scannerInputDetector.OnBarcodeScanned += HandleScanned;
            }

            // The keyboard popup opens automatically only the first time fresh search becomes
            // visible, after which `IsFirstLoad` stays false.
            if (visible && IsFirstLoad)
            {
                IsFirstLoad = false;
                ShowKeyBoardPopupEx = true;
            }
        }

        private void OnShowServiceMarkExpire()
        {
            IsShowServiceMarkExipre = GlobalData.IsShowServiceMarkExipre;
        }

        /// <summary>
        /// Guards swapping `_searchCts` between debounced searches.
        /// </summary>
        private readonly object _searchLock = new object();
        /// <summary>
        /// The token source of the most recent debounced search. It is replaced on each `Search`
        /// call.
        /// </summary>
        private CancellationTokenSource _searchCts;
        private DelegateCommand<MessageNotifyModel> _openLinkCmd;

        private ObservableCollection<MessageNotifyModel> _messages = new ObservableCollection<MessageNotifyModel>();

        /// <summary>
        /// Notification list shown in the top bar. Each message type is kept to a single entry by
        /// the add, update and remove helpers below.
        /// </summary>
        public ObservableCollection<MessageNotifyModel> Messages
        {
            get => _messages;
            set
            {
                if (Equals(_messages, value)) return;
                SetProperty(ref _messages, value);
                OnPropertyChanged(nameof(OpenLinkCmd));
                OnPropertyChanged(nameof(CloseNotityCmd));
            }
        }

        /// <summary>
        /// The open-link command is created once and cached. `CloseNotityCmd` builds a new command
        /// on every read.
        /// </summary>
        public ICommand OpenLinkCmd => _openLinkCmd ?? (_openLinkCmd = new DelegateCommand<MessageNotifyModel>(ExecuteOpenLink));
        public ICommand CloseNotityCmd => new DelegateCommand(CloseNotity);

        /// <summary>
        /// Keeps at most one third-party order entry. The first one found is replaced in place, so
        /// its position in the list does not change.
        /// </summary>
        public void AddOrUpdateThirdMessage(MessageNotifyModel newItem)
        {
            // 查找是否已存在第三方订单
            var existing = Messages.FirstOrDefault(x => x.MessageType == OrderMessageType.ThirdOrder);

            if (existing == null)
            {
                // 不存在则添加
                Messages.Add(newItem);
            }
            else
            {
                // 存在则更新（直接替换对应位置的元素）
                var index = Messages.IndexOf(existing);
                Messages[index] = newItem;
            }
        }

        /// <summary>
        /// Every handler marshals onto the UI thread before touching `Messages`, because the
        /// collection is bound to the view. Order events refresh the counts, third-party pushes
        /// also check the mute state, and service-mark notices add a closable entry.
        /// </summary>
        public void RegisterEvent()
        {
            _eventAggregator.GetEvent<OpenMainWindowEvent>().Subscribe(OnOpenHomePage);
            _eventAggregator.GetEvent<AcceptOrderEvent>().Subscribe(param =>
            {
                UIThreadHelper.BeginInvoke(() =>
                {
                    UpdateOrderNumAsync();
                });
            });
            _eventAggregator.GetEvent<RefreshAfterOrderEvent>().Subscribe(() =>
            {
                UIThreadHelper.BeginInvoke(() =>
                {
                    UpdateOrderNumAsync();
                });
            });
            _eventAggregator.GetEvent<ThirdOrderMessageEvent>().Subscribe(param =>
            {
                UIThreadHelper.BeginInvoke(() =>
                {
                    CheckAudioStatus();
                    UpdateOrderNumAsync();
                });
            });
            // Service-mark notices are appended without a duplicate check, and the expiry flag is
            // raised at the same time.
            _eventAggregator.GetEvent<ServiceMarkNotifyEvent>().Subscribe(param =>
            {
                UIThreadHelper.BeginInvoke(() =>
                {
                    Messages.Add(new MessageNotifyModel()
                    {
                        IsShowCloseBtn = true,
                        IsServiceMark = true,
                        ServiceMarkInfo = param,
                        MessageType = OrderMessageType.ServiceMark
                    });
                    IsShowServiceMarkExipre = true;
                });
            });
            _eventAggregator.GetEvent<RefreshTopPendingPayCountEvent>().Subscribe(() =>
            {
                UIThreadHelper.BeginInvoke(() =>
                {
                    UpdatePendingPayOrderCountNumAsync();
                });
            });
            _eventAggregator.GetEvent<RefreshSharePayComplateEvent>().Subscribe((orderNo) =>
            {
                UIThreadHelper.BeginInvoke(() =>
                {
                    SharePayComplateTipAsync(orderNo);
                });
            });
        }
        /// <summary>
        /// Shows only the latest share-pay completion. Any earlier completion entry is removed
        /// before a new one carrying `orderNo` is added, and exceptions are swallowed.
        /// </summary>
        public void SharePayComplateTipAsync(string orderNo)
        {
            try
            {
                var pendingPayOrderCountNum = Messages.FirstOrDefault(x => x.MessageType == OrderMessageType.PendingPayComplate);
                if (pendingPayOrderCountNum != null)
                {
                    RemoveMessageByType(OrderMessageType.PendingPayComplate);
                }
                Messages.Add(new MessageNotifyModel()
                {
                    IsShowCloseBtn = false,
                    MessageType = OrderMessageType.PendingPayComplate,
                    EventType = ThirdOrderEventType.PendingPayComplate,
                    OrderNo = orderNo
                });
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// The pending share-pay count decides whether the entry stays. A positive count adds or
        /// updates it, and zero removes it. Exceptions, including failures resolving the service,
        /// are swallowed.
        /// </summary>
        public async Task UpdatePendingPayOrderCountNumAsync()
        {
            try
            {
                var pendingPayCount = await _containerProvider.Resolve<IAppOrderService>().GetOrderPendingPayCount();
                if (pendingPayCount > 0)
                {
                    AddOrUpdateMessage(OrderMessageType.SharePayOrder, ThirdOrderEventType.PendingPayOrderCount, pendingPayCount);
                }
                else
                {
                    RemoveMessageByType(OrderMessageType.SharePayOrder);
                }
            }
            catch (Exception)
            {
            }
        }

        private async void OnOpenHomePage()
        {
            UpdateOrderNumAsync();
        }

        /// <summary>
        /// 检查音频状态
        /// </summary>
        /// <returns></returns>
        public bool CheckAudioStatus()
        {
            // Adds the volume warning only once while muted. It is not removed when sound returns;
            // clicking it in `ExecuteOpenLink` removes it.
            bool isMuted = VolumeControlHelper.IsMuted(message => _logger.Info(message));
            if (isMuted)
            {
                if (Messages.FirstOrDefault(x => x.MessageType == OrderMessageType.System) == null)
                {
                    Messages.Add(new MessageNotifyModel()
                    {
                        IsShowCloseBtn = false,
                        MessageType = OrderMessageType.System,
                        EventType = ThirdOrderEventType.VolumeNotTurnOn
                    });
                }
            }
            return isMuted;
        }

        /// <summary>
        /// 收到第三方推送
        /// 1.待接单：新增or更新
        /// 2.已接单：新增or更新
        /// 已退货：增加or更新
        /// last：检查系统状态
        /// </summary>
        public async Task UpdateOrderNumAsync()
        {
            try
            {
                // A failure getting the take-order count leaves this null, and
                // `HandleOrderMessage` then removes the pending-order entry instead of showing a
                // stale number.
                CallNumOrderCount orderCount = null;
                try
                {
                    TakeOrderSearchParam takeOrderSearchParam = new TakeOrderSearchParam();
                    orderCount = _takeOrderService.GetTakeOrderCount(takeOrderSearchParam);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "获取待接单数量失败");
                }
                HandleOrderMessage(orderCount);

                //售后
                var refundCount = await _takeOrderService.GetAfterSaleCount();
                // An unsuccessful after-sale response removes the refund entry, as does a wait
                // total of zero.
                if (!refundCount.Success)
                {
                    RemoveMessageByType(OrderMessageType.OrderRefundMessage);
                }
                else
                {
                    if (refundCount.ActualData.waitTotal > 0)
                    {
                        AddOrUpdateMessage(OrderMessageType.OrderRefundMessage, ThirdOrderEventType.AfterSalePendingAlert, refundCount.ActualData.waitTotal);
                    }
                    else
                    {
                        RemoveMessageByType(OrderMessageType.OrderRefundMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "更新消息里的待接单数量和待退货数量：" + ex.Message);
            }
        }

        /// <summary>
        /// Null counts and counts of zero or less remove the pending take-order entry. A positive
        /// count adds or updates it.
        /// </summary>
        private void HandleOrderMessage(CallNumOrderCount orderCount)
        {
            if (orderCount?.WaitReceiveNum > 0)
            {
                AddOrUpdateMessage(OrderMessageType.OrderMessage, ThirdOrderEventType.PendingTakeOrderAlert, orderCount.WaitReceiveNum);
            }
            else
            {
                RemoveMessageByType(OrderMessageType.OrderMessage);
            }
        }

        /// <summary>
        /// Only the first entry of the given type is updated, and only its `OrderNum` changes.
        /// </summary>
        private void AddOrUpdateMessage(OrderMessageType messageType, ThirdOrderEventType eventType, int orderNum)
        {
            var item = Messages.FirstOrDefault(x => x.MessageType == messageType);
            if (item == null)
            {
                Messages.Add(new MessageNotifyModel()
                {
                    IsShowCloseBtn = false,
                    MessageType = messageType,
                    EventType = eventType,
                    OrderChannel = 0,
                    OrderNum = orderNum
                });
            }
            else
            {
                item.OrderNum = orderNum;
            }
        }

        /// <summary>
        /// Scans from the end and removes just the last entry of the type, then stops.
        /// </summary>
        private void RemoveMessageByType(OrderMessageType type)
        {
            for (var i = Messages.Count - 1; i >= 0; i--)
            {
                if (Messages[i].MessageType == type)
                {
                    Messages.RemoveAt(i);
                    return;
                }
            }
        }

        // 新的方式需要传入数据
        public void ExecuteOpenLink(MessageNotifyModel message)
        {
            // Service-mark entries take priority over `EventType`. Clicking one hides the expiry
            // flag and opens the service-mark view in the second main region with a localized
            // title.
            if (message.IsServiceMark)
            {
                IsShowServiceMarkExipre = false;
                var param = new NavigationParameters();
                param.Add("Title", Shared.Language.Strings.Strings.SM_ServiceMark);
                _navManager.IRegionManager.RequestNavigate(Cashier.Common.Share.RegionNames.MainSecondRegion, nameof(ServiceMarkMainView), param);
                return;
            }
            // Each event type leads to its own screen. Pending take-orders jump to new take-out
            // orders, after-sale alerts switch order views, and share-pay entries build a query.
            switch (message.EventType)
            {
                case ThirdOrderEventType.VolumeNotTurnOn:
                    {
                        // 打开音频设置
                        VolumeControlHelper.OpenSoundSettings();
                        RemoveMessageByType(OrderMessageType.System);
                        break;
                    }
                case ThirdOrderEventType.PendingTakeOrderAlert:
                    _containerProvider.Resolve<LeftNavigation>().NavatagionTo(MenuType.TakingOrder);
                    _eventAggregator.GetEvent<JumpTakeoutOrderEvent>().Publish(Convert.ToInt32(global::Infrastructure.Enums.JumpTakeoutOrderEnum.TakeNew));
                    break;
                case ThirdOrderEventType.AfterSalePendingAlert:
                    _eventAggregator.GetEvent<SwitchOrderEvent>().Publish((0, null, null));
                    break;
                case ThirdOrderEventType.PendingPayOrderCount:
                    ToOffLineOrderListModel toOffLineOrderList = new ToOffLineOrderListModel();
                    toOffLineOrderList.OrderStatusEnum = "{}";
                    // The query covers seven calendar days. On day D it runs from D-6 at 00:00:00
                    // to D at 23:59:59.
                    toOffLineOrderList.StartDateTime = DateTime.Now.Date.AddDays(-6).ToString("yyyy-MM-dd HH:mm:ss");
                    toOffLineOrderList.EndDateTime = DateTime.Now.Date.AddDays(1).AddSeconds(-1).ToString("yyyy-MM-dd HH:mm:ss");
                    toOffLineOrderList.PmSignType = PmSignType.SharePay;
                    toOffLineOrderList.PaySource = Cashier.Common.Enums.PaySource.ThirdOrderFromPOS;
                    toOffLineOrderList.PayStatusEnum = "NOT_PAY";
                    // When the order view is already the checked menu, the query is published
                    // directly. Otherwise the order view is switched to with the query as JSON. If
                    // the left bar has no menus, nothing is published.
                    var leftMenuBarViewMode = _containerProvider.Resolve<MainLeftBarViewModel>();
                    if (leftMenuBarViewMode.Menus != null && leftMenuBarViewMode.Menus.Any())
                    {
                        var menu = leftMenuBarViewMode.Menus.FirstOrDefault(f => f.IsChecked);
                        if (menu != null && menu.ViewName == "OrderMainView")
                        {
                            _eventAggregator.GetEvent<QuerySharePayOrderEvent>().Publish(toOffLineOrderList);
                        }
                        else
                        {
                            _eventAggregator.GetEvent<SwitchOrderEvent>().Publish((0, toOffLineOrderList.ToJson(), null));
                        }
                    }
                    break;
                case ThirdOrderEventType.PendingPayComplate:
                    // A completion query covers today only and targets this message's order
                    // number. Unlike the pending-count case, it navigates to take-orders before
                    // switching, and it always removes the completion entry afterwards.
                    ToOffLineOrderListModel toOffLineOrderList1 = new ToOffLineOrderListModel();
                    toOffLineOrderList1.StartDateTime = DateTime.Now.Date.ToString("yyyy-MM-dd HH:mm:ss");
                    toOffLineOrderList1.EndDateTime = DateTime.Now.Date.AddDays(1).AddSeconds(-1).ToString("yyyy-MM-dd HH:mm:ss");
                    toOffLineOrderList1.PmSignType = PmSignType.SharePay;
                    toOffLineOrderList1.PaySource = Cashier.Common.Enums.PaySource.ThirdOrderFromPOS;
                    toOffLineOrderList1.OrderNo = message.OrderNo;
                    var leftMenuBarViewMode1 = _containerProvider.Resolve<MainLeftBarViewModel>();
                    if (leftMenuBarViewMode1.Menus != null && leftMenuBarViewMode1.Menus.Any())
                    {
                        var menu = leftMenuBarViewMode1.Menus.FirstOrDefault(f => f.IsChecked);
                        if (menu != null && menu.ViewName == "OrderMainView")
                        {
                            _eventAggregator.GetEvent<QuerySharePayOrderEvent>().Publish(toOffLineOrderList1);
                        }
                        else
                        {
                            _containerProvider.Resolve<LeftNavigation>().NavatagionTo(MenuType.TakingOrder);
                            _eventAggregator.GetEvent<SwitchOrderEvent>().Publish((0, toOffLineOrderList1.ToJson(), null));
                        }
                    }
                    RemoveMessageByType(OrderMessageType.PendingPayComplate);
                    break;
                // Any other event type only navigates to the take-order menu.
                default:
                    _containerProvider.Resolve<LeftNavigation>().NavatagionTo(MenuType.TakingOrder);
                    break;
            }
        }

        /// <summary>
        /// Removes the last service-mark entry, which the close button on service-mark notices
        /// allows.
        /// </summary>
        public void CloseNotity()
        {
            RemoveMessageByType(OrderMessageType.ServiceMark);
        }
    }
}
