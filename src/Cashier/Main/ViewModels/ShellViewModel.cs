/*
 * Drives the main shell window. When the window loads, it is registered as the application's main
 * window, the left and top bars and the work view are navigated into their regions, and AI
 * recognition and NFC start when the sale configuration asks for them. Other code calls it to open
 * overlays, second and third pages and the AI panel, and to clear regions again, all through the
 * shared region manager or NavManager. Through the event aggregator it listens for unload,
 * permission and hide-navigation events and republishes scanned barcodes as ScanBarCodeEvent.
 * Permission decides whether the home view is shown.
 */
using Cashier.Core.Event;
using Cashier.Interfaces.AIR;
using Cashier.Main.Mask;
using Cashier.Main.Views;
using Cashier.Main.Views.NavigationBar;
using Cashier.UI.Manage;
using Infrastructure.Enums;
using OEM.Themes.Resources.Strings;
using Prism.Ioc;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Global;
using Cashier.Common.Event;
using Cashier.Common;
using Cashier.Common.Enums;
using Prism.Regions;
using Cashier.Common.Model;
using Cashier.Main.ViewModels.NFC;
using Cashier.Common.Global;
using Cashier.Service.Sys.Setting;
using Scales.Share.Interface;
using Cashier.Infrastructure.Model;
using Prism.Commands;
using Prism.Events;
using Cashier.UI.Controls;
using Product.Core.Events;
using WPFLocalizeExtension.Engine;
using NLog;

namespace Cashier.Main.ViewModels
{
    public class ShellViewModel : MiveDorViewModelBase
    {
        // 定义静态logger字段，类级别日志记录器
        private static readonly Logger s_logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Initialised in OnLoaded, and only for the SuperMarket business version with the AI
        /// setting shown.
        /// </summary>
        private readonly IAIRecognitionService _aiRecogn;
        /// <summary>
        /// 首页显示控制
        /// </summary>
        private bool _isVisibility;
        /// <summary>
        /// Changed only by Permission.
        /// </summary>
        public bool IsVisibility
        {
            get => _isVisibility;
            set
            {
                if (_isVisibility == value)
                    return;
                _isVisibility = value;
                OnPropertyChanged(nameof(IsVisibility));
            }
        }
        private System.Windows.Visibility _leftNavVisibility;
        private BitmapImage _aiThumbImage;

        public BitmapImage AIThumbImage
        {
            get => _aiThumbImage;
            set
            {
                if (Equals(_aiThumbImage, value))
                    return;
                SetProperty(ref _aiThumbImage, value);
            }
        }
        public string Title
        {
            get => _title;
            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal))
                    return;
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// Set once in OnLoaded from the window passed to LoadedCmd.
        /// </summary>
        public Window mainWindow
        {
            get => _mainWindow;
            set
            {
                if (Equals(_mainWindow, value))
                    return;
                _mainWindow = value;
                OnPropertyChanged(nameof(mainWindow));
            }
        }
        public Visibility LeftNavVisibility
        {
            get => _leftNavVisibility;
            set
            {
                if (_leftNavVisibility == value)
                    return;
                SetProperty(ref _leftNavVisibility, value);
            }
        }
        private Thickness _leftMargin;
        private string _title;
        private Window _mainWindow;
        private string _secondDateTimeTxt;

        /// <summary>
        /// 88 while the left navigation bar is visible and 8 while it is collapsed; set together
        /// with LeftNavVisibility in OnLoaded and OnHideMenu.
        /// </summary>
        public Thickness LeftMargin
        {
            get => _leftMargin;
            set
            {
                if (_leftMargin == value)
                    return;
                _leftMargin = value;
                OnPropertyChanged(nameof(LeftMargin));
            }
        }

        public string SecondDateTimeTxt
        {
            get => _secondDateTimeTxt;
            set
            {
                if (string.Equals(_secondDateTimeTxt, value, System.StringComparison.Ordinal))
                    return;
                SetProperty(ref _secondDateTimeTxt, value);
            }
        }

        private readonly IContainerProvider _containerProvider;
        private readonly IEventAggregator _eventAggregator;
        private DelegateCommand _subTitleBarCloseCommand;
        private readonly NavManager _navManager;
        public DelegateCommand SubTitleBarCloseCommand
        {
            get => _subTitleBarCloseCommand;
            set
            {
                if (Equals(_subTitleBarCloseCommand, value))
                    return;
                _subTitleBarCloseCommand = value;
                OnPropertyChanged(nameof(SubTitleBarCloseCommand));
            }
        }
        /// <summary>
        /// Runs OnLoaded with the window itself as the parameter; all startup wiring hangs off this
        /// command.
        /// </summary>
        public DelegateCommand<Window> LoadedCmd { get; }

        public ICommand ScanCommand => scanCommand ??= new DelegateCommand<string>(Scan);
        private DelegateCommand<string> scanCommand;

        /// <summary>
        /// Created directly; OnLoaded uses it to read the sale configuration.
        /// </summary>
        private readonly Cashier.Service.Sys.Setting.PosSettingService _posSettingService = new();

        /// <summary>
        /// The unload and permission subscriptions are made here, so they are active before the
        /// window loads; the hide-navigation subscription waits until OnLoaded. MainVis starts
        /// true, and the AI thumbnail is chosen for the current culture.
        /// </summary>
        public ShellViewModel(IContainerProvider provider, IRegionManager regionManager, IEventAggregator eaAggregator, NavManager navManager, IAIRecognitionService aiRecogn)
            : base(regionManager)
        {
            MainVis = true;
            Title = Strings.TitleMain;
            _containerProvider = provider;
            _eventAggregator = eaAggregator;
            _navManager = navManager;
            LoadedCmd = new DelegateCommand<Window>(OnLoaded);
            _aiRecogn = aiRecogn;
            _eventAggregator.GetEvent<UnLoadSubContentEvent>().Subscribe(CloseSubContent);
            _eventAggregator.GetEvent<PermissionEvent>().Subscribe(Permission);
            UpdateAIThumbImage();
        }

        /// <summary>
        /// Returns without change when the global permission check is off or the app channel is
        /// LWPos. Otherwise the home view shows only when the menu authority list exists and is
        /// empty. An empty list gives true and a list with any entry gives false. A null list also
        /// gives false, because the null-conditional Count is null and never equals 0.
        /// </summary>
        private void Permission()
        {
            //权限验证全局开关
            if (PermissionsManager.Instance.IsPermissionCheckDisabled())
            {
                return;
            }
            // 工牌登录
            if (GlobalData.Instance.CurAppType == AppChannelType.LWPos)
            {
                return;
            }
            IsVisibility = Global.CurMenuAuths?.Count == 0;
        }

        /// <summary>
        /// Skipped for mobile logins, which leaves AIThumbImage null. Otherwise the image is picked
        /// from the current UI culture and loaded as a pack resource from the Cashier assembly. If
        /// that load throws, the failure is written to the console and AI.png is loaded instead.
        /// </summary>
        private void UpdateAIThumbImage()
        {
            // 如果是手机端登录（CurAppType == AppChannelType.Mobile），则不显示AI缩略图
            if (GlobalData.Instance.CurAppType == AppChannelType.Mobile)
            {
                return;
            }
            var cultureName = LocalizeDictionary.CurrentCulture.Name;
            var imageName = GetAIThumbImageName(cultureName);
            try
            {
                // 通过pack URL直接访问资源
                var imageUri = $"pack://application:,,,/Cashier;component/Images/AI/{imageName}";
                AIThumbImage = new BitmapImage(new Uri(imageUri));
            }
            catch (Exception ex)
            {
                // 在异常情况下可以记录日志或设置默认图片
                Console.WriteLine($"Failed to load AI thumb image for culture {cultureName}: {ex.Message}");
                // 设置默认图片
                var defaultImageUri = "pack://application:,,,/Cashier;component/Images/AI/AI.png";
                AIThumbImage = new BitmapImage(new Uri(defaultImageUri));
            }
        }

        /// <summary>
        /// Matches the whole culture name exactly: "en" gives AI_en.png, but "en-US" matches no
        /// case and falls back to AI.png, just as zh-CN and zh-HK do.
        /// </summary>
        private string GetAIThumbImageName(string cultureName)
        {
            return cultureName switch
            {
                "zh-CN" => "AI.png",
                "zh-HK" => "AI.png",      // 繁体使用原图
                "en" => "AI_en.png",      // 英文使用专门的英文图片
                "ms-MY" => "AI_ms_MY.png",
                "id" => "AI_id.png",
                _ => "AI.png" // 默认使用中文图标
            };
        }

        /// <summary>
        /// Registers the window with WindowManager and as Application.Current.MainWindow, records
        /// its current height and width in ShareData, and then requests the left and top bars. The
        /// hide-navigation subscription starts here, so OnHideMenu cannot run before the layout
        /// exists. Because the method awaits AI initialisation, NFC startup and Permission run only
        /// after that await completes.
        /// </summary>
        private async void OnLoaded(Window win)
        {
            mainWindow = win;
            WindowManager.SetMainWindow(mainWindow);
            Application.Current.MainWindow = mainWindow;
            ShareData.ScreenHeight = mainWindow.Height;
            ShareData.ScreenWidth = mainWindow.Width;
            _regionManager.RequestNavigate("MainLeftRegion", (nameof(MainLeftBar)));
            _regionManager.RequestNavigate("MianTopRegion", nameof(MainTopBar));
            _eventAggregator.GetEvent<HideLeftNavMessageEvent>().Subscribe(OnHideMenu);

            LeftNavVisibility = Visibility.Visible;
            // 设置LibLeftBar位置
            LeftMargin = new Thickness(88, 0, 0, 0);

            // The SuperMarket version opens FreshWeightView and, when ShowAiSetting is on,
            // initialises AI with the configured vendor's enum name. Both outcomes are logged at
            // warning level and startup continues either way. Every other version opens
            // SupermarketView.
            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.SuperMarket)
            {
                _navManager.RequestNavigate<FreshWeightView>("MainWorkRegion");
                var config = _posSettingService.GetSaleConfig(_containerProvider.Resolve<IScaleConfigService>());
                if (config.ShowAiSetting)
                {
                    // 初始化AI
                    if (await _aiRecogn.InitializeAsync(Pos.Instance.Data.AiRecognizeSetting.Vendor.ToString()))
                    {
                        _logger.Warn("AI初始化成功");
                    }
                    else
                    {
                        _logger.Warn("AI初始化失败");
                    }
                }
            }
            else
            {
                _navManager.RequestNavigate<Cashier.Main.Views.SupermarketView>("MainWorkRegion");
            }
            // NFC starts only when the sale configuration enables it and GlobalNfc does not yet
            // report Initialized, so a repeated load does not start it twice.
            if (GlobalObject.SaleConfig.IsNFC)
            {
                if (NfcStatus.Initialized != GlobalNfc.NfcStatus)
                {
                    //启动服务
                    NFCHandle nFCHandle = new(_containerProvider);
                    nFCHandle.LoginLoadNFC();
                }
            }
            // Runs last, after all navigation requests, so the home view visibility is applied
            // once startup is done.
            Permission();
        }



        /// <summary>
        /// 隐藏或者显示菜单
        /// </summary>
        /// <param name="messageBase"></param>
        private void OnHideMenu(MessageBase messageBase)
        {
            // Acts only on HideLeftNav with exactly one parameter, which must be a bool.
            // True hides the nav and narrows the margin to 8; false shows the nav with 88.
            if (messageBase.OpType == MessageOpType.HideLeftNav)
            {
                if (messageBase.Params.Length == 1)
                {
                    bool isHide = (bool)messageBase.Params[0];
                    if (isHide)
                    {
                        LeftNavVisibility = Visibility.Collapsed;
                        // 设置LibLeftBar位置
                        LeftMargin = new Thickness(8, 0, 0, 0);
                    }
                    else
                    {
                        LeftNavVisibility = Visibility.Visible;
                        // 设置LibLeftBar位置
                        LeftMargin = new Thickness(88, 0, 0, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Empties MaskHost, OverlayRegion and OverlayWithTitleRegion, then publishes
        /// BackToHomePage on MainMessageEvent. This parameterless overload is the one the
        /// constructor subscribes to UnLoadSubContentEvent.
        /// </summary>
        public void CloseSubContent()
        {
            _regionManager.Regions["MaskHost"].RemoveAll();
            _regionManager.Regions["OverlayRegion"].RemoveAll();
            _regionManager.Regions["OverlayWithTitleRegion"].RemoveAll();
            _eventAggregator.GetEvent<MainMessageEvent>().Publish(new MessageBase(MessageOpType.BackToHomePage));
        }

        /// <summary>
        /// Empties ThirdRegion, where LoadThirdPage places ThirdPageView.
        /// </summary>
        public void CloseThridPage()
        {
            _regionManager.Regions["ThirdRegion"].RemoveAll();
        }

        /// <summary>
        /// Before the named region is emptied, its first active view gets OnNavigatedFrom when its
        /// DataContext implements INavigationAware, so the page can run its leave logic; the
        /// context passed carries a null Uri. An active view that is not a FrameworkElement is only
        /// logged with its type name. An empty region is cleared with no callback.
        /// </summary>
        public void CloseSubContent(string regionName)
        {
            if (s_logger.IsTraceEnabled)
            {
                s_logger.Trace("关闭SubContent");
            }
            var region = _regionManager.Regions[regionName];
            var activeView = region.ActiveViews.FirstOrDefault();
            if (activeView != null)
            {
                var navigationContext = new NavigationContext(region.NavigationService, null);
                // 激活视图
                if (activeView is FrameworkElement activeViewElement)
                {
                    if (activeViewElement.DataContext is INavigationAware navigationAware)
                    {
                        navigationAware.OnNavigatedFrom(navigationContext);
                    }
                }
                else
                {
                    s_logger.Warn($"activeView类型错误：Type: {activeView.GetType().Name}");
                }
            }
            _regionManager.Regions[regionName].RemoveAll();
        }

        /// <summary>
        /// 加载子页面
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="regionName">区域名称</param>
        [Obsolete("LoadSubContent已过时，改为NavManager管理器")]
        public void LoadSubContent(FrameworkElement obj, string regionName)
        {
            if (obj == null)
            {
                return;
            }

            #region 将处理放到此处，导航组件不再处理注册相关：

            // 注册View
            var typeName = obj.GetType().Name;
            // The view's type is registered under its class name only once and the instance each
            // time, and navigation then uses that name. Two views of the same class therefore
            // share one navigation name.
            if (!GlobalContainer.ContainerRegistry.IsRegistered(obj.GetType(), typeName))
            {
                GlobalContainer.ContainerRegistry.Register(obj.GetType(), typeName);
            }

            // 注册View到全局对象容器
            GlobalContainer.RegisterInstance(obj);

            #endregion

            _regionManager.RequestNavigate(regionName, typeName);
        }

        /// <summary>
        /// 加载子页面
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="title">标题</param>
        public void LoadSecondPage(FrameworkElement obj, string title)
        {
            // The title frame goes into OverlayRegion first, then the content into
            // SecondWorkRegion, both through LoadSubContent.
            var second = _containerProvider.Resolve<SecondPageView>();
            second.SecondTitle = title;
            LoadSubContent(second, "OverlayRegion");
            LoadSubContent(obj, "SecondWorkRegion");
        }

        /// <summary>
        /// Same frame as above, but the content is navigated by typeof(T).Name with the given
        /// parameters, so T must be registered for navigation under its class name.
        /// </summary>
        public void LoadSecondPage<T>(string title, NavigationParameters parameters) where T : class
        {
            var second = _containerProvider.Resolve<SecondPageView>();
            second.SecondTitle = title;
            LoadSubContent(second, "OverlayRegion"); ;
            _regionManager.RequestNavigate("SecondWorkRegion", typeof(T).Name, parameters);
        }

        /// <summary>
        /// Third-level counterpart: ThirdPageView with the title goes into ThirdRegion, and T is
        /// navigated into ThirdWorkRegion under its class name.
        /// </summary>
        public void LoadThirdPage<T>(string title, NavigationParameters parameters) where T : class
        {
            var third = _containerProvider.Resolve<ThirdPageView>();
            third.SecondTitle = title;
            LoadSubContent(third, "ThirdRegion");
            _regionManager.RequestNavigate("ThirdWorkRegion", typeof(T).Name, parameters);
        }
        
        /// <summary>
        /// 导航回退
        /// </summary>
        /// <param name="regionName"></param>
        public void NavigateGoBack(string regionName)
        {
            // Goes back one entry in the region's navigation journal; with no earlier entry,
            // nothing happens.
            var region = _regionManager.Regions[regionName];
            var journal = region.NavigationService.Journal;
            if (journal.CanGoBack)
            {
                journal.GoBack();
            }
        }

        public void LoadLoginStoreInfo(LoginResultModel result, PosStoreInfo storeInfo)
        {
        }

        /// <summary>
        /// The close callback and the margin reach AIVIew under the keys "CloseAI" and "Margin", so
        /// the view must read those exact keys.
        /// </summary>
        public void OpenAI(Action closeAI, Thickness margin)
        {
            var parameters = new NavigationParameters();
            parameters.Add("CloseAI", closeAI);
            parameters.Add("Margin", margin);
            _navManager.RequestNavigate<Cashier.Main.Views.AIHelper.AIVIew>("AiRegion", parameters);
        }

        /// <summary>
        /// A barcode from the shell's scan binding is logged and republished on ScanBarCodeEvent
        /// for whichever page has subscribed.
        /// </summary>
        private void Scan(string str)
        {
            _logger.Info("主窗体收到条码:" + str);
            _eventAggregator.GetEvent<ScanBarCodeEvent>().Publish(str);
        }

        private bool mainVis;
        /// <summary>
        /// Set true in the constructor; no other code in this class changes it.
        /// </summary>
        public bool MainVis
        {
            get => mainVis;
            set
            {
                if (mainVis == value)
                    return;
                SetProperty(ref mainVis, value);
            }
        }
    }
}
