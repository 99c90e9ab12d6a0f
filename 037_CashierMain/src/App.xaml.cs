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
using Cashier.Main.Business.Pay.SaveOrder;
using Cashier.Main.Implement;
using Cashier.Main.ViewModels;
using Cashier.Main.ViewModels.FreshWeight;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.ViewModels.Pay.GroupBuy;
using Cashier.Main.ViewModels.Pay.Merge;
using Cashier.Main.Views;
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
using Product.Main;
using Scales.Main;
using ServiceMark.Main;
using Member.Main;
using Shared.Services.Interface;
using Shared.Services.Resource;
using Shared.Services.Service;
using System.Windows;

namespace Cashier.Main
{
    /// <summary>
    /// The start of the cashier program: prepares the machine, registers the program's classes,
    /// loads its modules and shows the login window.
    /// </summary>
    public partial class App : PrismApplication
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            CheckFIPS.SetFipsAlgorithmPolicy();
            DllDelete.Delete();
            SetLocalize.SetArea();
            InitTemplates.Init();
            var dapperConfiguration = new DapperExtensionsConfiguration();
            global::Cashier.Common.Dapper.DapperConfig.Init(dapperConfiguration);
            global::Product.Data.Config.DapperConfig.Init(dapperConfiguration);
            base.OnStartup(e);
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Windows and view models that hold the till's state for the whole run.

            // The selling, paying and checking rules.
            containerRegistry.RegisterSingleton<IHangOrderServer, HangOrderServer>();
            containerRegistry.Register<IMemberBroadcast, MemberBroadcast>();
            containerRegistry.Register<IRoundValidate, RoundOffValidator>();

            // Services of the server and the machine.
            containerRegistry.RegisterSingleton<IDispatcherService, DispatcherService>();
            containerRegistry.RegisterSingleton<ILoginService, LoginService>();
            containerRegistry.RegisterSingleton<IPromotionService, PromotionService>();
            containerRegistry.RegisterSingleton<IAIRecognitionService, AIRecognitionService>();
            containerRegistry.RegisterSingleton<IPaymentReportService, PaymentReportService>();
            containerRegistry.RegisterSingleton<IPayament, Payament>();
            containerRegistry.RegisterSingleton<ICategoryService, CategoryService>();
            containerRegistry.RegisterSingleton<IProductDataReportService, ProductDataReportService>();
            containerRegistry.RegisterSingleton<IN7Service, N7Service>();
            containerRegistry.RegisterSingleton<IVersionCheckService, VersionCheckService>();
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
            containerRegistry.Register<ICategoryManagementService, CategoryManagementService>();
        }

        protected override void ConfigureModuleCatalog(IModuleCatalog moduleCatalog)
        {
            moduleCatalog.AddModule<ScalesModule>();
            moduleCatalog.AddModule<MemberMainModule>();
            moduleCatalog.AddModule<ServiceMarkModule>();
        }

        protected override Window CreateShell()
        {

            // The main window opens after login; its regions and view model are joined here.
            RegionManager.UpdateRegions();
            return new Window();
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            // The login window's regions exist only once it is the shell.
        }
    }
}
