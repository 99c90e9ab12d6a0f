/*
 * Starts the cashier program on Prism with the DryIoc container. OnStartup loads appsettings.json,
 * registers code-page encodings and sets up the Dapper mappings, then hands over to Prism. Prism
 * calls RegisterTypes, ConfigureModuleCatalog and CreateShell in turn, and finally OnInitialized.
 * CreateShell prepares the local database and builds the main window, wiring its regions by hand,
 * but it returns the login window, which becomes the shown shell. Pos.Instance holds the shared
 * state: CreateShell initializes it from the container, and OnInitialized starts it before the
 * login view model is initialized.
 */
using Cashier.Interfaces;
using Cashier.Interfaces.Advertisement;
using Cashier.Interfaces.AIR;
using Cashier.Interfaces.GroupBuy;
using Cashier.Interfaces.Pay;
using Cashier.Interfaces.Product;
using Cashier.Main.BootStrapper;
using Cashier.Main.Business;
using Cashier.Main.Business.Order;
using Cashier.Main.Business.Validate;
using Cashier.BusinessProcess.MqttEvent;
using Cashier.Main.Business.Check;
using Cashier.Main.Business.Menu;
using Cashier.Main.Business.PayResult;
using Cashier.Main.Business.Product;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.NavigationBar;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.ViewModels.Share;
using Cashier.Main.Business.Pay.SaveOrder;
using Cashier.Main.Implement;
using Cashier.Main.ViewModels;
using Cashier.Main.ViewModels.FreshWeight;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.ViewModels.Pay.GroupBuy;
using Cashier.Main.ViewModels.Pay.Merge;
using Cashier.Main.Views;
using Cashier.Main.ViewModels.Dialogs;
using Cashier.Main.ViewModels.Member.New;
using Cashier.Main.Views.AIRecognition;
using Cashier.Main.Views.Activation;
using Cashier.Main.Views.DataView;
using Cashier.Main.Views.FreshWeight;
using Cashier.Main.Views.FreshWeight.Pay;
using Cashier.Main.Views.Goods;
using Cashier.Main.Views.Head;
using Cashier.Main.Views.MemberView.New;
using Cashier.Main.Views.NavigationBar;
using Cashier.Main.Views.Offline.Message;
using Cashier.Main.Views.OperationArea;
using Cashier.Main.Views.Pay.Cash;
using Cashier.Main.Views.Pay.GroupBuy;
using Cashier.Main.Views.Pay.Home;
using Cashier.Main.Views.Pay.Member;
using Cashier.Main.Views.Pay.Operate;
using Cashier.Main.Views.Pay.PayResult;
using Cashier.Main.Views.Pay.Quick;
using Cashier.Main.Views.Pay.Scan;
using Cashier.Main.Views.Pay.School;
using Cashier.Main.Views.Pay.SharePay;
using Cashier.Main.Views.Pay.Wap;
using Cashier.Main.Views.Promotion;
using Cashier.Main.Views.Remark;
using Cashier.Main.Views.SoundCheck;
using Cashier.Main.Views.Statistics;
using Cashier.Service;
using Cashier.Service.AIR;
using Cashier.Service.Advertisement;
using Cashier.Service.Common;
using Cashier.Service.DataSync.Mechanism;
using Cashier.Service.HttpRequest;
using Cashier.Service.Interface;
using Cashier.Service.Pay.PayProcess;
using Cashier.Service.Product;
using Cashier.Service.Promotion;
using Cashier.UIPro.Prompt;
using DapperExtensions;
using Infrastructure.Interfaces;
using Member.Share.Interface;
using Order.Main;
using Prism.DryIoc;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Printer.Main;
using Product.Detail;
using Product.Core.Interfaces;
using Product.Core.Interfaces.Stock;
using Product.Service.Stock;
using Product.Main;
using Scales.Main;
using ServiceMark.Main;
using ServiceMark.Main.Commons;
using ServiceMark.Share.Interfaces;
using Member.Main;
using Shared.Services.Interface;
using Shared.Services.Resource;
using Shared.Services.Service;
using Microsoft.Extensions.Configuration;
using System;
using System.IO;
using System.Text;
using System.Windows;
using Cashier.Common.Global;
using Cashier.Common.Share;
using Cashier.Data.Provider;
using Cashier.Service.Sys;
using TKeyboard.Main.View;

namespace Cashier.Main
{
    /// <summary>
    /// The start of the cashier program: prepares the machine, registers the program's classes,
    /// loads its modules and shows the login window.
    /// </summary>
    public partial class App : PrismApplication
    {
        /// <summary>
        /// Everything before base.OnStartup runs before the container exists, so these steps cannot
        /// take registered services. Global.Configuration is set first, so it is already in place
        /// when registration and CreateShell run. Because the JSON file is optional, a missing
        /// appsettings.json leaves an empty configuration instead of throwing.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            // The settings beside the program; the servers' addresses are in its Oem section.
            Global.Configuration = new ConfigurationBuilder().SetBasePath(AppContext.BaseDirectory).AddJsonFile("appsettings.json", optional: true).Build();
            // CheckFIPS, DllDelete, SetLocalize and InitTemplates are each called once, in this
            // order, before Prism's start-up. Whatever they use must come from static state, since
            // no container exists yet.
            CheckFIPS.SetFipsAlgorithmPolicy();
            // The code-page encodings (GB18030, GBK, GB2312) the printers, scales and pinyin use.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            // The code-page provider is registered just above, so these steps and everything after
            // them can get GBK or GB18030 from Encoding.GetEncoding. On .NET, that call otherwise
            // throws for these code pages.
            DllDelete.Delete();
            SetLocalize.SetArea();
            InitTemplates.Init();
            // One DapperExtensionsConfiguration is passed to both DapperConfig.Init calls, so the
            // Cashier and Product data layers set up the same configuration object. Both calls run
            // before base.OnStartup, ahead of CreateShell's database work.
            var dapperConfiguration = new DapperExtensionsConfiguration();
            global::Cashier.Common.Dapper.DapperConfig.Init(dapperConfiguration);
            global::Product.Data.Config.DapperConfig.Init(dapperConfiguration);
            // This is Prism's start-up. It creates the container, then calls RegisterTypes,
            // ConfigureModuleCatalog and CreateShell, initializes the modules and calls
            // OnInitialized. The overrides below rely on this order.
            base.OnStartup(e);
        }

        /// <summary>
        /// RegisterSingleton gives every taker one shared instance, made on the first resolve.
        /// Register makes a new instance for each resolve or injection, so those types keep no
        /// state between takers.
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Windows and view models that hold the till's state for the whole run.
            containerRegistry.RegisterSingleton<NewLoginView>();
            // MainView has to be a singleton. CreateShell resolves it and sets its region manager,
            // DataContext and Loaded handler, and any later resolve returns that same wired window
            // rather than a new, unwired one.
            containerRegistry.RegisterSingleton<MainView>();
            containerRegistry.RegisterSingleton<ShellViewModel>();
            // The login window is a singleton, so the instance that CreateShell returns as the
            // shell is the one that any later resolve gets.
            containerRegistry.RegisterSingleton<NewLoginViewModel>();
            containerRegistry.RegisterSingleton<SettingViewModel>();
            containerRegistry.RegisterSingleton<MainTopBarViewModel>();
            containerRegistry.RegisterSingleton<MainLeftBarViewModel>();
            containerRegistry.RegisterSingleton<ShoppingCartViewModel>();
            containerRegistry.RegisterSingleton<SelectGoodsViewModel>();
            containerRegistry.RegisterSingleton<OrderPreferentialViewModel>();
            containerRegistry.RegisterSingleton<PayHomeViewModel>();
            containerRegistry.RegisterSingleton<FW_MorePayViewModel>();
            containerRegistry.RegisterSingleton<PayCommandManager>();
            containerRegistry.RegisterSingleton<ShoppingCartService>();
            containerRegistry.RegisterSingleton<NavManager>();
            // Because MqttEventManager is a singleton, the instance that CreateShell stores in
            // Pos.MqttEventManager is the one every other taker of this type gets.
            containerRegistry.RegisterSingleton<MqttEventManager>();
            containerRegistry.RegisterSingleton<global::Cashier.Main.ViewModels.Member.MemberViewModel>();

            // The selling, paying and checking rules.
            containerRegistry.RegisterSingleton<IOrderUploadQueue, OrderUploadQueue>();
            containerRegistry.RegisterSingleton<IHangOrderServer, HangOrderServer>();
            containerRegistry.RegisterSingleton<ILeftNavigation, LeftNavigation>();
            // LeftNavigation also serves the other navigation interface, which the stock pages and the data-download handler take.
            containerRegistry.RegisterSingleton<global::Cashier.Common.Interface.ILeftNavigation, LeftNavigation>();
            // From here on the rules are transient: each injection gets a fresh AmountCalculator,
            // SaveOrderCmd and so on, so one taker's state never reaches another.
            containerRegistry.Register<IAmountCalculator, AmountCalculator>();
            containerRegistry.Register<ISaveOrderCmd, SaveOrderCmd>();
            // Every taker of IOperationCheck gets a ChangePriceOperationCheck.
            containerRegistry.Register<IOperationCheck, ChangePriceOperationCheck>();
            containerRegistry.Register<IExecuteMergePay, MergePay>();
            containerRegistry.Register<ICouponUsageChecker, CouponUsageChecker>();
            containerRegistry.Register<IPayResult, PayResultManager>();
            containerRegistry.Register<IProduct, ProductManager>();
            containerRegistry.Register<IMemberBroadcast, MemberBroadcast>();
            containerRegistry.Register<IOfflineOrder, AddOfflineOrderCheck>();
            containerRegistry.Register<IRoundValidate, RoundOffValidator>();

            // Services of the server and the machine.
            containerRegistry.RegisterSingleton<IDispatcherService, DispatcherService>();
            containerRegistry.RegisterSingleton<ILoginService, LoginService>();
            containerRegistry.RegisterSingleton<IMiveDorPayService, MiveDorPayService>();
            containerRegistry.RegisterSingleton<IPromotionService, PromotionService>();
            containerRegistry.RegisterSingleton<IAIRecognitionService, AIRecognitionService>();
            // The AI scale engine's program beside the till; the start has no app key for it, so the engine refuses to start.
            containerRegistry.RegisterInstance(new SFAIHttpHelper(string.Empty, Path.Combine(AppContext.BaseDirectory, global::Cashier.Service.AI.SFAIService.SFAIDllPath)));
            containerRegistry.RegisterSingleton<IPaymentReportService, PaymentReportService>();
            containerRegistry.RegisterSingleton<IPayament, Payament>();
            containerRegistry.RegisterSingleton<ICategoryService, CategoryService>();
            containerRegistry.RegisterSingleton<IProductDataReportService, ProductDataReportService>();
            containerRegistry.RegisterSingleton<IN7Service, N7Service>();
            containerRegistry.RegisterSingleton<IVersionCheckService, VersionCheckService>();
            containerRegistry.RegisterSingleton<IPayProcessorFactory, PayProcessorFactory>();
            containerRegistry.RegisterSingleton<IAIService, AIService>();
            containerRegistry.RegisterSingleton<ISysSettingService, SysSettingService>();
            containerRegistry.RegisterSingleton<IAdvertisementService, AdvertisementService>();
            containerRegistry.RegisterSingleton<ILsLogger, LsLogger>();
            containerRegistry.RegisterSingleton<IToast, ToastService>();
            containerRegistry.RegisterSingleton<IJsonConvert, JsonConvertService>();
            containerRegistry.RegisterSingleton<IHttpClient, HttpClientService>();
            containerRegistry.RegisterSingleton<IWaringNotice, WaringNotice>();
            containerRegistry.RegisterSingleton<IOssService, OssService>();
            containerRegistry.RegisterSingleton<IFileDownloadService, FileDownloadService>();
            containerRegistry.RegisterSingleton<IResourceService, ResourceService>();
            // Dialogs open in the program's own dialog window, which covers its owner and passes scans on.
            containerRegistry.RegisterDialogWindow<global::Cashier.Common.Modal.BaseModal>();
            // Unlike the services around it, ICategoryManagementService is transient, so each
            // taker gets its own instance.
            containerRegistry.Register<ICategoryManagementService, CategoryManagementService>();

            // The product, stock and category services the product, stock and scale screens share.
            containerRegistry.RegisterSingleton<global::Infrastructure.Product.IProductService, global::Product.Service.ProductService>();
            containerRegistry.RegisterSingleton<global::Infrastructure.Product.IProductCategoryService, global::Product.Service.ProductCategoryService>();
            containerRegistry.RegisterSingleton<IProductStockService, global::Product.Service.ProductStockService>();
            containerRegistry.RegisterSingleton<IProductStockList, ProductStockListService>();
            containerRegistry.RegisterSingleton<IProductAdd, global::Product.Service.ProductAddService>();
            containerRegistry.RegisterSingleton<IProductOrderService, global::Product.Service.ProductOrderService>();
            containerRegistry.RegisterSingleton<IProductMainService, global::Product.Service.ProductMainService>();
            containerRegistry.RegisterSingleton<IProductPackService, global::Product.Service.ProductPackService>();
            containerRegistry.RegisterSingleton<IProductDetailInfoService, global::Product.Service.ProductDetailInfoService>();
            containerRegistry.RegisterSingleton<IProductDownloadImageService, global::Product.Service.ProductDownloadImageService>();
            // ProductDownloadService backs both IProductDownloadService and
            // INotifyProductIncrInfo, and each of the two is registered as a singleton.
            containerRegistry.RegisterSingleton<IProductDownloadService, global::Product.Service.ProductDownloadService>();
            containerRegistry.RegisterSingleton<INotifyProductIncrInfo, global::Product.Service.ProductDownloadService>();
            containerRegistry.RegisterSingleton<IProductOperate, global::Product.Service.ProductOpService>();
            containerRegistry.RegisterSingleton<IProductAIService, global::Product.Service.ProductAIService>();
            containerRegistry.RegisterSingleton<ISystemSetting, global::Product.Service.SystemSettingService>();
            containerRegistry.RegisterSingleton<IDatabaseVersionService, global::Product.Service.ProductDatabaseService>();
            containerRegistry.RegisterSingleton<IServiceMarkService, ServiceMarkService>();
            // The file downloader behind the product, image and stock downloads.
            containerRegistry.RegisterSingleton<global::Product.Core.Interfaces.IHttpClientFactory, global::Product.Service.Http.HttpClientFactory>();

            // The main window's pages and pop-ups, which the program opens by name.
            containerRegistry.RegisterForNavigation<AICameraSettingsView>();
            containerRegistry.RegisterForNavigation<AIGuideView>();
            // The AI helper's view name ends in "VIew", so the naming convention does not find its view model.
            containerRegistry.RegisterForNavigation<global::Cashier.Main.Views.AIHelper.AIVIew, global::Cashier.Main.ViewModels.AIHelper.AIViewModel>();
            containerRegistry.RegisterForNavigation<AILearnView>();
            containerRegistry.RegisterForNavigation<AIRecognitionSettingsView>();
            containerRegistry.RegisterForNavigation<AISettingsView>();
            containerRegistry.RegisterForNavigation<AccessStatusView>();
            containerRegistry.RegisterForNavigation<ActivatSuccessView>();
            containerRegistry.RegisterForNavigation<ActivateMainView>();
            containerRegistry.RegisterForNavigation<AddOfflineOrderView>();
            containerRegistry.RegisterForNavigation<AddSchoolErrorOrderView>();
            containerRegistry.RegisterForNavigation<AuthorizationVerificationView>();
            containerRegistry.RegisterForNavigation<AutoOfflineView>();
            containerRegistry.RegisterForNavigation<AutoOnlineView>();
            containerRegistry.RegisterForNavigation<CannotOfflinePayTipView>();
            containerRegistry.RegisterForNavigation<CashMainView>();
            containerRegistry.RegisterForNavigation<CashierDataReportView>();
            containerRegistry.RegisterForNavigation<CashierSettingView>();
            containerRegistry.RegisterForNavigation<CategoryAllVolumeView>();
            containerRegistry.RegisterForNavigation<CategoryMenuView>();
            containerRegistry.RegisterForNavigation<ChangeAccountView>();
            // Its Loaded handler starts the shift page through the ShiftViewModel it takes as DataContext.
            containerRegistry.RegisterForNavigation<ChangeShiftView, ShiftViewModel>();
            containerRegistry.RegisterForNavigation<ClassicalSortOrShowView>();
            containerRegistry.RegisterForNavigation<ClassificationView>();
            containerRegistry.RegisterForNavigation<CombineView>();
            containerRegistry.RegisterForNavigation<CouponOptionProductsView>();
            containerRegistry.RegisterForNavigation<CouponSelectProductView>();
            containerRegistry.RegisterForNavigation<CouponStatisticsView>();
            containerRegistry.RegisterForNavigation<CustomizePaySettingView>();
            containerRegistry.RegisterForNavigation<DataListCommanTopView>();
            containerRegistry.RegisterForNavigation<DeviceInfoView>();
            containerRegistry.RegisterForNavigation<DiscountComReportView>();
            containerRegistry.RegisterForNavigation<DownDataView>();
            // The FW_ views reuse view models with other names, such as CashMainViewModel for
            // FW_CashView. The naming convention would never pair them, so each pairing is named
            // here.
            containerRegistry.RegisterForNavigation<FW_CashView, global::Cashier.Main.ViewModels.Pay.Cash.CashMainViewModel>();
            containerRegistry.RegisterForNavigation<FW_MergePayView, FW_MergePayViewModel>();
            containerRegistry.RegisterForNavigation<FW_MorePayView>();
            // SelectGoodsViewModel and ShoppingCartViewModel are registered above as singletons,
            // so these fresh-weight views get the same shared instances that every other taker of
            // those types gets.
            containerRegistry.RegisterForNavigation<FW_SelectGoodsView, SelectGoodsViewModel>();
            containerRegistry.RegisterForNavigation<FW_ShoppingCartView, ShoppingCartViewModel>();
            containerRegistry.RegisterForNavigation<FW_GetOrderView, GetOrderViewModel>();
            containerRegistry.RegisterForNavigation<FreshChangePriceMainView, global::Cashier.Main.ViewModels.Pay.Operate.ChangePriceViewModel>();
            containerRegistry.RegisterForNavigation<FreshWeightView>();
            containerRegistry.RegisterForNavigation<GetOrderView>();
            containerRegistry.RegisterForNavigation<GroupBuyView>();
            containerRegistry.RegisterForNavigation<HandoverRecordListView>();
            containerRegistry.RegisterForNavigation<HardwareSettingView>();
            containerRegistry.RegisterForNavigation<IncomeStatementView>();
            containerRegistry.RegisterForNavigation<InventoryDataReportView>();
            containerRegistry.RegisterForNavigation<LabelView>();
            containerRegistry.RegisterForNavigation<LoginUserPasswordView>();
            containerRegistry.RegisterForNavigation<MainLeftBar>();
            containerRegistry.RegisterForNavigation<MainTopBar>();
            // MemberLoginResultView, MorePayView, N7BindingView and SoundReminderView name their
            // view models outright instead of relying on the convention.
            containerRegistry.RegisterForNavigation<MemberLoginResultView, MemberLoginResultViewModel>();
            containerRegistry.RegisterForNavigation<MemberRightMainView>();
            containerRegistry.RegisterForNavigation<MerchantAccessView>();
            containerRegistry.RegisterForNavigation<MerchantMemberAccessView>();
            containerRegistry.RegisterForNavigation<MiveDorSetHotKeyView>();
            containerRegistry.RegisterForNavigation<MorePayView, MorePayViewModel>();
            containerRegistry.RegisterForNavigation<N7BindingView, N7BindingViewModel>();
            containerRegistry.RegisterForNavigation<NetworkCheckView>();
            containerRegistry.RegisterForNavigation<NotSelectedView>();
            containerRegistry.RegisterForNavigation<OfflineDescView>();
            containerRegistry.RegisterForNavigation<OperationAreaMainView>();
            containerRegistry.RegisterForNavigation<OperationSettingView>();
            containerRegistry.RegisterForNavigation<OptionProductsView>();
            containerRegistry.RegisterForNavigation<OrderSourceDataListView>();
            containerRegistry.RegisterForNavigation<OtherSettingView>();
            // The full name picks the view from the Scan namespace, but its navigation key is
            // still the short name PayFailView.
            containerRegistry.RegisterForNavigation<global::Cashier.Main.Views.Pay.Scan.PayFailView>();
            containerRegistry.RegisterForNavigation<PayHomeView>();
            containerRegistry.RegisterForNavigation<PayIsCancelView>();
            containerRegistry.RegisterForNavigation<PayPendingView>();
            containerRegistry.RegisterForNavigation<PayResultView>();
            containerRegistry.RegisterForNavigation<PaySourceDataReportView>();
            containerRegistry.RegisterForNavigation<PayTypeTabView>();
            containerRegistry.RegisterForNavigation<PayUnanswerView>();
            containerRegistry.RegisterForNavigation<PaymentReportView>();
            containerRegistry.RegisterForNavigation<PreOrderView>();
            containerRegistry.RegisterForNavigation<PriceVolatileView>();
            containerRegistry.RegisterForNavigation<ProductAllVolumeView>();
            containerRegistry.RegisterForNavigation<ProductDataReportView>();
            containerRegistry.RegisterForNavigation<PromotionDetailView>();
            containerRegistry.RegisterForNavigation<PromotionGuidanceView>();
            containerRegistry.RegisterForNavigation<PromotionSelectionView>();
            containerRegistry.RegisterForNavigation<QuickMainView>();
            containerRegistry.RegisterForNavigation<RemarkView>();
            containerRegistry.RegisterForNavigation<RemoveNoVoucherProductView>();
            containerRegistry.RegisterForNavigation<ScanMainView>();
            containerRegistry.RegisterForNavigation<SchoolMainView>();
            containerRegistry.RegisterForNavigation<SchoolPayInfoView>();
            containerRegistry.RegisterForNavigation<SchoolPaySetView>();
            containerRegistry.RegisterForNavigation<SchoolPayTryView>();
            containerRegistry.RegisterForNavigation<SecondView>();
            containerRegistry.RegisterForNavigation<SelectGoodsView>();
            containerRegistry.RegisterForNavigation<SetPwdView>();
            containerRegistry.RegisterForNavigation<SettingView>();
            containerRegistry.RegisterForNavigation<SharePayMainView>();
            containerRegistry.RegisterForNavigation<ShoppingCartView>();
            containerRegistry.RegisterForNavigation<ShowAIDisplayModeView>();
            containerRegistry.RegisterForNavigation<SoundReminderView, SoundReminderViewModel>();
            containerRegistry.RegisterForNavigation<StatisticalDataView>();
            containerRegistry.RegisterForNavigation<SupermarketView>();
            containerRegistry.RegisterForNavigation<TagPageView>();
            containerRegistry.RegisterForNavigation<TempWeightGoodView>();
            containerRegistry.RegisterForNavigation<TemporaryGoodsView>();
            containerRegistry.RegisterForNavigation<TicketPrintSettingView>();
            containerRegistry.RegisterForNavigation<UpdateView>();
            containerRegistry.RegisterForNavigation<UserExitOfflineView>();
            containerRegistry.RegisterForNavigation<VerifyReceiptPaymentView>();
            containerRegistry.RegisterForNavigation<WapPayMainView>();

            // The touch keyboards, which the open-keyboard behaviours navigate into the keyboard regions by these names.
            containerRegistry.RegisterForNavigation<MivedorKeyBoard>();
            containerRegistry.RegisterForNavigation<MivedorNumKeyBoard>();
        }

        /// <summary>
        /// AddModule uses Prism's default WhenAvailable mode, so all seven modules load at start-up
        /// without being requested.
        /// </summary>
        protected override void ConfigureModuleCatalog(IModuleCatalog moduleCatalog)
        {
            moduleCatalog.AddModule<PrinterMainModule>();
            moduleCatalog.AddModule<ScalesModule>();
            moduleCatalog.AddModule<ProductMainModule>();
            moduleCatalog.AddModule<ProductDetailModule>();
            moduleCatalog.AddModule<OrderMainModule>();
            moduleCatalog.AddModule<MemberMainModule>();
            moduleCatalog.AddModule<ServiceMarkModule>();
        }

        /// <summary>
        /// Prism shows whichever window this method returns. The main window is built and wired
        /// here but is not returned; only the login window is.
        /// </summary>
        protected override Window CreateShell()
        {
            // Pos.Instance is initialized with the container before anything else here, because
            // the main window's DataContext and Loaded handler below read
            // Pos.Instance.ShellViewModel.
            Pos.Instance.Init(Container);
            // The till's own database (data/db/pos.db) is created from data\init\pos_init.sql on the first run.
            Directory.CreateDirectory(Path.Combine(Global.LocalAppDataPath, "data/db"));
            // The folder is created just above because PrepareDb is given a file path inside it.
            // CreateDirectory does nothing when the folder already exists and makes any missing
            // parent folders.
            Container.Resolve<MainVersionService>().PrepareDb(Path.Combine(Global.LocalAppDataPath, DbConstants.DbFilePath), Consts.InitSqlFilePath);
            // The exception handlers are registered before any window is shown. Each message they
            // report is passed to the lambda and shown in a MessageBox.
            Container.Resolve<AppExceptionHandler>().RegisterHandlers(m => MessageBox.Show(m));
            Pos.MqttEventManager = Container.Resolve<MqttEventManager>();
            // The main window opens after login; its regions and view model are joined here.
            var mainView = Container.Resolve<MainView>();
            // Prism attaches a region manager only to the window that CreateShell returns, so the
            // main window gets one here. UpdateRegions then registers the regions that its XAML
            // declares. Without these two calls, navigation into the main window's region names
            // would find no region.
            RegionManager.SetRegionManager(mainView, Container.Resolve<IRegionManager>());
            RegionManager.UpdateRegions();
            // The DataContext is set by hand to the view model kept in Pos.Instance, rather than
            // left to Prism's view model locator.
            mainView.DataContext = Pos.Instance.ShellViewModel;
            // The handler passes the window itself to LoadedCmd each time Loaded fires.
            mainView.Loaded += (s, e) => Pos.Instance.ShellViewModel.LoadedCmd.Execute(mainView);
            // The returned login window becomes the shell: Prism sets its region manager and makes
            // it the application's MainWindow.
            return Container.Resolve<NewLoginView>();
        }

        /// <summary>
        /// This runs after CreateShell and module initialization. base.OnInitialized is the call
        /// that shows the login window, so Start finishes before the window appears and
        /// NewLoginViewModel.Init runs after it.
        /// </summary>
        protected override void OnInitialized()
        {
            // The till's sale settings need the modules' services (the scale settings), which Prism registers after CreateShell.
            Pos.Instance.Start();
            base.OnInitialized();
            // The login window's regions exist only once it is the shell.
            Pos.Instance.NewLoginViewModel.Init();
        }
    }
}
