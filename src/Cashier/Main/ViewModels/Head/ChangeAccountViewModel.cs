/*
 * Backs the header account panel, which shows the signed-in cashier's details, the app version, a
 * language picker and a service-mark summary, and offers actions for closing the mask, changing
 * shift, logging out, syncing data, updating and uploading logs. OnNavigatedTo fills the panel
 * from Global.UserInfo, then awaits an update check and a merchant-config refresh, and finally
 * turns the service-mark counts into one badge. Choosing a language in SelectedLangCode asks for
 * confirmation. If the user declines, the choice is reverted. If the user confirms, the culture is
 * applied in-process, the choice is saved and the app restarts. Most commands close the MaskHost
 * mask through OnClose before doing their own work.
 */
using Cashier.Common;
using Cashier.Common.Base;
using Cashier.Common.Config;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Cashier.Common.Model.Pay;
using Cashier.Core.Event;
using Cashier.Interfaces;
using Cashier.Main.Business.DownData;
using Cashier.Main.Business.Menu;
using Cashier.Main.Business.DraveRio;
using Cashier.Main.Mask;
using Cashier.Main.Views;
using Cashier.Model.Context;
using Cashier.Service.Interface;
using Cashier.UI;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using Infrastructure.Enums;
using Member.Share;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using Shared.Language.Helper;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Threading;
using System.Threading.Tasks;
using DryIoc.ImTools;
using Cashier.Main.ViewModels.Member.New;
using Cashier.Main.ViewModels.NavigationBar;
using WPFLocalizeExtension.Engine;
using UpdateInfoModel = Cashier.Model.CheckUpdate.UpdateInfoModel;
using IconTypeEnum = Cashier.UIPro.Prompt.IconTypeEnum;

namespace Cashier.Main.ViewModels.Head
{
    public class ChangeAccountViewModel : BindableBase, INavigationAware
    {
        private readonly IRegionManager _regionManager;
        private readonly UserService _userService;
        private readonly IVersionCheckService _versionCheck;
        private readonly IDispatcherService _dispatcherService;
        private readonly IEventAggregator _eventAggregator;
        private readonly NavManager _navManager;
        private readonly IOperationCheck _operationCheck;
        private readonly IContainerProvider _containerProvider;
        private readonly IDialogService _dialogService;

        #region 属性

        private bool _serviceMarkIsShow;
        /// <summary>
        /// Set in OnNavigatedTo: false only for the Lite channel and true for every other channel.
        /// </summary>
        public bool ServiceMarkIsShow
        {
            get => _serviceMarkIsShow;
            set
            {
                if (_serviceMarkIsShow == value) return;
                SetProperty(ref _serviceMarkIsShow, value);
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
                RaisePropertyChanged(nameof(StoreName));
            }
        }

        private bool _isManager;
        public bool IsManager
        {
            get => _isManager;
            set
            {
                if (_isManager == value) return;
                _isManager = value;
                RaisePropertyChanged(nameof(IsManager));
            }
        }

        private string _name;
        public string Name
        {
            get => _name;
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal)) return;
                _name = value;
                RaisePropertyChanged(nameof(Name));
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
                RaisePropertyChanged(nameof(Position));
            }
        }

        private string _storeCode;
        public string StoreCode
        {
            get => _storeCode;
            set
            {
                if (string.Equals(_storeCode, value, StringComparison.Ordinal)) return;
                _storeCode = value;
                RaisePropertyChanged(nameof(StoreCode));
            }
        }
        private string _curVersion;
        public string CurVersion
        {
            get => _curVersion;
            set
            {
                if (string.Equals(_curVersion, value, StringComparison.Ordinal)) return;
                _curVersion = value;
                RaisePropertyChanged(nameof(CurVersion));
            }
        }

        // 服务标签 按钮文本 是过期还是快完了
        private string _serviceMartBtnText;
        /// <summary>
        /// Filled by the badge logic in OnNavigatedTo: the renew text for expired or expiring-soon
        /// functions, the buy text for depleted or low ones, and empty otherwise.
        /// </summary>
        public string ServiceMartBtnText
        {
            get => _serviceMartBtnText;
            set
            {
                if (string.Equals(_serviceMartBtnText, value, StringComparison.Ordinal)) return;
                _serviceMartBtnText = value;
                RaisePropertyChanged(nameof(ServiceMartBtnText));
            }
        }

        // 服务标签 功能 数量
        private string _serviceMarkFunCount;
        public string ServiceMarkFunCount
        {
            get => _serviceMarkFunCount;
            set
            {
                if (string.Equals(_serviceMarkFunCount, value, StringComparison.Ordinal)) return;
                _serviceMarkFunCount = value;
                RaisePropertyChanged(nameof(ServiceMarkFunCount));
            }
        }

        // 服务标签 功能 是否显示
        private bool _isShowSMFunCount;
        public bool IsShowSMFunCount
        {
            get => _isShowSMFunCount;
            set
            {
                if (_isShowSMFunCount == value) return;
                _isShowSMFunCount = value;
                RaisePropertyChanged(nameof(IsShowSMFunCount));
            }
        }

        // 服务标签 功能 是否是即将过期
        private bool _isExpiringSoonSum;

        /// <summary>
        /// True for both the expiring-soon case and the running-low case, so the view gives those
        /// two warnings the same styling.
        /// </summary>
        public bool IsExpiringSoonSum
        {
            get => _isExpiringSoonSum;
            set
            {
                if (_isExpiringSoonSum == value) return;
                _isExpiringSoonSum = value;
                RaisePropertyChanged(nameof(IsExpiringSoonSum));
            }
        }
        //语言列表
        private Dictionary<string, string> _langList = new Dictionary<string, string>()
        {
            {"", Strings.ResourceManager.GetString("FollowSystem", System.Globalization.CultureInfo.InstalledUICulture)},
            {"zh-CN", "简体中文"},
            {"zh-HK", "繁體中文"},
            {"en", "English"},
            {"ms-MY", "Bahasa Melayu"},
            {"id", "Bahasa Indonesia"},
        };
        /// <summary>
        /// Keys are culture names compared with LocalizeDictionary's culture. The empty key is the
        /// follow-system entry, which SwitchLanguage resolves to the installed OS UI culture. Its
        /// label is looked up in the installed UI culture once, when the instance is built, so it
        /// does not follow later language changes.
        /// </summary>
        public Dictionary<string, string> LangList
        {
            get => _langList;
            set
            {
                if (Equals(_langList, value)) return;
                _langList = value;
                RaisePropertyChanged(nameof(LangList));
            }
        }

        /// <summary>
        /// This may hold a culture that is not a key of LangList. InitializeLanguageSelection
        /// replaces it with a listed key on each navigation.
        /// </summary>
        private string _selectedLangCode = LocalizeDictionary.CurrentCulture.Name;

        // 真正支持 ComboBoxItem 回写的属性
        public string SelectedLangCode
        {
            get => _selectedLangCode;
            set
            {
                // Re-selecting the same item returns here, so the confirmation dialog never opens
                // twice for one choice.
                if (string.Equals(_selectedLangCode, value, StringComparison.Ordinal)) return;

                // The previous code is kept so it can be restored if the dialog is cancelled.
                var originalLangCode = _selectedLangCode;
                _selectedLangCode = value;
                RaisePropertyChanged();

                // 业务逻辑
                if (!value.Equals(CultureInfo.CurrentUICulture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    string langDisplayName = GetLanguageDisplayName(value);

                    // This is a modal dialog that returns a nullable result. Only an explicit true
                    // counts as confirmation, so closing the dialog is treated the same as Cancel.
                    var result = Toast.ShowDialogTopmostMask(new Cashier.Client.Assests.SwitchLanguageDialogResult
                    {
                        CustomTitle = Strings.Common_OperateTip,
                        TargetLanguageName = langDisplayName,
                        ConfirmText = Strings.Common_Confirm,
                        CancelText = Strings.Common_Cancel,
                        CloseVisibility = Visibility.Visible
                    });

                    //  确认弹窗：选择了 false 或点了取消 → 必须撤销修改
                    if (result != true)
                    {
                        // 异步恢复原值，不阻塞
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // The restore is queued at Background priority so it runs after the
                            // ComboBox binding that called this setter has finished, which lets
                            // the control show the restored item. The field is written directly so
                            // the confirmation logic is not run again.
                            _selectedLangCode = originalLangCode;
                            RaisePropertyChanged();
                        }), DispatcherPriority.Background);
                        return;
                    }

                    //  确认切换：切换 → 保存并重启
                    SwitchLanguage(value);
                    // The culture is applied in this process first. Then the raw code is saved and
                    // the app relaunches. The follow-system entry is saved as its empty key, so
                    // the new process can resolve it again.
                    RestartApplicationInternal(value);
                }
            }
        }

        /// <summary>
        /// 初始化选中语言
        /// </summary>
        private void InitializeLanguageSelection()
        {
            // Unlisted cultures fall back to the follow-system entry. For example, a running
            // culture of "en-US" is not a key, so the picker shows the empty-key item.
            string curLang = LocalizeDictionary.CurrentCulture.Name;
            if (!LangList.ContainsKey(curLang))
            {
                curLang = "";
            }

            // The field is written directly, not through SelectedLangCode, so initializing the
            // picker never opens the switch dialog or restarts the app.
            _selectedLangCode = curLang;
            RaisePropertyChanged(nameof(SelectedLangCode));
        }

        /// <summary>
        /// 重启应用程序
        /// </summary>
        private void RestartApplicationInternal(string value = "value")
        {
            string exePath = AppPathHelper.GetExecutablePath();

            // If the executable cannot be found, only a toast is shown and the language is not
            // saved, although SwitchLanguage has already changed the culture of the running
            // process.
            if (string.IsNullOrEmpty(exePath) || !File.Exists(exePath))
            {
                Toast.Show(Strings.ConfigView2);
                return;
            }

            try
            {
                // The setting is saved before the new process starts so the relaunched instance
                // reads the new language. Shutdown runs only after Process.Start succeeds. If any
                // step throws, the exception text is shown and the current app keeps running.
                _userService.SaveLangSet(value);
                System.Diagnostics.Process.Start(exePath);
                System.Windows.Application.Current.Shutdown();
            }
            catch (Exception ex)
            {
                Toast.Show(ex.ToString());
            }
        }

        private bool _isNewVer;
        public bool IsNewVer
        {
            get => _isNewVer;
            set
            {
                if (_isNewVer == value) return;
                _isNewVer = value;
                RaisePropertyChanged(nameof(IsNewVer));
            }
        }

        private UpdateInfoModel _versionData;
        /// <summary>
        /// Holds the result of the last successful CheckUpdate and is reset to null at the start of
        /// every check. OnUpdateVerAsync reads it to decide whether to open the update dialog.
        /// </summary>
        private UpdateInfoModel versionData
        {
            get => _versionData;
            set
            {
                if (Equals(_versionData, value)) return;
                _versionData = value;
                RaisePropertyChanged(nameof(versionData));
            }
        }

        private ICommand _closeCmd;
        public ICommand CloseCmd
        {
            get => _closeCmd;
            private set
            {
                if (Equals(_closeCmd, value)) return;
                _closeCmd = value;
                RaisePropertyChanged(nameof(CloseCmd));
            }
        }

        private ICommand _asyncDataCmd;
        public ICommand AsyncDataCmd
        {
            get => _asyncDataCmd;
            private set
            {
                if (Equals(_asyncDataCmd, value)) return;
                _asyncDataCmd = value;
                RaisePropertyChanged(nameof(AsyncDataCmd));
            }
        }

        private ICommand _exitCmd;
        public ICommand ExitCmd
        {
            get => _exitCmd;
            private set
            {
                if (Equals(_exitCmd, value)) return;
                _exitCmd = value;
                RaisePropertyChanged(nameof(ExitCmd));
            }
        }

        private ICommand _shiftChangeCmd;
        public ICommand ShiftChangeCmd
        {
            get => _shiftChangeCmd;
            private set
            {
                if (Equals(_shiftChangeCmd, value)) return;
                _shiftChangeCmd = value;
                RaisePropertyChanged(nameof(ShiftChangeCmd));
            }
        }

        private ICommand _updateVerCmd;
        public ICommand UpdateVerCmd
        {
            get => _updateVerCmd;
            private set
            {
                if (Equals(_updateVerCmd, value)) return;
                _updateVerCmd = value;
                RaisePropertyChanged(nameof(UpdateVerCmd));
            }
        }

        private DelegateCommandAsync _uploadLogCmdAsync;
        public DelegateCommandAsync UploadLogCmdAsync
        {
            get => _uploadLogCmdAsync;
            private set
            {
                if (Equals(_uploadLogCmdAsync, value)) return;
                _uploadLogCmdAsync = value;
                RaisePropertyChanged(nameof(UploadLogCmdAsync));
            }
        }

        private ICommand _toServiceMarkCommand;
        public ICommand ToServiceMarkCommand
        {
            get => _toServiceMarkCommand;
            private set
            {
                if (Equals(_toServiceMarkCommand, value)) return;
                _toServiceMarkCommand = value;
                RaisePropertyChanged(nameof(ToServiceMarkCommand));
            }
        }
        /// <summary>
        /// Used with UPLOAD_COOLDOWN_SECONDS so that log uploads triggered in quick succession are
        /// throttled. An upload is not retried until the throttle grants it.
        /// </summary>
        private readonly Shared.Util.Helper.ThrottleHelper _uploadThrottle = new();
        const int UPLOAD_COOLDOWN_SECONDS = 30;

        #endregion

        /// <summary>
        /// InitCommand runs before _operationCheck is assigned. The handlers read _operationCheck
        /// only when they execute, and that happens after construction.
        /// </summary>
        public ChangeAccountViewModel(IRegionManager regionManager, UserService userService, IContainerProvider containerProvider,NavManager navManager,
            IDialogService dialogService, IVersionCheckService versionCheckService
            , IDispatcherService dispatcherService
            , IEventAggregator eventAggregator, IOperationCheck operationCheck)
        {
            _userService = userService;
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _containerProvider = containerProvider;
            _navManager= navManager;
            _dispatcherService = dispatcherService;
            _versionCheck = versionCheckService;
            _dialogService = dialogService;
            InitCommand();
            _operationCheck=operationCheck;
        }

        private void InitCommand()
        {
            AsyncDataCmd = new DelegateCommand(OnAsyncData);
            ExitCmd = new DelegateCommand(OnExit);
            ShiftChangeCmd = new DelegateCommand(OnShiftChange);
            CloseCmd = new DelegateCommand(OnClose);
            UpdateVerCmd = new DelegateCommand(OnUpdateVerAsync);
            ToServiceMarkCommand = new DelegateCommand(OnToServiceMark);
            UploadLogCmdAsync= new DelegateCommandAsync(OnUploadLogAsync);
        }

        private async Task OnUploadLogAsync()
        {
            // When the throttle refuses, the method returns with no upload and no toast, so
            // repeated clicks within the cooldown appear to do nothing.
            if (!await _uploadThrottle.TryAcquireAsync(UPLOAD_COOLDOWN_SECONDS))
                return;
            var uploadLog = _containerProvider.Resolve<UploadLog>();
            uploadLog.Upload(3);

            Toast.Show("已发送日志上送请求", IconTypeEnum.Success);
        }

        /// <summary>
        /// 服务标签
        /// </summary>
        private void OnToServiceMark()
        {
            // The mask hosting this panel is cleared first. Then MainSecondRegion navigates to the
            // service-mark view, which receives its title through the "Title" parameter.
            OnClose();

            var _param = new NavigationParameters();
            _param.Add("Title", Strings.SM_ServiceMark);
            _navManager.IRegionManager.RequestNavigate("MainSecondRegion",
                "ServiceMarkMainView", _param);
        }

        private async void OnUpdateVerAsync()
        {
            _operationCheck.OfflineFuncCheck();
            // CheckUpdate sets versionData only when the server reports success, so null here
            // covers both "no new version" and an unsuccessful check.
            await CheckUpdate();

            if (versionData == null)
            {
                Toast.Show("NoUpdateYet");
                return;
            }

            // The update dialog opens only when there is a download url. A successful result
            // without a url ends silently.
            if (versionData.Success && !string.IsNullOrEmpty(versionData.url))
            {
                DialogParameters param = new DialogParameters();
                param.Add("UpdateInfo", versionData);
                _dialogService.ShowDialog("UpdateView", param, null);
            }
        }

        private async Task CheckUpdate()
        {
            // 获取版本信息
            versionData = null;
            // The check sends the numeric app version code and the device id. IsNewVer mirrors the
            // Success flag, which drives the new-version indicator in the view.
            UpdateInfoModel data = await _versionCheck.PC_CheckUpdate(PosInfo.AppVersionCode.ToString(), Global.DeviceInfo.DeviceId);
            if (data.Success)
            {
                // 有新版本
                IsNewVer = true;
                versionData = data;
            }
            else
            {
                IsNewVer = false;
            }
        }

        /// <summary>
        /// Reuses the login view model's merchant-config loading with false as its argument. Every
        /// exception is swallowed so that OnNavigatedTo always goes on to the service-mark summary.
        /// </summary>
        async private Task GetMerchantConfig()
        {
            try
            {
                NewLoginViewModel model = _containerProvider.Resolve<NewLoginViewModel>();
                if (model != null)
                {
                    await model.GetMerchantConfig(false);
                }
            }
            catch { }
        }

        /// <summary>
        /// Empties the MaskHost region, which removes this panel and any other mask views. If the
        /// FreshWeight_MorePay region exists, it also publishes FreshWeightPayCloseEvent so that
        /// flow can close itself.
        /// </summary>
        private void OnClose()
        {
            if (_regionManager.Regions.ContainsRegionWithName("MaskHost"))
            {
                _regionManager.Regions["MaskHost"].RemoveAll();
            }

            if (_regionManager.Regions.ContainsRegionWithName("FreshWeight_MorePay"))
            {
                _eventAggregator.GetEvent<FreshWeightPayCloseEvent>().Publish();
            }
        }

        private void OnShiftChange()
        {
            // The mask is closed through NavManager before the left navigation switches to the
            // change-shift menu.
            _containerProvider.Resolve<NavManager>().CloseMask();
            var leftNav = _containerProvider.Resolve<LeftNavigation>();
            leftNav.NavatagionTo(MenuType.ChangeShift);
        }

        private void OnExit()
        {
            // Nothing happens unless the user confirms the exit prompt.
            if (CyMessageBox.Show(Strings.Common_OperateTip, Strings.OKCancelDialog5, CyMessageBoxButton.OKCancel, Strings.Exit))
            {
                // Order of logout: the logout event is broadcast, the mask is cleared, the shift
                // is logged out, and finally the POS session is ended against the resolved
                // MainView.
                _eventAggregator.GetEvent<LoginOutEvent>().Publish();
                OnClose();
                _containerProvider.Resolve<ShiftViewModel>().ShiftLogout();
                MainView mainView = _containerProvider.Resolve<MainView>();
                Pos.Instance.LogOut(mainView);
            }
        }

        private void OnAsyncData()
        {
            _operationCheck.OfflineFuncCheck();
            var _DownData = _containerProvider.Resolve<DownData>();
            // Starts a data download through the resolved DownData after the offline check. This
            // handler does not close the mask.
            _DownData.DownLoadData(true, false);
        }

        /// <summary>
        /// Returns the display label for a culture key, or the code itself when it is not a key, so
        /// unlisted codes still give the dialog a non-empty target name.
        /// </summary>
        private string GetLanguageDisplayName(string langCode)
        {
            // 从LangList字典中获取对应的语言名称
            if (LangList.ContainsKey(langCode))
            {
                return LangList[langCode];
            }

            // 如果找不到，返回语言代码本身
            return langCode;
        }

        private void SwitchLanguage(string value)
        {
            try
            {
                // 处理"跟随系统"选项（value为空字符串）
                if (value.IsNullOrEmpty())
                {
                    value = System.Globalization.CultureInfo.InstalledUICulture.Name;
                }

                // 创建新的文化信息
                var culture = new System.Globalization.CultureInfo(value);

                // 设置当前线程的文化
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;
                // The Default* properties make threads created later use the new culture too, not
                // just the current UI thread.
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = culture;
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = culture;

                // 设置本地化字典的文化
                if (LocalizeDictionary.Instance != null)
                {
                    // Setting LocalizeDictionary's culture refreshes bound localized strings in
                    // the open windows before the restart.
                    LocalizeDictionary.Instance.Culture = culture;
                }

            }
            catch (Exception ex)
            {
                // 记录语言切换异常
                Console.WriteLine($"设置文化失败: {ex.Message}");
            }
        }

        #region INavigationAware

        /// <summary>
        /// Because this is async void, callers do not wait for the update check and merchant
        /// config. Everything set before the first await is visible immediately, and the
        /// service-mark badge appears later.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            InitializeLanguageSelection();
            // TerminalNo is cleared first, so it ends up empty when there is no user info. The
            // other user fields keep their values from earlier navigations in that case.
            TerminalNo = "";
            if (Global.UserInfo != null)
            {
                Name = Global.UserInfo.accountName;
                Position = Global.UserInfo.cashierRoleName;
                IsManager = Global.UserInfo.IsAdmin();
                StoreCode = Global.UserInfo?.user_info?.storeCode;
                StoreName = Global.UserInfo?.user_info?.storeName;
                TerminalNo = Global.UserInfo?.terminalNo;
            }

            CurVersion = PosInfo.AppVersion;

            if (GlobalData.Instance.CurAppType == AppChannelType.DraveRio)
            {
                // The DraveRio channel uses a per-level avatar. For example, level 2 resolves to
                // Images/DraveRio/Head/draverio-2.png.
                var level = DraveRioManager.Instance.Level;
                ManagerImageSourcePath = $"pack://application:,,,/Cashier;component/Images/DraveRio/Head/draverio-{level}.png";
            }
            else
            {
                ManagerImageSourcePath = IsManager
                    ? "pack://application:,,,/Cashier;component/Images/Login/ManagerImg.png"
                    : "pack://application:,,,/Cashier;component/Images/Login/CashierImg.png";
            }

            ServiceMarkIsShow = GlobalData.Instance.CurAppType switch
            {
                AppChannelType.Lite => false,
                _ => true
            };

            await CheckUpdate();
            await GetMerchantConfig();

            // 服务标签 功能 数量 显示重置
            ServiceMarkFunCount = string.Empty;
            ServiceMartBtnText = string.Empty;
            IsShowSMFunCount = false;
            IsExpiringSoonSum = false;

            var ExipreCount = 0;
            var ExipreSoonCount = 0;
            var DepletedCount = 0;
            var Low = 0;
            (ExipreCount, ExipreSoonCount, DepletedCount, Low) = ServiceMarkManager.GetFunctionCodeExipre();

            // Only one badge is shown, with this precedence: expired, then depleted, then expiring
            // soon, then low. For example, counts of 0 expired, 2 depleted and 5 expiring soon
            // give the depleted text with the buy button, and the 5 is not shown.
            if (ExipreCount > 0)
            {
                ServiceMarkFunCount = ExipreCount.ToString() + Strings.个 + Strings.已过期;
                ServiceMartBtnText = Strings.SM_GoToRenew;
                IsShowSMFunCount = true;
            }
            else if (DepletedCount > 0)
            {
                ServiceMarkFunCount = DepletedCount.ToString() + Strings.个 + Strings.SM_Depleted;
                ServiceMartBtnText = Strings.SM_GoBuy;
                IsShowSMFunCount = true;
            }
            else if (ExipreSoonCount > 0)
            {
                ServiceMarkFunCount = ExipreSoonCount.ToString() + Strings.个 + Strings.即将过期;
                ServiceMartBtnText = Strings.SM_GoToRenew;
                IsShowSMFunCount = true;
                IsExpiringSoonSum = true;
            }
            else if (Low > 0)
            {
                ServiceMarkFunCount = Low.ToString() + Strings.个 + Strings.SM_RunningLow;
                ServiceMartBtnText = Strings.SM_GoBuy;
                IsShowSMFunCount = true;
                IsExpiringSoonSum = true;
            }
        }

        /// <summary>
        /// Returning true makes Prism reuse this instance for every navigation to the view.
        /// OnNavigatedTo therefore refreshes state on the same object each time.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        #endregion

        private string managerImageSourcePath; //管理员图标地址
        public string ManagerImageSourcePath
        {
            get => managerImageSourcePath;
            set
            {
                if (string.Equals(managerImageSourcePath, value, StringComparison.Ordinal)) return;
                SetProperty(ref managerImageSourcePath, value);
            }
        }
        private string terminalNo;
        /// <summary>
        /// 机号
        /// </summary>
        public string TerminalNo
        {
            get => terminalNo;
            set
            {
                if (string.Equals(terminalNo, value, StringComparison.Ordinal)) return;
                SetProperty(ref terminalNo, value);
            }
        }

        /// <summary>
        /// The command is created on first access and cached in this field.
        /// </summary>
        Prism.Commands.DelegateCommand draveRioCmd;
        public System.Windows.Input.ICommand DraveRioCmd => draveRioCmd ?? (draveRioCmd = new Prism.Commands.DelegateCommand(PerformDraveRioCmd));
        void PerformDraveRioCmd()
        {
            var mainLeftBarVM = _containerProvider.Resolve<MainLeftBarViewModel>();

            // Opens DraveRio through the left bar view model, passing the Head source as an int so
            // the opened flow knows it came from the header.
            mainLeftBarVM.OpenDraveRio((int)SourceMethodType.Head);
        }
    }
}
