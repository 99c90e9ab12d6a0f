/*
 * Backs the network check screen shown in the mask host. On arrival it snapshots
 * GlobalData.IsOnline and shows the current state. A user re-check runs the local, business-server
 * and pay-server checks of NetworkCheckPolicy on a background task, raising progress flags as each
 * stage ends. An applied result sets GlobalData.IsInternetConnected from the pay-server outcome,
 * publishes NetStatusChangeEvent and is kept so a cancel can restore it. The status command either
 * switches offline mode to match, or logs out when going from offline to online without silent
 * login.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Util;
using Cashier.Core.Event;
using Cashier.Main.Business.Offline;
using Cashier.Main.Mask;
using Cashier.Main.Views;
using Cashier.Service.Interface;
using NLog;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Shared.Language.Strings;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Cashier.Main.ViewModels
{
    public class NetworkCheckViewModel : BindableBase, INavigationAware
    {

        private readonly IEventAggregator _eventAggregator;
        private readonly NavManager _navManager;

        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set once a result has been applied during this visit and cleared by OnNavigatedTo.
        /// CancelCheckMethod uses it to pick which view to restore, and OnNavigatedFrom uses it to
        /// decide whether a background check is still needed.
        /// </summary>
        private bool checkComplete = false;
        /// <summary>
        /// GlobalData.IsOnline as it was when the screen opened; compared with
        /// GlobalData.IsInternetConnected to fill IsCheckResultSame and to detect the
        /// offline-to-online case in ChangeStatusMethod.
        /// </summary>
        private bool oriIsOnline;
        /// <summary>
        /// Last result passed to UpdateViewByCheckResult with a value, reapplied when a later check
        /// is cancelled.
        /// </summary>
        private NetworkCheckResult checkResult;
        private readonly IVersionCheckService _versionCheckService;
        private readonly IContainerProvider _containerProvider;
        private readonly Cashier.Service.Sys.Setting.PosSettingService _posSettingService = new();

        private ICommand _CloseWindowCommand;
        public ICommand CloseWindowCommand
        {
            get => _CloseWindowCommand;
            private set
            {
                if (Equals(_CloseWindowCommand, value)) return;
                _CloseWindowCommand = value;
                RaisePropertyChanged();
            }
        }

        private ICommand _ReCheckCommand;
        public ICommand ReCheckCommand
        {
            get => _ReCheckCommand;
            private set
            {
                if (Equals(_ReCheckCommand, value)) return;
                _ReCheckCommand = value;
                RaisePropertyChanged();
            }
        }

        private ICommand _ChangeStatusCommand;
        public ICommand ChangeStatusCommand
        {
            get => _ChangeStatusCommand;
            private set
            {
                if (Equals(_ChangeStatusCommand, value)) return;
                _ChangeStatusCommand = value;
                RaisePropertyChanged();
            }
        }

        private ICommand _CancelCheckCommand;
        public ICommand CancelCheckCommand
        {
            get => _CancelCheckCommand;
            private set
            {
                if (Equals(_CancelCheckCommand, value)) return;
                _CancelCheckCommand = value;
                RaisePropertyChanged();
            }
        }

        private string _EnterBtnDesc;
        public string EnterBtnDesc
        {
            get => _EnterBtnDesc;
            set
            {
                if (string.Equals(_EnterBtnDesc, value)) return;
                _EnterBtnDesc = value;
                RaisePropertyChanged();
            }
        }

        private string _ViewMessage;
        public string ViewMessage
        {
            get => _ViewMessage;
            set
            {
                if (string.Equals(_ViewMessage, value)) return;
                _ViewMessage = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 0 before any result (or after cancelling with none), 1 while a check is running, 2 once
        /// a result is shown; UpdateViewInfo shows the checking message only for 1.
        /// </summary>
        private int _CheckStatus;
        public int CheckStatus
        {
            get => _CheckStatus;
            set
            {
                if (_CheckStatus == value) return;
                _CheckStatus = value;
                RaisePropertyChanged();
            }
        }

        private bool _IsLocalConnected;
        public bool IsLocalConnected
        {
            get => _IsLocalConnected;
            set
            {
                if (_IsLocalConnected == value) return;
                _IsLocalConnected = value;
                RaisePropertyChanged();
            }
        }

        private bool _IsNetConnected;
        public bool IsNetConnected
        {
            get => _IsNetConnected;
            set
            {
                if (_IsNetConnected == value) return;
                _IsNetConnected = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// IsNetCheckComplete and IsPayCheckComplete are reset at the start of each re-check and
        /// set when the business-server and pay-server stages finish, so the view can show progress
        /// per stage.
        /// </summary>
        private bool _IsNetCheckComplete;
        public bool IsNetCheckComplete
        {
            get => _IsNetCheckComplete;
            set
            {
                if (_IsNetCheckComplete == value) return;
                _IsNetCheckComplete = value;
                RaisePropertyChanged();
            }
        }

        private bool _IsPayConnected;
        public bool IsPayConnected
        {
            get => _IsPayConnected;
            set
            {
                if (_IsPayConnected == value) return;
                _IsPayConnected = value;
                RaisePropertyChanged();
            }
        }

        private bool _IsPayCheckComplete;
        public bool IsPayCheckComplete
        {
            get => _IsPayCheckComplete;
            set
            {
                if (_IsPayCheckComplete == value) return;
                _IsPayCheckComplete = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// True when the state at open (oriIsOnline) equals the current internet state, meaning the
        /// check did not change the online/offline picture.
        /// </summary>
        private bool _IsCheckResultSame;
        public bool IsCheckResultSame
        {
            get => _IsCheckResultSame;
            set
            {
                if (_IsCheckResultSame == value) return;
                _IsCheckResultSame = value;
                RaisePropertyChanged();
            }
        }

        private string _NetWorkStatusImage;
        public string NetWorkStatusImage
        {
            get => _NetWorkStatusImage;
            set
            {
                if (string.Equals(_NetWorkStatusImage, value)) return;
                _NetWorkStatusImage = value;
                RaisePropertyChanged();
            }
        }

        private string _LocalIp;
        public string LocalIp
        {
            get => _LocalIp;
            set
            {
                if (string.Equals(_LocalIp, value)) return;
                _LocalIp = value;
                RaisePropertyChanged();
            }
        }

        public NetworkCheckViewModel(NavManager navManager,
            IEventAggregator eventAggregator,
            IVersionCheckService versionCheckService,
            IContainerProvider containerProvider)
        {
            _eventAggregator = eventAggregator;
            _navManager = navManager;
            _versionCheckService = versionCheckService;
            _containerProvider = containerProvider;
            InitCommand();
        }

        private void InitCommand()
        {
            CloseWindowCommand = new DelegateCommand(CloseWindowMethod);
            ReCheckCommand = new DelegateCommand(ReCheckMethod);
            ChangeStatusCommand = new DelegateCommand(ChangeStatusMethod);
            CancelCheckCommand = new DelegateCommand(CancelCheckMethod);
        }

        /// <summary>
        /// Cancels the running policy check and restores the last completed result if there is one,
        /// so a cancelled re-check leaves the earlier outcome on screen; without an earlier result
        /// the view goes back to status 0.
        /// </summary>
        private void CancelCheckMethod()
        {
            NetworkCheckPolicy.Instance.Cancel();
            if (checkComplete)
            {
                UpdateViewByCheckResult(checkResult);
                CheckStatus = 2;
            }
            else
            {
                CheckStatus = 0;
            }
        }

        private void ReCheckMethod()
        {
            // Status 1 must be set before UpdateViewInfo so the message reads as checking rather
            // than as a result.
            CheckStatus = 1;
            UpdateViewInfo(GlobalData.Instance.IsOnline);
            IsNetConnected = false;
            IsPayConnected = false;
            IsNetCheckComplete = false;
            IsPayCheckComplete = false;
            IsLocalConnected = NetworkMonitorManger.Instance.IsConnected;

            NetworkCheckResult check = NetworkCheckPolicy.Instance.Start(new NetworkCheckResult()
            {
                TriggerReson = NetWorkCheckTriggerReson.User
            });

            if (check == null) return;
            // A fresh UserNetworkCheckInfo carries the local result; UpdateViewByCheckResult later
            // reads its IsNetConnected and IsPayConnected.
            check.UserCheckResult = new UserNetworkCheckInfo()
            {
                IsLocalConnected = IsLocalConnected
            };
            // Without a local link the server checks are skipped and the run is ended at once; the
            // view update is delayed 500 ms on a pool thread.
            if (!IsLocalConnected)
            {
                check = NetworkCheckPolicy.Instance.End();
                //等待Ping局域网的结果,主要是刷新界面
                Task.Run(() =>
                {
                    Task.Delay(500).Wait();
                    UpdateViewByCheckResult(check);
                });
                return;
            }

            // Server checks block, so they run off the UI thread; each check receives the result
            // object by ref and can replace it.
            Task.Run(() =>
            {
                if (check == null) return;

                IsNetConnected = NetworkCheckPolicy.Instance.Check_BussnessServerConnect(ref check);
                IsNetCheckComplete = true;
                // The pay-server check only runs after the business server answered; a business
                // failure ends the run and shows the result immediately.
                if (!IsNetConnected)
                {
                    check = NetworkCheckPolicy.Instance.End();
                    UpdateViewByCheckResult(check);
                    return;
                }

                IsPayConnected = NetworkCheckPolicy.Instance.Check_PayServerConnect(ref check);

                IsPayCheckComplete = true;

                check = NetworkCheckPolicy.Instance.End();
                // A run cancelled through CancelCheckMethod is not applied here, so it does not
                // overwrite the result that method restored.
                if (!check.IsCancel)
                {
                    UpdateViewByCheckResult(check);
                }
            });
        }

        /// <summary>
        /// With a result, this copies its net and pay outcomes into the flags and treats pay-server
        /// reachability as internet connectivity in GlobalData. It then announces the state with
        /// NetStatusChangeEvent and records the result for cancel. With null, only the comparison
        /// and the text are refreshed. Example: opened online, pay check fails, so
        /// IsInternetConnected becomes false and IsCheckResultSame becomes false.
        /// </summary>
        private void UpdateViewByCheckResult(NetworkCheckResult check)
        {
            if (check != null)
            {
                IsPayConnected = check.UserCheckResult.IsPayConnected;
                IsNetConnected = check.UserCheckResult.IsNetConnected;
                CheckStatus = 2;
                GlobalData.Instance.IsInternetConnected = IsPayConnected;
                _eventAggregator.GetEvent<NetStatusChangeEvent>().Publish(IsPayConnected);
                checkResult = check;
                checkComplete = true;

            }
            IsCheckResultSame = oriIsOnline == GlobalData.Instance.IsInternetConnected;
            UpdateViewInfo(GlobalData.Instance.IsInternetConnected);
        }

        /// <summary>
        /// The offline-to-online case is handled first: if the login view model says silent login
        /// is not allowed, the user is logged out and offline mode is left unchanged. Otherwise,
        /// including when that lookup throws, offline mode is set to the opposite of the current
        /// internet state and the mask closes.
        /// </summary>
        private async void ChangeStatusMethod()
        {
            // 离线到在线的趋势
            if (!oriIsOnline && GlobalData.Instance.IsInternetConnected)
            {
                try
                {
                    // 非静默登录，才需要提示退出
                    NewLoginViewModel viewModel = _containerProvider.Resolve<NewLoginViewModel>();
                    if (!viewModel.IsSilentLoginAllowed())
                    {
                        await ExitLogin();
                        return;
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(e, "从离线切到在线时检查版本出错");
                }
            }
            TriggerNetworkCheckPolicy.Instance.SetOfflineModel(!GlobalData.Instance.IsInternetConnected);
            CloseWindowMethod();
        }

        /// <summary>
        /// Publishes LoginOutEvent and closes the mask before the shift logout. The shift logout
        /// runs on a pool thread and is awaited, then the resolved MainView goes to
        /// Pos.Instance.LogOut. Any exception is logged and not rethrown.
        /// </summary>
        private async Task ExitLogin()
        {
            try
            {
                _eventAggregator.GetEvent<LoginOutEvent>().Publish();
                CloseWindowMethod();
                ShiftViewModel shiftViewModel = _containerProvider.Resolve<ShiftViewModel>();
                if (shiftViewModel != null)
                {
                    await Task.Run(() =>
                    {
                        shiftViewModel.ShiftLogout();
                    });
                }
                MainView mainView = _containerProvider.Resolve<MainView>();
                Pos.Instance.LogOut(mainView);
            }
            catch (Exception e)
            {
                _logger.Error(e, "退出登录时出错");
            }

        }

        private void CloseWindowMethod()
        {
            _navManager.CloseMask("MaskHost");
        }

        /// <summary>
        /// With status 1 only the message changes; otherwise the button label, image and message
        /// follow isOnline, the label reading Exit plus the offline-mode text when online and Enter
        /// plus it when offline.
        /// </summary>
        private void UpdateViewInfo(bool isOnline)
        {
            if (CheckStatus == 1)
            {
                ViewMessage = "网络检测中...";
            }
            else
            {
                EnterBtnDesc = (isOnline ? Strings.Exit : Strings.Enter) + Strings.离线收银模式;

                if (isOnline)
                {
                    NetWorkStatusImage = "pack://application:,,,/Cashier;component/Images/Main/NetConnect@2x.png";
                    ViewMessage = "设备网络正常";
                }
                else
                {
                    NetWorkStatusImage = "pack://application:,,,/Cashier;component/Images/Main/NetDisConnect@2x.png";
                    ViewMessage = "设备网络异常";
                }
            }
        }


        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            LocalIp = Cashier.Common.Global.Global.DeviceInfo.Ip;

            GlobalData.Instance.IsUserCheckingNet = true;
            CheckStatus = 0;
            checkComplete = false;
            checkResult = null;
            // The online state at open is captured before any check so later results can be
            // compared with it.
            oriIsOnline = GlobalData.Instance.IsOnline;
            IsCheckResultSame = oriIsOnline == GlobalData.Instance.IsInternetConnected;
            IsLocalConnected = false;
            IsNetConnected = false;
            IsPayConnected = false;
            // Null refreshes only the comparison and the texts, showing the current state without
            // applying a result.
            UpdateViewByCheckResult(null);

        }

        /// <summary>
        /// Returning true lets Prism reuse this instance on each navigation, so OnNavigatedTo
        /// resets its state every time.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            GlobalData.Instance.IsUserCheckingNet = false;
            // If no result was applied during this visit, TriggerNetworkCheckPolicy runs one
            // check.
            if (!checkComplete)
            {
                TriggerNetworkCheckPolicy.Instance.CheckOnce();
            }
            // The cloud printer event gets the internet state as it stands on leaving.
            _eventAggregator.GetEvent<CloudPrinterNetStatusChangeEvent>().Publish(GlobalData.Instance.IsInternetConnected);
        }
    }
}
