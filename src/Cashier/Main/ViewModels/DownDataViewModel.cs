/*
 * Drives the data-download screen. On navigation it reads its flags, subscribes to
 * product-download notifications, and wipes local data when a full sync is needed. It then starts
 * the main-database download through DataDownloader and the product initialisation, and fetches
 * payment methods, permissions, print templates, group-buy settings and merchant config. The two
 * downloads finish on separate paths, and each sets its own volatile flag. CheckDataComplete runs
 * the exit work and closes the page once, when both flags are set. Shown progress is the average
 * of the main and product progress, and leaving the view after a first login triggers the cash,
 * mute and disk prompts.
 */
using Cashier.Infrastructure.Global;
using Cashier.ApplicationLayer.Models.Coupon.Response;
using Cashier.Common.Config;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Util;
using Cashier.Device;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Enums;
using Cashier.Infrastructure.Http.Request;
using Cashier.Main.Business;
using Cashier.Main.Business.Offline;
using Cashier.Main.Business.Sync;
using Cashier.Main.Business.DraveRio;
using Cashier.Main.Mask;
using Cashier.Main.Models;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.Views;
using Cashier.Main.Views.SoundCheck;
using Cashier.Service.AIR;
using Cashier.Service.DataSync;
using Cashier.Service.DataSync.Download;
using Cashier.Service.Pay.Coupon;
using Cashier.Service.Sys;
using Infrastructure.Enums;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Product.Core.Interfaces;
using Cashier.Interfaces.AIR;
using Cashier.Common.Helper;
using Infrastructure.Interfaces;
using Cashier.UIPro.Prompt;
using Cashier.Model.Sys.Sync;
using Printer.Core.Interface;
using Product.Core.Events;
using Cashier.Service.Interface;
using Shared.Language.Strings;
using Cashier.Common;
using Cashier.ApplicationLayer.Models;

namespace Cashier.Main.ViewModels;

public class DownDataViewModel : MiveDorViewModelBase, INavigationAware
{
    private readonly IRegionManager _regionManager;
    private readonly IEventAggregator _ea;
    private readonly CouponService _couponService;
    /// <summary>
    /// Set to true by the main-download completion callback and reset to false once the exit logic
    /// has run; always accessed through Volatile so threads calling CheckDataComplete see the
    /// latest value.
    /// </summary>
    private bool MainDbIsOk = false;

    /// <summary>
    /// Product progress from 0 to 100, taken from the second item of the DownLoadNotifyEvent tuple
    /// and averaged with the main progress in UpdateProgress.
    /// </summary>
    private int _productDownDataProgress=0;
    /// <summary>
    /// Counterpart of MainDbIsOk for the product database, set through ProductDownDataComplete.
    /// </summary>
    private bool ProductDbIsOk = false;
    private int _downLoadProgress;
    /// <summary>
    /// The setter ignores equal values and raises change notices for both DownLoadProgress and
    /// ProgressPercent.
    /// </summary>
    public int DownLoadProgress
    {
        get
        {
            return _downLoadProgress;
        }
        set
        {
            if (_downLoadProgress == value)
            {
                return;
            }
            _downLoadProgress = value;
            // ProgressPercent has no backing field or setter, so its change notice must be raised
            // here for a bound label to refresh.
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(ProgressPercent)));
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(DownLoadProgress)));
        }
    }
    /// <summary>
    /// For example, a DownLoadProgress of 42 displays as "42%".
    /// </summary>
    public string ProgressPercent
    {
        get => $"{DownLoadProgress}%";
    }
    #region 新下载数据逻辑重构（v1.5.0）
    private bool _isFirstLogin;
    private DelegateCommand _closeWindowCommand;
    private readonly IProductDownloadService _productDownloadService;
    private readonly IContainerProvider _containerProvider;
    private static readonly DictionaryService _dictionaryService = new();
    private readonly DataSyncPointService _syncPointService = new();
    private ConcurrentDictionary<string, FrameworkElement> DeactivateViews = new ConcurrentDictionary<string, FrameworkElement>();
    private readonly ClearStoreDataService _clearStoreDataService = new();
    /// <summary>
    /// Last progress arguments from DataDownloader, kept so that product notifications can
    /// recompute the combined progress; it stays null until the first main callback arrives.
    /// </summary>
    private DownloadCallbackArgs _args;

    /// <summary>
    /// Guards the check-and-reset of the two completion flags in CheckDataComplete.
    /// </summary>
    private readonly object _lock = new();

    private bool _reloadData = false;
    private bool _fullSync = false;
    private bool _isTriggeredFromAppStartup = false;
    /// <summary>
    /// Replaced with a fresh instance at the start of each DownLoadData call; read in the main
    /// completion callback and stopped in ExitDataLoadAsync.
    /// </summary>
    private Stopwatch _stopwatch = new();

    /// <summary>
    /// Filled from the IsFirstLogin navigation parameter. When true, the permission fetch is
    /// skipped, and the product retry, the AI reset and the post-navigation prompts are enabled.
    /// </summary>
    public bool IsFirstLogin
    {
        get { return _isFirstLogin; }
        set
        {
            if (_isFirstLogin == value) return;
            SetProperty(ref _isFirstLogin, value);
        }
    }
    
    private bool _isNewShift = false;

    /// <summary>
    /// 关闭窗口命令
    /// </summary>
    public ICommand CloseWindowCommand
    {
        get
        {
            // Created lazily on first access and reused afterwards.
            return _closeWindowCommand ??= new DelegateCommand(ExecuteCloseWindow);
        }
    }

    /// <summary>
    /// 执行关闭窗口命令
    /// </summary>
    private void ExecuteCloseWindow()
    {
        _logger.Info("用户关闭了下载界面，下载任务将在后台继续执行");
        // Passing true removes the view without publishing the end-of-load message, so the
        // downloads carry on with nothing visible.
        ClosePage("DownData", "DownDataView", true);
    }

    public DownDataViewModel(IContainerProvider provider, IProductDownloadService productDownloadService, CouponService couponService) : base()
    {
        //对Pos机：启动，先授权，再下载（读配置、用户信息）
        _containerProvider = provider;
        _productDownloadService = productDownloadService;
        _regionManager = provider.Resolve<IRegionManager>();
        _ea = provider.Resolve<IEventAggregator>();
        _couponService = couponService;

        // Stays false until OnNavigatedTo reads the navigation parameter.
        IsFirstLogin = false;
    }

    /// <summary>
    /// 数据加载退出
    /// </summary>
    private async Task ExitDataLoadAsync()
    {
        // Runs once per download cycle: stops the timer and unsubscribes, so later product
        // notifications no longer update progress or re-trigger completion.
        _stopwatch.Stop();
        _logger.Debug($"下载主库数据+商品数据耗时：{_stopwatch.ElapsedMilliseconds}ms");
        _ea.GetEvent<DownLoadNotifyEvent>().Unsubscribe(OnDownLoadNotifyEvent);

        //刷新 店长、排行榜、转置打印机等信息
        _ea.GetEvent<RefreshProductEvent>().Publish("退出数据同步");

        //初始化用到的数据
        Pos.Instance.LoadServerSideData();

        IPromotionService promotionService = _containerProvider.Resolve<IPromotionService>();

        // Fire-and-forget background work with three separate try blocks, so a failure in one step
        // does not skip the later ones.
        _ = Task.Run(async () =>
         {
             try
             {
                 await promotionService.UpdatePromotionAsync();
                 // The cart is refreshed after the promotions update so its items are repriced
                 // against the new promotions.
                 var shoppingCartService = _containerProvider.Resolve<ShoppingCartService>();
                 shoppingCartService.RefreshShoppingCartItem(false);
             }
             catch (Exception e)
             {
                 _logger.Error(e, "同步促销数据失败");
             }
             //AI激活码补偿，检测本地是否存在未解绑的激活信息，若存在，则尝试补偿上送
             try
             {
                 ResetAi();
                 // A non-blank stored code is only cleared once ApplyLicence returns a non-blank
                 // result, so a failed upload leaves it for the next exit.
                 string code = _dictionaryService.GetConfigValue("AiActiveCode");
                 if (!string.IsNullOrWhiteSpace(code))
                 {
                     _logger.Info("存在激活成功未上送状态的激活码，尝试重新上传");
                     _ = Task.Run(async () =>
                     {
                         var recognitionService = _containerProvider.Resolve<IAIRecognitionService>();
                         if (!string.IsNullOrWhiteSpace(await recognitionService.ApplyLicence(code)))
                         {
                             _logger.Info("AI激活码补偿上传成功，清除本地保存的激活码");
                             _dictionaryService.SaveConfig("AiActiveCode", "");
                         }

                     });
                 }
             }
             catch (Exception e)
             {
                 _logger.Error(e, "AI激活后台任务处理异常");
             }
             try
             {
                 // The version check runs only for the DraveRio app channel.
                 if (GlobalData.Instance.CurAppType == AppChannelType.DraveRio)
                 {
                     await DraveRioManager.Instance.DraveRioCheckVersion();
                 }
             }
             catch (Exception e)
             {
                 _logger.Error(e, "渠道版本检查后台任务处理异常");
             }
         });

        BarCodeSync scaleBarCodeSync = _containerProvider.Resolve<BarCodeSync>();
        // Awaited, so in CheckDataComplete the page closes only after the scale barcode sync
        // finishes.
        await scaleBarCodeSync.ScaleBarCodeSync();
    }

    /// <summary>
    /// Acts only when all three conditions hold: first login, AI enabled, and auto-start on boot.
    /// </summary>
    private void ResetAi()
    {
        if (!IsFirstLogin)
        {
            return;
        }
        if (!Global.IsAiEnabled)
        {
            return;
        }
        if (!PowerBoot.GetAutoStart())
        {
            return;
        }
        SFAIHttpHelper sFAIHttpHelper = _containerProvider.Resolve<SFAIHttpHelper>();
        sFAIHttpHelper.ResetAi("应用自启重置AI插件");
    }

    /// <summary>
    /// 设置数据库完成状态
    /// </summary>
    /// <param name="setFlag">设置标志的操作</param>
    /// <param name="logMessage">日志消息</param>
    private void SetDatabaseComplete(Action<bool> setFlag, string logMessage)
    {
        // The flag is set before the check so that whichever of the two downloads finishes last
        // sees both flags true.
        _logger.Info(logMessage);
        setFlag(true);
        CheckDataComplete();
    }

    /// <summary>
    /// 主任务数据下载完成事件处理
    /// </summary>
    private void MainDownDataComplete()
    {
        // The volatile write makes the flag visible to the thread that later runs
        // CheckDataComplete.
        SetDatabaseComplete(v => Volatile.Write(ref MainDbIsOk, v), "主库数据处理完成");
    }

    /// <summary>
    /// 商品数据下载完成事件处理
    /// </summary>
    private void ProductDownDataComplete()
    {
        // 处理商品主库数据加载完成后的逻辑
        SetDatabaseComplete(v => Volatile.Write(ref ProductDbIsOk, v), "商品库数据处理完成");

        //第一次登录POS成功了，进入收银台
        if (IsFirstLogin)
        {
            // The product retry is started fire-and-forget, and only after a first login.
            RetryUpdate();
        }
    }

    /// <summary>
    /// 检查数据是否完成加载
    /// </summary>
    private async Task CheckDataComplete()
    {
        // 只有当两个数据库都完成时才退出
        if (Volatile.Read(in MainDbIsOk) && Volatile.Read(in ProductDbIsOk))
        {
            var shouldExit = false;
            // Two completions on different threads can both pass the outer check; only the one
            // that still finds both flags true inside the lock resets them and exits.
            lock (_lock)
            {
                // 双重检查锁定模式确保只有一个线程执行退出逻辑
                if (Volatile.Read(in MainDbIsOk) && Volatile.Read(in ProductDbIsOk))
                {
                    shouldExit = true;
                    // 重置标志，防止重复处理
                    Volatile.Write(ref MainDbIsOk, false);
                    Volatile.Write(ref ProductDbIsOk, false);
                }
            }

            if (shouldExit)
            {
                _logger.Info("处理完成，退出界面");
                // 只执行一次的退出逻辑
                await ExitDataLoadAsync();

                // 在UI线程中关闭页面
                Application.Current.Dispatcher.Invoke(() =>
                {
                    //退出数据主界面，并登录进入收银台
                    ClosePage("DownData", "DownDataView", false);
                });
                _logger.Info("关闭数据加载进度条");
            }
        }
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="RegionName"></param>
    /// <param name="ViewName"></param>
    public void ClosePage(string RegionName, string ViewName, bool IsClose)
    {
        //关闭载入页面
        var view = _regionManager.Regions[RegionName].ActiveViews.FirstOrDefault(t =>
            t.ToString().SubstringFromLast(ViewName.Length) == ViewName) as UserControl;
        if (view != null)
        {
            var maskHostRegion = _regionManager.Regions["MaskHost"];
            // The view's model is given OnNavigatedFrom explicitly, with a context built on the
            // MaskHost navigation service and no URI; for this view model that runs the
            // first-login prompts.
            var model = view.DataContext as INavigationAware;
            var nc = new NavigationContext(maskHostRegion.NavigationService, null);
            model?.OnNavigatedFrom(nc);
            _regionManager.Regions[RegionName].Remove(view);
        }

        // Only the automatic close (IsClose false) announces that loading has ended; a user close
        // does not.
        if (!IsClose)
        {
            _ea.GetEvent<MainMessageEvent>().Publish(new MessageBase(MessageOpType.加载结束通知));
        }
    }


    /// <summary>
    /// 开始下载全部数据（带进度和完成回调）
    /// </summary>
    /// <param name="onDownloaded">下载完成后的回调</param>
    /// <param name="reloadServerSideData"></param>
    /// <param name="fullSync"></param>
    /// <param name="isTriggeredFromAppStartup"></param>
    private void StartDownloadAllAsync(Action onDownloaded, bool reloadServerSideData, bool fullSync, bool isTriggeredFromAppStartup)
    {
        // While a manual download is running the call returns at once and onDownloaded is never
        // invoked, so MainDbIsOk is not set by this call.
        if (DataDownloader.Instance.IsManualDownloading)
        {
            _logger.Debug("数据正在下载中，忽略本次手动");
            return;
        }

        DownloadCore(
            UpdateProgress,
            tasks =>
            {
                onDownloaded?.Invoke();
            },
            reloadServerSideData,
            fullSync,
            isTriggeredFromAppStartup);
    }

    /// <summary>
    /// 下载核心逻辑（根据配置决定是否使用批量）
    /// </summary>
    private void DownloadCore(
        Action<DownloadCallbackArgs> progressCallback,
        Action<List<Task>> onCompleted,
        bool reloadServerSideData,
        bool fullSync,
        bool isTriggeredFromAppStartup)
    {

        // Wraps onCompleted to log the elapsed time and total the Ids counts of the
        // Task<SyncResult> results; other task types and null results are skipped.
        Action<List<Task>> completed = tasks =>
        {
            _logger.Debug($"下载主库数据耗时：{_stopwatch.ElapsedMilliseconds}ms");
            var totalRecord = 0;
            foreach (var item in tasks)
            {
                var task = item as Task<SyncResult>;

                if (task != null && task.Result != null)
                {
                    totalRecord += task.Result?.Ids?.Count ?? 0;
                }
            }
            onCompleted?.Invoke(tasks);
        };
        // DataDownloader calls progressCallback, here UpdateProgress, as items finish, and calls
        // completed with the task list at the end.
        DataDownloader.Instance.StartDownloadAll(progressCallback, completed, fullSync, isTriggeredFromAppStartup);
    }

    /// <summary>
    /// 总下载的命令
    /// </summary>
    public DelegateCommand TotalDownLoadCommand => new DelegateCommand(DownloadFullAndReloadData);

    /// <summary>
    /// 增量下载的命令
    /// </summary>
    public DelegateCommand IncrementLoadCommand => new DelegateCommand(DownloadIncrementalAndReloadData);

    /// <summary>
    /// Full sync with reload of data; the command property creates a new DelegateCommand on each
    /// access.
    /// </summary>
    private async void DownloadFullAndReloadData()
    {
        //全量下载+重载数据
        await DownLoadData(true, true);
    }

    /// <summary>
    /// 下载数据
    /// </summary>
    /// <param name="reloadData">下载完成后是否重载初始化数据</param>
    /// <param name="fullSync">是否全量同步</param>
    /// <param name="isTriggeredFromAppStartup"></param>
    public async Task DownLoadData(bool reloadData = true, bool fullSync = false, bool isTriggeredFromAppStartup = false)
    {
        //初始化数据结束
        UserContextHelper.RequireOnlineLoginMode();//若是【离线登录，则抛出异常】【由调用方捕获后展示错误弹窗导航至IOC登陆界面】
        // The online-login check sits before this try so that its exception is not swallowed by
        // the catch below.
        try
        {
            // A subscription is made on each call; ExitDataLoadAsync removes it.
            Infrastructure.GlobalContainer.Resolve<IEventAggregator>().GetEvent<DownLoadNotifyEvent>().Subscribe(OnDownLoadNotifyEvent);

            Infrastructure.GlobalContainer.Resolve<IProductDownloadService>();

            //刷新进度
            DownLoadProgress = 0;

            //统计下载耗时
            _stopwatch = new Stopwatch();
            _stopwatch.Start();

            var cachedAppVersDto = _dictionaryService.GetConfigValue("FullSyncAppVersionCode");
            bool fullSyncForNewPosVerEnabled = PosInfo.AppVersionCode == 1505 && string.IsNullOrEmpty(cachedAppVersDto);//更新到当前POS版本后应该清除快递信息表完成触发一次同步，否则新版页面无法下载物流公司

            // Full-sync reset, in order: delete product data, clear server-side data in the main
            // database, and reset sync points so the download starts from scratch; the cached
            // inventory is dropped as well.
            if (fullSync || fullSyncForNewPosVerEnabled)
            {
                //重置数据
                _productDownloadService.DeleteAllData();
                _clearStoreDataService.ClearAllServerSideData();
                _syncPointService.ResetAll();

                Global.InventoryCache = null;

                if (_logger.IsDebugEnabled)
                {
                    _logger.Debug("已清除商品库的数据和主库中从后台下载的数据，并重置了同步点，准备开始全量同步");
                }

                //刷新同步状态标记
                if (fullSyncForNewPosVerEnabled)
                {
                    // Storing the version code makes fullSyncForNewPosVerEnabled false on later
                    // runs, so this automatic full sync happens only once.
                    _dictionaryService.SaveConfig("FullSyncAppVersionCode", PosInfo.AppVersionCode.ToString());
                }
            }

            // Starts the main download with MainDownDataComplete as its callback and does not wait
            // for it; that callback and the product notification together decide when the page
            // closes.
            StartDownloadAllAsync(MainDownDataComplete, false, fullSync, isTriggeredFromAppStartup);

            // This await only waits for InitAsync to be called on the thread pool; product
            // completion reaches this class through DownLoadNotifyEvent.
            await Task.Run(() =>
            {
                _productDownloadService.InitAsync();
            });

            //主库触发支付方式
            await GetPayMasterData();

            // On a first login the permission list is not fetched and no PermissionEvent is
            // published here.
            if (!IsFirstLogin)
            {
                //用户权限
                await GetPermissionData();
                _ea.GetEvent<PermissionEvent>().Publish();
            }

            //打印模版
            IPrinterModulsService printer = _containerProvider.Resolve<IPrinterModulsService>();
            printer.PrintTemplatesSynchronization();

            // Group-buy settings and merchant config load while the downloads are still running in
            // the background.
            await CouponSetting();

            await GetMerchantConfig();
        }
        catch (Exception ex)
        {
            // Errors are logged and swallowed, so callers of DownLoadData never see them.
            _logger.Error("数据下载初始化失败", ex);
        }
    }



    /// <summary>
    /// 团购配置
    /// </summary>
    /// <returns></returns>
    private async Task CouponSetting()
    {
        try
        {
            // Each successful call rebuilds LocalCouponInfo from scratch, replacing both lists
            // before filling them.
            GroupByActiveResule groupByActiveRule = await _couponService.QueryGroupByActive();
            if (groupByActiveRule != null && groupByActiveRule.Success && groupByActiveRule.ActualData != null)
            {
                GroupByActiveResp data = groupByActiveRule.ActualData;
                LocalCouponInfo.OpenStatus = data.openStatus;
                LocalCouponInfo.AuthorizationPlatform = new List<object>();
                LocalCouponInfo.CouponCompanyInfos = new List<CouponCompanyInfo>();
                // The lists are filled only when openStatus is 1 and the channel list is not
                // empty; otherwise they remain empty.
                if (data.typeChannelList?.Any() == true && LocalCouponInfo.OpenStatus == 1)
                {
                    foreach (TypeChannelListItem q in data.typeChannelList)
                    {
                        // Every channel item goes into AuthorizationPlatform, but
                        // CouponCompanyInfos holds at most one entry per channel thanks to the
                        // Exists check.
                        LocalCouponInfo.AuthorizationPlatform.Add(q);
                        //已授权团购方都应该展示在界面上
                        if (LocalCouponInfo.CouponCompanyInfos.Exists(a => (int)a.ChannelType == q.channel))
                        {
                            continue;
                        }

                        // Channels without a case appear only in AuthorizationPlatform.
                        // DisplayOrder is 1 for MeiTuan, 2 for DouYin and 3 for TaoBao.
                        switch (q.channel)
                        {
                            case (int)GroupBuyChannelType.DouYin:
                                {
                                    LocalCouponInfo.CouponCompanyInfos.Add(new CouponCompanyInfo
                                    {
                                        ChannelType = GroupBuyChannelType.DouYin,
                                        CompanyName = Shared.Language.Strings.Strings.抖音,
                                        ImageAddress = "pack://application:,,,/Cashier;component/images/Coupon/56抖音.png",
                                        Logo = FileUtil.CreateImageFromFile("pack://application:,,,/Cashier;component/images/Coupon/56抖音.png"),
                                        DisplayOrder = 2
                                    });
                                    break;
                                }
                            case 3:
                                {
                                    LocalCouponInfo.CouponCompanyInfos.Add(new CouponCompanyInfo
                                    {
                                        ChannelType = GroupBuyChannelType.TaoBao,
                                        CompanyName = Shared.Language.Strings.Strings.淘宝,
                                        ImageAddress = "pack://application:,,,/Cashier;component/OemResources/Images/Common/taobao.png",
                                        Logo = FileUtil.CreateImageFromFile("pack://application:,,,/Cashier;component/OemResources/Images/Common/taobao.png"),
                                        DisplayOrder = 3
                                    });
                                    break;
                                }
                            case (int)GroupBuyChannelType.MeiTuan:
                                {
                                    LocalCouponInfo.CouponCompanyInfos.Add(new CouponCompanyInfo
                                    {
                                        ChannelType = GroupBuyChannelType.MeiTuan,
                                        CompanyName = Shared.Language.Strings.Strings.美团,
                                        ImageAddress = "pack://application:,,,/Cashier;component/images/Coupon/56美团.png",
                                        Logo = FileUtil.CreateImageFromFile("pack://application:,,,/Cashier;component/images/Coupon/56美团.png"),
                                        DisplayOrder = 1
                                    });
                                    break;
                                }
                        }
                    }
                }

                _logger.Info("团购权限获取成功," + groupByActiveRule.ActualData.ToJson());
                // The button-sort reload is published on the UI thread after the lists are
                // complete.
                UIThreadHelper.BeginInvoke(() =>
                {
                    _ea.GetEvent<BtnSortReloadEvent>().Publish();
                });
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "获取团购权限失败 CouponSetting");
        }
    }

    /// <summary>
    /// 获取支付方式相关数据
    /// </summary>
    public async Task GetPayMasterData()
    {
        // Payment methods, permissions and merchant config are all loaded through the
        // NewLoginViewModel resolved from the container.
        var loginViewModel = _containerProvider.Resolve<NewLoginViewModel>();
        await loginViewModel.GetPayMasterList();
    }

    public async Task GetPermissionData()
    {
        var loginViewModel = _containerProvider.Resolve<NewLoginViewModel>();
        // The current user is cast with as, and its userId is passed along with the user object.
        var data = Global.UserInfo as LoginConfirmResultData;
        await loginViewModel.GetPermissionList(Global.UserInfo, data.userId, true);
    }

    /// <summary>
    /// 获取商家配置
    /// </summary>
    /// <returns></returns>
    private async Task GetMerchantConfig()
    {
        var loginViewModel = _containerProvider.Resolve<NewLoginViewModel>();
        await loginViewModel.GetMerchantConfig(true);
    }

    /// <summary>
    /// 更新进度（线程安全）
    /// </summary>
    private void UpdateProgress(DownloadCallbackArgs args)
    {
        // A null value occurs when a product notification comes before the first main callback;
        // the product progress is kept and shown on the next main callback.
        if (args == null)
        {
            return;
        }

        // Saved so that OnDownLoadNotifyEvent can recompute progress with the latest main counts.
        _args = args;   

        DispatcherInvoke(() =>
        {
            var progress = 0;

            // Example: main 30 of 60 gives 50 and product is 71, so (50+71)/2 is 60 by integer
            // division; equal counts count as 100 directly.
            progress=((args.CompletedCount == args.TotalCount ? 100 : (args.CompletedCount * 100d / args.TotalCount).ToInt()) + _productDownDataProgress) / 2;
            //新增处理流程避免”幻晃“
            if (progress==100)
            {
                // The bar stops at 99; the screen is closed by CheckDataComplete, not by reaching
                // 100.
                progress = 99;
            }
            DownLoadProgress = progress;
            var status = args.Success ? "成功" : "失败";
            var progressInfo = $"[{args.CompletedCount}/{args.TotalCount}]";
            // Multi-batch downloads add the batch index to the log line.
            var logInfo = args.IsMultiBatch
                ? $"{progressInfo}第{args.BatchIndex}批{args.DataName}下载{status}..."
                : $"{progressInfo}{args.DataName}下载{status}...";
            _logger.Info(logInfo);
        });
    }


    /// <summary>
    /// 监听 下载【商品】数据 ，触发插入【商品】数据和移动文件(服务通知发送时间, 端(主库需要的是对于Client机 的用户名))
    /// </summary>
    private async void OnDownLoadNotifyEvent((bool, int) tuple)
    {
        
        // Item2 is the product progress and Item1 marks product completion.
        _productDownDataProgress = tuple.Item2;
        UpdateProgress(_args);
        if (tuple.Item1)
        {
            // A 100 ms pause comes after the final progress update and before the product flag is
            // set.
            await Task.Delay(100);
            ProductDownDataComplete();
        }
    }

    /// <summary>
    /// 执行增量重载
    /// </summary>
    public async void DownloadIncrementalAndReloadData()
    {
        await DownLoadData();
    }

    /// <summary>
    /// Dispatcher.Invoke is synchronous, so the calling thread waits until the UI thread has run
    /// the action.
    /// </summary>
    private void DispatcherInvoke(Action action)
    {
        Application.Current.Dispatcher.Invoke(() =>
        {
            action?.Invoke();
        });
    }

    /// <summary>
    /// Runs only if the view name was recorded. If the region has an active view whose ToString
    /// contains the name, the stored element is activated; the entry is removed in either case.
    /// </summary>
    private void InspectDeactivateViews(string RegionName, string ViewName)
    {
        if (DeactivateViews.ContainsKey(ViewName))
        {
            if (_regionManager.Regions[RegionName].ActiveViews.FirstOrDefault(t => t.ToString().Contains(ViewName)) is UserControl)
            {
                _regionManager.Regions[RegionName].Activate(DeactivateViews[ViewName]);
            }
            DeactivateViews.TryRemove(ViewName, out _);
        }
    }

    /// <summary>
    /// A missing parameter reads as false with Prism's GetValue; note the lower-case "isNewShift"
    /// key.
    /// </summary>
    public async void OnNavigatedTo(NavigationContext navigationContext)
    {
        _reloadData = navigationContext.Parameters.GetValue<bool>("ReloadData");
        _fullSync = navigationContext.Parameters.GetValue<bool>("FullSync");
        _isTriggeredFromAppStartup = navigationContext.Parameters.GetValue<bool>("IsTriggeredFromAppStartup");
        IsFirstLogin = navigationContext.Parameters.GetValue<bool>("IsFirstLogin");
        _isNewShift = navigationContext.Parameters.GetValue<bool>("isNewShift");
        await DownLoadData(_reloadData, _fullSync, _isTriggeredFromAppStartup);
        // Runs after DownLoadData returns, which happens before the background downloads finish.
        InspectDeactivateViews("MaskHost", "DownDataView");
    }

    /// <summary>
    /// Returning true reuses this instance for every navigation to the view.
    /// </summary>
    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        return true;
    }

    /// <summary>
    /// The prompts run only after a first login, but _isNewShift is reset on every navigation away.
    /// </summary>
    public async void OnNavigatedFrom(NavigationContext navigationContext)
    {
        if (IsFirstLogin)
        {
            await ShowImprestOnDemand(_isNewShift);

            if (CheckAudioStatus())
            {
                NavigationParameters navigationParameters = new NavigationParameters
                {
                    { "title", Shared.Language.Strings.Strings.DeviceMuteTitle },
                    { "content", Shared.Language.Strings.Strings.MuteImpactTip },
                    { "msgType", ReminderType.Sound }
                };
                _containerProvider.Resolve<NavManager>().RequestNavigate<SoundReminderView>("MessageRegion", navigationParameters, false);
            }

            // -1 skips the check. Any other value below 500 MB, for example 320, shows the
            // reminder and also sends a warning notice.
            int driveCFreeSpace = (int)LocalInfo.GetDriveCFreeSpaceMB();
            if (driveCFreeSpace != -1 && driveCFreeSpace < 500)
            {
                NavigationParameters navigationParameters = new NavigationParameters
                {
                    { "title", "系统磁盘不足"},
                    { "content", "磁盘空间不足，请及时处理" },
                    { "msgType", ReminderType.Disk }
                };
                _containerProvider.Resolve<NavManager>().RequestNavigate<SoundReminderView>("MessageRegion", navigationParameters, false);
                _containerProvider.Resolve<IWaringNotice>().NoticeMSgAsync($"磁盘空间不足，当前系统C盘空间={driveCFreeSpace}MB,请及时处理", false);
            }

            //下载任务执行完毕，开始定时触发网络
            TriggerNetworkCheckPolicy.Instance.Start();
        }
        _isNewShift = false;
    }

    private bool CheckAudioStatus()
    {
        // The logging callback receives VolumeControlHelper's status messages while it checks
        // mute.
        return VolumeControlHelper.IsMuted(message => _logger.Info(message));
    }

    /// <summary>
    /// 展示备用金录入界面
    /// </summary>
    private async Task ShowImprestOnDemand(bool isNewShift)
    {
        try
        {
            ISysSettingService sysSettingService = _containerProvider.Resolve<ISysSettingService>();
            var serverSettingDto = await sysSettingService.GetStoreConfig();
            // The globals are updated only when the response succeeds with data; otherwise the
            // previous values remain.
            if (serverSettingDto != null && serverSettingDto.Success && serverSettingDto.Data != null)
            {
                GlobalData.Instance.IsAmountOfImprest = serverSettingDto.Data.openCashboxControl == 1;
                GlobalData.Instance.serverSetting = serverSettingDto.Data;
            }

            // Both operands are bool, so the non-short-circuit & gives the same result as &&.
            if (GlobalData.Instance.IsAmountOfImprest & isNewShift)
            {
                await Task.Delay(500);
                var updateCashBoxMoneyView = _containerProvider.Resolve<UpdateCashBoxMoneyView>();
                IPrinterModulsService printer = _containerProvider.Resolve<IPrinterModulsService>();
                // The drawer-opening action is attached before the dialog is shown.
                updateCashBoxMoneyView.Action = () =>
                {
                    //切换日结登录,打开钱箱
                    printer.OpenCash();
                };
                Toast.ShowDialogTopmostMask(updateCashBoxMoneyView);
                _logger.Info("显示备用金录入界面完毕");
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "显示备用金录入界面异常");
        }
        // Runs after the try/catch, so the statistics refresh even when showing the dialog failed.
        _containerProvider.Resolve<ShoppingCartViewModel>().UpdateStatisticsInfo();
    }

    /// <summary>
    /// Fire-and-forget: the caller does not wait for the retries.
    /// </summary>
    private async void RetryUpdate()
    {
        // 使用重试策略
        await RetryWithPolicyAsync();
    }

    //自定义重试
    private async Task RetryWithPolicyAsync()
    {
        _logger.Info("RetryWithPolicyAsync start");
        int retryCount = 0;
        IProductAdd _productAdd = _containerProvider.Resolve<IProductAdd>();
        // At most three InitAsync attempts, each after a 5-second wait, stopping early once units
        // exist. Example: count 0, InitAsync runs and retryCount becomes 1; after 5 s the count is
        // 12, so the loop breaks. After the third attempt the count is not checked again.
        while (retryCount < 3)
        {
            try
            {
                // 等待指定延迟（异步等待）
                await Task.Delay(5000);

                //更新时才会请求进来
                if (_productAdd.GetProductUnitCount() > 0)
                {
                    break;
                }

                // 执行更新操作
                await _productDownloadService.InitAsync();
                retryCount++;
            }
            catch (OperationCanceledException)
            {
                // 被取消时退出
                break;
            }

            catch (Exception ex)
            {
                // A failed attempt still counts toward the limit of three.
                _logger.Error($"重试 {retryCount + 1} 失败", ex);
                retryCount++;
            }
        }
        _logger.Info("RetryWithPolicyAsync end");
    }
    #endregion
}
