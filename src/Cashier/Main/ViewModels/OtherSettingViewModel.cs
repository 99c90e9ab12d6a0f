/*
 * Backs a settings page that switches windowed mode (with a confirm-and-restart step), stores a
 * floating-entry switch, and offers commands for changing the POS password, full or incremental
 * data download, device info and opening the back-office website. Prism calls OnNavigatedTo on
 * each visit, which runs InitData to reload window mode and the floating-entry flag from storage.
 * InitData writes the window-mode backing field directly, so loading never triggers the restart
 * prompt. The floating-entry flag is written only by OnDraveRioCheck, which both persists it and
 * pushes it to DraveRioManager. GoBackgroundSystem does all its browser work on a thread-pool
 * task, with a registry-based fallback launch.
 */
using System.Diagnostics;
using Cashier.Infrastructure.Global;
using Cashier.Common.Helper;
using Cashier.Interfaces;
using Cashier.Main.Business.DraveRio;
using Cashier.Main.Mask;
using Cashier.Main.Views;
using Cashier.Service.Sys;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using Application = System.Windows.Application;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Shared.Language.Strings;

namespace Cashier.Main.ViewModels;

/// <summary>
/// IsNavigationTarget returns true, so Prism reuses one instance for this view, and OnNavigatedTo
/// refreshes its state on every visit.
/// </summary>
public class OtherSettingViewModel : MiveDorViewModelBase, INavigationAware
{
    /// <summary>
    /// Both services are created with the view model rather than resolved from the container.
    /// </summary>
    private readonly Model.Context.UserService _userService = new Model.Context.UserService();
    private readonly DictionaryService _dictionaryService = new DictionaryService();

    private readonly IRegionManager _regionManager;
    private readonly IEventAggregator _eventAggregator;
    private readonly NavManager _navManager;
    private readonly IContainerProvider _containerProvider;
    private readonly IOperationCheck _operationCheck;
    private bool _isAIRecognitionEnabled;

    public bool IsAIRecognitionEnabled
    {
        get { return _isAIRecognitionEnabled; }
        set
        {
            if (_isAIRecognitionEnabled == value)
                return;
            SetProperty(ref _isAIRecognitionEnabled, value);
        }
    }

    private bool isOpenWindowStyle;

    /// <summary>
    /// A change made through this setter asks for confirmation: OK saves the new value and restarts
    /// the application, and Cancel puts the old value back.
    /// </summary>
    public bool IsOpenWindowStyle
    {
        get { return isOpenWindowStyle; }
        set
        {
            if (isOpenWindowStyle == value)
                return;
            // Kept so that the Cancel branch can restore the value the user had before the toggle.
            var oldValue = isOpenWindowStyle;
            // The new value is stored before the prompt because RestartApplicationInternal saves
            // IsOpenWindowStyle, so it must already hold the new mode.
            SetProperty(ref isOpenWindowStyle, value);
            var dialogResult = CyMessageBox.Show(Strings.WindowedModePrompt, Strings.WindowedModeRestartTip,
                CyMessageBoxButton.OkCancel, Strings.Common_Confirm);
            if (dialogResult)
            {
                RestartApplicationInternal();
            }
            else
            {
                // SetProperty raises the change notification again, so a bound toggle flips back
                // to the old state.
                SetProperty(ref isOpenWindowStyle, oldValue);
            }
        }
    }

    /// <summary>
    /// 实际执行重启应用程序
    /// </summary>
    private void RestartApplicationInternal()
    {
        // 获取当前可执行文件路径
        var executablePath = AppPathHelper.GetExecutablePath();
        // When the executable is missing, a warning is shown and nothing is saved or restarted.
        // The in-memory value keeps the new mode.
        if (string.IsNullOrEmpty(executablePath) || !System.IO.File.Exists(executablePath))
        {
            Toast.Show("无法找到应用程序的启动文件", IconTypeEnum.Warning);
            return;
        }

        // Order matters: the setting is saved before the new instance is started, and the current
        // application shuts down last. If any step throws, the current process keeps running and
        // the full exception text is shown.
        try
        {
            // 保存窗口模式设置
            _userService.SaveWindowConfig(IsOpenWindowStyle);

            // 启动新实例
            Process.Start(executablePath);

            // 关闭当前应用程序
            Application.Current.Shutdown();
        }
        catch (Exception ex)
        {
            Toast.Show(ex.ToString(), IconTypeEnum.Warning);
        }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitData()
    {
        // Writes the backing field and raises the notification by hand instead of using the
        // IsOpenWindowStyle setter, which would open the restart prompt.
        var res = _userService.GetWindowConfig();
        if (isOpenWindowStyle != res)
        {
            isOpenWindowStyle = res;
            RaisePropertyChanged(nameof(IsOpenWindowStyle));
        }

        // This key, trailing space included, must match the key used in OnDraveRioCheck, or the
        // saved state is not read back.
        IsDraveRioFloatingEntryEnabled = _dictionaryService.GetConfigBool("IsDraveRioFloatingEntryEnabled ", false);
    }
    
    /// <summary>
    /// 切换AI功能
    /// </summary>
    public DelegateCommand ToggleAIRecognitionCommand
    {
        get => _toggleAIRecognitionCommand;
        private set
        {
            if (Equals(_toggleAIRecognitionCommand, value))
                return;
            _toggleAIRecognitionCommand = value;
            OnPropertyChanged(nameof(ToggleAIRecognitionCommand));
        }
    }

    private DelegateCommand _toggleAIRecognitionCommand;

    /// <summary>
    /// 设置菜单
    /// </summary>
    public DelegateCommand SettingCommand => new DelegateCommand(SettingMethod);
    /// <summary>
    /// 修改POS机密码
    /// </summary>
    public DelegateCommand ModifyPwdCommad => new DelegateCommand(ModifyPwd);
    /// <summary>
    /// 完整数据加载
    /// </summary>
    public DelegateCommand TotalDownLoadCommand => new DelegateCommand(DownloadFullAndReloadData);
    /// <summary>
    /// 增量数据加载
    /// </summary>
    public DelegateCommand IncrementLoadCommand => new DelegateCommand(DownloadIncrementalAndReloadData);
    /// <summary>
    /// 设备详情
    /// </summary>
    public DelegateCommand DeviceInfoCommand => new DelegateCommand(DeviceInfoMethod);

    /// <summary>
    /// 进入后台系统
    /// </summary>
    public DelegateCommand GoBackgroundSystemCommand => new DelegateCommand(GoBackgroundSystem);

    public OtherSettingViewModel(IContainerProvider containerProvider, IRegionManager regionManager,
        IEventAggregator eventAggregator, NavManager navManager, IOperationCheck operationCheck)
    {
        _containerProvider = containerProvider;
        _regionManager = regionManager;
        _eventAggregator = eventAggregator;
        _navManager = navManager;
        _operationCheck = operationCheck;
        // Only this command is created in the constructor. The other command properties build
        // theirs when read.
        DraveRioCheckCmd = new DelegateCommand<object>(OnDraveRioCheck);
    }

    /// <summary>
    /// 设置菜单
    /// </summary>
    public void SettingMethod()
    {
    }

    /// <summary>
    /// 修改POS机密码
    /// </summary>
    private void ModifyPwd()
    {
        // The offline check runs before the password view is opened in OverlayRegion.
        _operationCheck.OfflineFuncCheck();
        _navManager.RequestNavigate<SetPwdView>("OverlayRegion");
    }

    private async void DownloadIncrementalAndReloadData()
    {
        _operationCheck.OfflineFuncCheck();
        // DownData is resolved from the container on every call. Only the second argument differs
        // from the full download, which passes (true, true).
        var downloadBusiness = _containerProvider.Resolve<Business.DownData.DownData>();
        downloadBusiness.DownLoadData(true, false);
    }

    /// <summary>
    /// 完整数据加载
    /// </summary>
    public async void DownloadFullAndReloadData()
    {
        _operationCheck.OfflineFuncCheck();
        var downloadBusiness = _containerProvider.Resolve<Business.DownData.DownData>();
        downloadBusiness.DownLoadData(true, true);
    }

    /// <summary>
    /// 设备详情
    /// </summary>
    private void DeviceInfoMethod()
    {
        // Opens the device info view in the MaskHost region.
        _navManager.RequestNavigate<DeviceInfoView>("MaskHost");
    }

    /// <summary>
    /// 进入后台系统
    /// </summary>
    private void GoBackgroundSystem()
    {
        // Runs on the thread pool so that the waits of up to 3000 ms on the browser process do not
        // block the UI thread. The returned task is discarded.
        _ = Task.Run(() =>
        {
            // Invoke runs RequireOnlineLoginMode synchronously on the UI thread, so it finishes
            // before the URL is read from the global user info.
            Application.Current.Dispatcher.Invoke(() => { UserContextHelper.RequireOnlineLoginMode(); });
            // 设置要访问的URL
            string url =
                $"{Cashier.Common.Global.Global.UserInfo.systemData.homeUrl}?token={Cashier.Common.Global.Global.UserInfo.loginToken}&Language={Cashier.Common.Global.Global.Language}";
            
            // Only homeUrl is logged, not the full URL that carries the token.
            _logger.Info("【进入后台】" + Cashier.Common.Global.Global.UserInfo.systemData.homeUrl);
            try
            {
                // First attempt: the URL itself is given to Process.Start. Whether or not the
                // process exits within 3000 ms, the method returns, so the registry fallback runs
                // only when this call throws.
                var p = Process.Start(url);
                if (p != null && !p.WaitForExit(3000))
                {
                    _logger.Info("浏览器进程已启动，但尚未退出");
                }
                return;
            }
            catch (Exception ex)
            {
                _logger.Warn("打开默认浏览器报错，将使用备选方法再次尝试。错误：" + Infrastructure.ExceptionHandling.ExceptionHandler.GetRootMessage(ex));
            }

            try
            {
                // 打开注册表中的shell\open\command节点
                using (var key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"http\shell\open\command\"))
                {
                    if (key == null)
                    {
                        _logger.Error("无法打开注册表项");
                        return;
                    }

                    // 获取默认的浏览器路径
                    var browserPathObj = key.GetValue("");
                    if (browserPathObj == null)
                    {
                        _logger.Error("无法获取注册表值");
                        return;
                    }

                    var browserPath = browserPathObj.ToString();
                    if (_logger.IsDebugEnabled)
                        _logger.Debug($"从注册表获取到的默认浏览器路径为：[{browserPath}]");

                    // Cuts the executable out of the registered command. For example,
                    // "C:\Apps\browser.exe" --url "%1" has .exe" ending at a position greater than
                    // 0, so the substring keeps "C:\Apps\browser.exe" with its quotes. A value
                    // without .exe" after its first character becomes the whole registered command
                    // with the quoted URL appended.
                    var closeIndex = ".exe\"";
                    string browserExe;
                    var closeIndexPos = browserPath.IndexOf(closeIndex);
                    if (closeIndexPos > 0)
                    {
                        browserExe = browserPath.Substring(0, closeIndexPos + closeIndex.Length);
                    }
                    else
                    {
                        browserExe = browserPath + " \"" + url + "\"";
                    }

                    if (_logger.IsDebugEnabled)
                        _logger.Debug("默认浏览器exe路径：" + browserExe);
                    // The URL is also passed as the argument string, and the process is again
                    // given up to 3000 ms only for logging.
                    var p = Process.Start(browserExe, url);
                    if (p != null && !p.WaitForExit(3000))
                    {
                        _logger.Info("备选浏览器进程已启动，但尚未退出");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("尝试使用备选方法打开浏览器失败：" +
                              Infrastructure.ExceptionHandling.ExceptionHandler.GetRootMessage(ex));
            }
        });
    }


    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        // Returning true makes Prism reuse this instance instead of creating a new one.
        return true;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
    }

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        // Reloads stored settings each time the page is shown, so changes made elsewhere are
        // picked up.
        InitData();
    }

    public DelegateCommand<object> DraveRioCheckCmd
    {
        get => draveRioCheckCmd;
        set
        {
            if (Equals(draveRioCheckCmd, value))
                return;
            draveRioCheckCmd = value;
            OnPropertyChanged(nameof(DraveRioCheckCmd));
        }
    }

    /// <summary>
    /// Reads the already-bound IsDraveRioFloatingEntryEnabled value, stores it as "1" or "0" under
    /// the same key InitData reads, and mirrors it into DraveRioManager.Instance.IsOverlayWindow.
    /// The parameter is not used.
    /// </summary>
    private void OnDraveRioCheck(object obj)
    {
        var isDraveRioFloatingEntryEnabled = IsDraveRioFloatingEntryEnabled ? "1" : "0";
        _dictionaryService.SaveConfig("IsDraveRioFloatingEntryEnabled ", isDraveRioFloatingEntryEnabled);
        if (IsDraveRioFloatingEntryEnabled)
        {
            DraveRioManager.Instance.IsOverlayWindow = true;
        }
        else
        {
            DraveRioManager.Instance.IsOverlayWindow = false;
        }
    }

    /// <summary>
    /// The setter only updates the field. Saving happens in OnDraveRioCheck, so the assignment in
    /// InitData writes nothing back.
    /// </summary>
    public bool IsDraveRioFloatingEntryEnabled
    {
        get { return isDraveRioFloatingEntryEnabled; }
        set
        {
            if (isDraveRioFloatingEntryEnabled == value)
                return;
            SetProperty(ref isDraveRioFloatingEntryEnabled, value);
        }
    }

    private bool isDraveRioFloatingEntryEnabled;
    private DelegateCommand<object> draveRioCheckCmd;
}
