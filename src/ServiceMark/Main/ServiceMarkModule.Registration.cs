using Prism.Ioc;
using ServiceMark.Main.Commons;
using ServiceMark.Main.Views;
using ServiceMark.Share.Interfaces;

namespace ServiceMark.Main
{
    public partial class ServiceMarkModule
    {
        /// <summary>
        /// Registers the region manager that keeps hidden views for reuse (one for the whole
        /// application), the pages navigated to and the pay result dialog.
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<ISmNavRegionManager, SmNavRegionManager>();

            containerRegistry.RegisterForNavigation<ServiceMarkMainView>();
            containerRegistry.RegisterForNavigation<BuyServiceView>();
            containerRegistry.RegisterDialog<SMPayResultView>();
        }
    }
}
