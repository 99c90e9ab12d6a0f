/*
 * Pos is a process-wide singleton that drives the cashier's life cycle: start-up, loading data
 * after login, logging out and exit. Init must run first, because the lazy view-model properties
 * and most steps resolve their objects through the stored container. Start swaps in the theme
 * dictionary, applies the saved culture and reads the sale settings needed by the main window.
 * After login, LoadData loads local settings and starts the MQTT, order-upload and change-tracking
 * services, while LoadServerSideData fetches cloud settings in the background and loads store
 * data. LogOut and Exit both pass through ExitCore, which stops the scale and MQTT services before
 * logging the user out.
 */
using Cashier.BusinessProcess.MqttEvent;
using Cashier.Business.DataChanging;
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Util;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Helper;
using Cashier.Infrastructure.KeyBoard;
using Cashier.Infrastructure.Invocation;
using Cashier.Infrastructure.Model;
using Cashier.Main.Business.Order;
using Cashier.Main.ViewModels;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.Views;
using Cashier.Model.Context;
using Cashier.Model.DbEntity;
using Cashier.Model.RequestParam.Pay;
using Cashier.Model.Sys.Setting;
using Cashier.Service.ServerApi.Model.Store;
using Printer.Main.Models.Http.Template.Response;
using Cashier.Service.Store;
using Cashier.Service.Sys;
using Cashier.Service.Sys.Setting;
using HardwareDevice.BarcodeScale;
using Infrastructure.Enums;
using Member.Share.Event;
using NLog;
using Product.Core.Interfaces;
using Scales.Share.Interface;
using Cashier.Core.Interface;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Printer.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Cashier.Data.DAL;
using HardwareDevice.EleScale;
using WPFLocalizeExtension.Engine;
using Cashier.Interfaces;
using Shared.Util;
using Formatting = Newtonsoft.Json.Formatting;
using Shared.Services.Service.Speech;
using TKeyboard.Share;

namespace Cashier.Main
{
    /// <summary>
    /// The constructor is private and the only instance is created by the static field initializer,
    /// so every caller shares the state held here through Instance.
    /// </summary>
    public class Pos
    {
        /// <summary>
        /// 微信移动支付授权信息
        /// </summary>
        public MobilePayAuthResult WX_PayAuthInfo { get; set; }
        /// <summary>
        /// 支付宝移动支付授权信息
        /// </summary>
        public MobilePayAuthResult ZFB_PayAuthInfo { get; set; }

        #region 运行时状态属性
        /// <summary>
        /// Stays null until Init runs; the lazy view-model getters, LogOut, LoadData and
        /// StartServices all dereference it.
        /// </summary>
        private IContainerProvider _containerProvider;
        /// <summary>
        /// Set by the start (App.CreateShell) before LoadData or Exit runs; StartServices and
        /// StopServices dereference it.
        /// </summary>
        public static MqttEventManager MqttEventManager;
        private ShellViewModel _shellViewModel;
        private NewLoginViewModel _pwdLoginViewModel;
        private SettingViewModel _settingViewModel;
        public ShellViewModel ShellViewModel
        {
            // Resolves on first read and caches the result, so later reads return that same
            // instance even if the container would hand out a new one; the setter replaces the
            // cached object.
            get => _shellViewModel ?? (_shellViewModel = _containerProvider.Resolve<ShellViewModel>());
            set => _shellViewModel = value;
        }

        public NewLoginViewModel NewLoginViewModel
        {
            get => _pwdLoginViewModel ?? (_pwdLoginViewModel = _containerProvider.Resolve<NewLoginViewModel>());
            set => _pwdLoginViewModel = value;
        }

        public SettingViewModel SettingViewModel
        {
            get => _settingViewModel ?? (_settingViewModel = _containerProvider.Resolve<SettingViewModel>());
            set => _settingViewModel = value;
        }
        #endregion

        #region 数据状态属性

        /// <summary>
        /// These services are created directly with new rather than resolved from the container, so
        /// they exist before Init is called.
        /// </summary>
        private readonly SystemSettingService _systemSettingService = new SystemSettingService();
        private readonly PosSettingService _posSettingService = new PosSettingService();
        private readonly ProductSettingService _productSettingService = new ProductSettingService();
        /// <summary>
        /// Filled in by LoadMainWindowRequiredConfig and by the background work in
        /// LoadCloudSystemSettings; until then its members may be null.
        /// </summary>
        public DataBag Data { get; private set; }

        private Pos()
        {
            Data = new DataBag();
        }

        #endregion

        static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Both caches are written only by LoadCloudSystemSettings, on a thread-pool thread.
        /// </summary>
        private List<SystemSetting> _allSystemSettings = null;
        private Dictionary<string, string> _allSettingDictionary = null;
        /// <summary>
        /// Static initializers run in textual order, so _logger is already set when this instance
        /// is built.
        /// </summary>
        private static readonly Pos _instance = new Pos();

        #region 配置属性
        public ProductConfig ProductConfig
        {
            get
            {
                // Before the cloud settings arrive, Data.ProductConfig is null and the getter
                // returns a fresh object sorted by CreateTimeDesc without storing it. When
                // settings have loaded but have no sort value, the sort type is
                // ProductSortType.DEFAULT instead.
                var config = Data.ProductConfig;
                if (config == null)
                {
                    config = new ProductConfig()
                    {
                        SortType = ProductSortType.CreateTimeDesc
                    };
                }

                return config;
            }
        }

        #endregion
        #region 公共方法
        /// <summary>
        /// 获取单例对象
        /// </summary>
        public static Pos Instance { get => _instance; }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="container"></param>
        public void Init(IContainerProvider container)
        {
            // The container is stored first so later steps can resolve through it. The device IP
            // is the first IPv4 address found for the host name, or null if the host has none.
            _containerProvider = container;
            // 本机设备信息与程序版本：登录、登出、激活等请求上送
            Global.DeviceInfo = new DeviceInfo
            {
                DeviceId = ManagementHelper.GetDeviceId(),
                Ip = System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName()).FirstOrDefault(o => o.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)?.ToString()
            };
            PosInfo.Version = typeof(Pos).Assembly.GetName().Version;
        }
        /// <summary>
        /// 启动收银机
        /// </summary>
        public void Start()
        {
            // The steps run in order: theme resources, then culture, then the required settings.
            // The first exception skips the remaining steps and is passed to the handler instead
            // of ending the process.
            try
            {
                LoadResources();

                InitLangueInfo();

                InitMainWindow();
            }
            catch (Exception ex)
            {
                ExceptionHandler.Handle(ex, "应用启动过程出错");
            }

        }

        public void InitMainWindow()
        {
            LoadMainWindowRequiredConfig();

            Stopwatch sw = new Stopwatch();
            sw.Start();
            sw.Stop();
            _logger.Info($"初始化主窗体耗时：{sw.ElapsedMilliseconds}ms");
        }

        public void InitLangueInfo()
        {
            try
            {
                var userService = new UserService();
                var langSet = userService.GetLangSet();
                // An empty saved language falls back to the language the operating system was
                // installed with; for example, a system installed as "zh-CN" yields that name.
                if (string.IsNullOrEmpty(langSet))
                {
                    langSet = CultureInfo.InstalledUICulture.Name;
                }
                // An unknown culture name throws here, before any thread culture is changed.
                CultureInfo firstCulture = new CultureInfo(langSet);

                Thread.CurrentThread.CurrentCulture = firstCulture;
                Thread.CurrentThread.CurrentUICulture = firstCulture;
                CultureInfo.DefaultThreadCurrentCulture = firstCulture; //后来新增的线程会用上这里的文化信息    
                CultureInfo.DefaultThreadCurrentUICulture = firstCulture;
                // The localization dictionary is switched only if its singleton exists.
                if (LocalizeDictionary.Instance != null)
                {
                    LocalizeDictionary.Instance.Culture = firstCulture;
                }
                //强制wpf覆盖默认的spec，指定lang值
                FrameworkElement.LanguageProperty.OverrideMetadata(
                    typeof(FrameworkElement),
                    new FrameworkPropertyMetadata(
                        System.Windows.Markup.XmlLanguage.GetLanguage(firstCulture.IetfLanguageTag)));
            }
            catch (Exception ex)
            {
                // Every failure is only logged, including an unknown culture name or a second
                // metadata override for FrameworkElement in the same process. Steps that had
                // already run keep their effect.
                _logger.Error("设置文化失败: " + ex.Message);
            }
        }

        /// <summary>
        /// 退出收银机
        /// </summary>
        public void Exit()
        {
            try
            {
                _logger.Info("POS正在退出...");
                // The false argument marks a full exit rather than a logout when the login view
                // model logs out.
                ExitCore(false);
                _logger.Info("POS已退出");
            }
            catch (Exception ex)
            {
                ExceptionHandler.Handle(ex, "退出系统出错");
            }
            finally
            {
                // Shutdown sits in finally, so the application closes even if stopping services or
                // logging out throws.
                Application.Current.Shutdown();
            }
        }

        #region Pos过程

        /// <summary>
        /// 关闭各种服务
        /// </summary>
        private void StopServices()
        {
            // MqttEventManager is static and must already be set, or this call throws after the
            // scale has stopped.
            ScaleManager.Instance.Stop();
            MqttEventManager.Exit();
        }

        /// <summary>
        /// 退出Pos
        /// </summary>
        /// <param name="isLoginOut"></param>
        private void ExitCore(bool isLoginOut = false)
        {
            StopServices();
            // Reading NewLoginViewModel resolves it from the container if no earlier code has done
            // so.
            NewLoginViewModel.PosLoginOut(isLoginOut);
        }

        /// <summary>
        /// 退出登录
        /// </summary>
        public void LogOut(Window window)
        {
            // There is no catch block: an exception goes back to the caller, but the finally block
            // still brings up the login view.
            try
            {
                _logger.Info("准备退出登录...");
                // Resets the theme colour before the login screen is shown.
                ResourceUtil.SetOemThemes("#232A4A");
                _containerProvider.Resolve<ShoppingCartViewModel>().ClearPlatReal("登出");
                // Publishing the member logout event lets subscribers drop the current member
                // along with the cleared cart.
                _containerProvider.Resolve<IEventAggregator>().GetEvent<OnMemberLogOutEvent>().Publish();
                PreviousOrderServer.Instance.PreOrder = null;

                // The window is hidden before services stop, so it no longer shows while shutdown
                // work runs.
                window.Hide();
                ExitCore(true);
                // The logout flag is saved only after ExitCore completes without error.
                new UserService().SaveIsLoginOut(true);
                _logger.Info("已退出登录");
            }
            finally
            {
                // Window and view work is sent to the UI thread through the dispatcher.
                InvocationHelper.DispatchInUiThread(() =>
                {
                    // Hides the window again in case the try block failed before reaching its own
                    // Hide call.
                    if (window != null && window.Visibility == Visibility.Visible)
                    {
                        window.Hide();
                    }

                    var loginView = _containerProvider.Resolve<NewLoginView>();
                    // The login view model is re-initialised before the view is shown, so it does
                    // not display state left from the session that just ended.
                    NewLoginViewModel.Init();
                    loginView.Show();
                });
            }
        }

        #endregion


        /// <summary>
        /// 读取收银机启动必须参数
        /// </summary>
        public void LoadMainWindowRequiredConfig()
        {
            // The product display settings and the sale settings are wrapped separately, each with
            // its own error message.
            InvocationHelper.ExecuteSuppressing(() =>
            {
                Data.ProductShowInfo = _productSettingService.GetProductShowInfo();
                // The same object is also placed in ShareData, so other modules read what Data
                // holds.
                ShareData.ProductShowInfo = Data.ProductShowInfo;
            }, "加载商品显示设置出错");


            //读取通用设置
            InvocationHelper.ExecuteSuppressing(() =>
            {
                //收银参数设置
                GlobalObject.SaleConfig = _posSettingService.GetSaleConfig(_containerProvider.Resolve<IScaleConfigService>());
                Global.IsAutoAcceptOrderPrint = _posSettingService.GetIsAutoAcceptOrderPrint();
                Global.IsAutoPrintSharePay = _posSettingService.GetIsAutoPrintSharePay();
                Global.IsAutoPrintPaymentCode = _posSettingService.GetIsAutoPrintPaymentCode();

                //设置音量
                Global.Volume = GlobalObject.SaleConfig.Volume;
                SoundUtil.Volume = GlobalObject.SaleConfig.Volume;


                //是否在线或离线
                GlobalData.Instance.IsOnline = !GlobalObject.SaleConfig.IsOfflineMode;
                _logger.Info("初始化：IsOnline：" + GlobalData.Instance.IsOnline.ToString());

                // Only the exact string "1" takes the first branch; any other value, including
                // null, takes the physical-keyboard branch.
                var IsKeyboardEnabled = GlobalObject.SaleConfig.KeyboardMode == "1";//为1使用触屏模式
                if (IsKeyboardEnabled)
                {
                    KeyBoardHelper.SetTouchKeyBoardDisabled();
                    _logger.Info("读取：触屏模式");
                }
                else
                {
                    KeyBoardHelper.SetTouchKeyBoardEnabled();
                    _logger.Info("读取：物理键盘");
                }
                // The keyboard flag is set after the helper call in either branch, so it always
                // matches the branch taken.
                KeyBoardSettings.Instance.IsKeyboardEnabled = IsKeyboardEnabled;
            }, "加载收银参数出错");

        }

        /// <summary>
        /// 加载ResourceDictionary
        /// </summary>
        private void LoadResources()
        {
            // The list of merged dictionaries is built only when trace logging is on, so the loop
            // costs nothing otherwise.
            if (_logger.IsTraceEnabled)
            {
                StringBuilder stb = new StringBuilder();
                stb.AppendLine("已加载的ResourceDictionary列表:");
                foreach (ResourceDictionary rd in Application.Current.Resources.MergedDictionaries)
                {
                    stb.AppendLine($"资源地址：{rd.Source}, 条目数：{rd.Count}");
                }
                _logger.Trace(stb);
            }
            // This assumes at least one merged dictionary exists; with none, RemoveAt throws and
            // Start's handler catches it. The theme dictionary for the current resource sign is
            // then inserted back at index 0, so the first slot always holds the active theme, and
            // calling this again replaces it.
            Application.Current.Resources.MergedDictionaries.RemoveAt(0);//删除第一项语言包，才能读取新的语言包

            //用请求的OEM名称，加载主题资源文件
            var logoResource = (ResourceDictionary)Application.LoadComponent(new Uri($"/Cashier;component/Themes/{PosInfo.AppResourceSign}LogoResource.xaml", UriKind.Relative));


            //插入logo和主题资源文件
            Application.Current.Resources.MergedDictionaries.Insert(0, logoResource);
        }

        /// <summary>
        /// The two lookups are independent: if the store call fails, the QR-code binding still
        /// loads.
        /// </summary>
        public void LoadStoreInfo()
        {
            StoreService storeService = new StoreService();
            try
            {
                var storeInfo = storeService.GetStoreById();
                Global.StoreMobile = storeInfo?.Mobile;
                Global.StoreAddress = storeInfo?.Address;

            }
            catch (Exception ex)
            {
                ExceptionHandler.Handle(ex, "加载门店信息出错");
            }

            try
            {
                EntityBaseDAL<dictionary_table> bll = new EntityBaseDAL<dictionary_table>();
                // A fixed query with no parameters that reads the single value row stored under
                // the key QrcodeBind.
                string sql = "select value from dictionary_table where key='QrcodeBind'";
                var dicInfo = bll.GetBySql(sql, null);
                if (dicInfo != null)
                {
                    // When the row exists, its mobile and address replace the values from the
                    // store call, even if they are null. For example, a binding without a Mobile
                    // field clears the StoreMobile value set above.
                    var qrcodeInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<QrcodeBind>(dicInfo.Value);
                    Global.ShuffleCode = qrcodeInfo?.ShuffleCode;
                    Global.StoreMobile = qrcodeInfo?.Mobile;
                    Global.StoreAddress = qrcodeInfo?.Address;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.Handle(ex, "加载门店二维码信息出错");
            }

        }

        public void LoadData(UserInfo loginResult)
        {
            try
            {
                _logger.Info("开始加载数据与启动服务");
                // Clears both mobile-pay authorization results, so none from an earlier session
                // remain.
                WX_PayAuthInfo = null;
                ZFB_PayAuthInfo = null;
                GlobalData.Instance.CanQuerStatus = true;
                //加载本地数据
                LoadLocalData();
                // A delegate is stored rather than a value, so readers get the shift log that is
                // current when they call it.
                ShareData.ShiftGetter = () => ShiftViewModel.PosShiftLog;
                try
                {
                    // _instance is the same object as this; the barcode-scale rules have their own
                    // try block, so a failure there is logged without affecting anything loaded
                    // before it.
                    BarcodeScaleManager.Instance.ScaleRules = _instance._containerProvider.Resolve<IBarcodeScaleService>().GetBarCodeScaleRule();
                    if (BarcodeScaleManager.Instance.ScaleRules != null)
                    {
                        _logger.Info("条码秤规则加载完毕=" + BarcodeScaleManager.Instance.ScaleRules.ToJson());
                    }
                    else
                    {
                        _logger.Warn("未配置条码秤规则");
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "加载条码秤出错");
                }
                _logger.Info("全部数据加载完毕");
            }
            catch (Exception ex)
            {
                ExceptionHandler.Handle(ex, "加载数据过程出错");
            }
        }

        /// <summary>
        /// The loading steps run in sequence, and any exception skips the rest, including
        /// StartServices. The error is only logged here, so LoadData's outer handler never sees it.
        /// </summary>
        private void LoadLocalData()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            try
            {
                _logger.Info("开始加载本地数据与启动服务");

                //本地保存的支付方式（离线时不下载，也能收款）
                GlobalData.Instance.AllPayMasterList = new PayConfigService().GetAllPayMasterList();
                _logger.Info("支付方式加载完毕");

                //初始化购物车数据
                _containerProvider.Resolve<ShoppingCartViewModel>().Init();
                _logger.Info("收银主界面数据（小票打印机开关、电子秤等）加载完毕");

                //加载钱箱设置
                SettingViewModel.QueryCashBoxConfig();
                _logger.Info("钱箱设置加载完毕");

                //客显设置
                SettingViewModel.QueryCustomerShow();
                _logger.Info("客显设置加载完毕");

                //快捷键设置
                _containerProvider.Resolve<MiveDorSetHotKeyViewModel>().LoadHotkey();
                _logger.Info("快捷键设置加载完毕");

                // Services start last, after the cart, cash-box, customer-display and hotkey
                // settings have loaded.
                StartServices();
                sw.Stop();
                _logger.Info($"加载本地数据与启用服务完毕，耗时：{sw.ElapsedMilliseconds}ms");
            }
            catch (Exception ex)
            {
                sw.Stop();
                _logger.Error(ex, $"加载本地数据与启用服务出错，耗时：{sw.ElapsedMilliseconds}ms");
            }
        }
        /// <summary>
        /// The method is static, so it reaches the container through _instance and relies on the
        /// static MqttEventManager having been set.
        /// </summary>
        private static void StartServices()
        {
            MqttEventManager.StartAndListen();
            _logger.Info("MQTT实时消息监听服务启动命令已发出");
            // Sends the work signal to the order-upload queue; the log line records only that the
            // command was sent.
            _instance._containerProvider.Resolve<IOrderUploadQueue>().NotifyWork();
            _logger.Info("订单上传服务启动命令已发出");
            DataTracker.Instance.StartTracking();
            _logger.Info("设置变更监听服务启动命令已发出");
        }

        /// <summary>
        /// As an async void method, it returns to LoadServerSideData at its first await, so the
        /// settings load at the same time as the store data.
        /// </summary>
        public async void LoadCloudSystemSettings()
        {
            await Task.Run(async () =>
            {
                try
                {
                    Stopwatch sw = new Stopwatch();
                    sw.Start();
                    _logger.Info("开始加载系统配置");
                    _allSystemSettings = _systemSettingService.GetAllSystemSettings();
                    _allSettingDictionary = _allSystemSettings.ToDictionaryUnique(o => o.baseKey, o => o.baseValue);
                    var manager = new DictionaryConfigResolver(_allSettingDictionary);
                    // Each key is read from the deduplicated settings dictionary. The sort-type
                    // string is parsed with ProductSortType.DEFAULT as the fallback, and the
                    // adding-time library search defaults to false.
                    Data.ProductConfig = new ProductConfig()
                    {
                        SortType = EnumUtil.Parse(manager.GetString("sale_product_sort_type", ""), ProductSortType.DEFAULT),
                        NewProductDays = manager.GetInt("product_base_newProduct"),
                        SearchLibraryOnProdcutAdding = manager.GetBool("product_base_productAdd", false)
                    };

                    // An empty setting string deserializes to null, and a default hide-member-info
                    // config is used instead.
                    Data.HideMemberInfoConfig = Newtonsoft.Json.JsonConvert.DeserializeObject<ReceptionHideMemberInfoConfig>(manager.GetString("reception_hide_member_info", "")) ?? new ReceptionHideMemberInfoConfig();
                    ShareData.HideMemberInfoConfig = Data.HideMemberInfoConfig;

                    // Print templates are fetched on this background thread, after the product and
                    // member settings.
                    PrintService printService = _containerProvider.Resolve<PrintService>();
                    printService.GetPrintTemplates();
                    _logger.Info("小票打印模板加载完毕");
                    // The inventory settings load in a separate task that is not awaited. It makes
                    // up to three attempts with no delay between them and stops at the first
                    // response with non-null ActualData; if all three return no data, the task
                    // only logs a failure.
                    _ = Task.Run(async () =>
                      {
                          var systemSetting = _containerProvider.Resolve<ISystemSetting>();
                          var isLoaded = false;
                          for (int i = 0; i < 3; i++)
                          {
                              var setting = await systemSetting.QueryInventoryConfigAsync();
                              if (setting.ActualData != null)
                              {
                                  isLoaded = true;
                                  systemSetting.UpdateInventoryCache(setting.ActualData.InventoryAuthorityResp);
                                  Global.ProductSetting = setting.ActualData.ProductPermission;
                                  break;
                              }
                          }
                          if (isLoaded)
                          {
                              _logger.Info("库存设置配置加载完毕");
                          }
                          else
                          {
                              _logger.Info("库存设置获取失败");
                          }
                      });

                    // The time logged does not include the inventory task started above.
                    sw.Stop();
                    _logger.Info($"系统配置加载完毕，耗时：{sw.ElapsedMilliseconds}ms");

                }
                catch (Exception ex)
                {
                    ExceptionHandler.Handle(ex, "加载系统设置报错");
                }


            });
        }







        /// <summary>
        /// 加载来源于服务端的数据
        /// </summary>
        public void LoadServerSideData()
        {
            _logger.Info("开始加载来源于服务端的数据");
            Stopwatch sw = new Stopwatch();
            sw.Start();

            // This call returns early, so the cloud settings may still be loading when store data
            // and the secondary screen are handled. Until they finish, ProductConfig returns its
            // fallback.
            LoadCloudSystemSettings();

            //加载门店数据
            LoadStoreInfo();
            _logger.Info("门店数据加载完毕");

            // The secondary screen starts after the store information is set in Global.
            SecondaryScreenManager.Instance.StartViceScreen();
            _logger.Info("副屏数据加载完毕");

            sw.Stop();
            _logger.Info($"来源于服务端的数据加载完毕，耗时：{sw.ElapsedMilliseconds}ms");
        }
        #endregion
    }
}
