using Prism.Ioc;
using Prism.Modularity;
using Order.Core.Interfaces;

namespace Order.Main
{
    [Module(ModuleName = "OrderMainModule")]
    public partial class OrderMainModule : IModule
    {
        /// <summary>
        /// Prepares the order database (data/db/order.db) once this module is initialized.
        /// </summary>
        public void OnInitialized(IContainerProvider containerProvider)
        {
            containerProvider.Resolve<IAppOrderService>().PrepareDb();
        }
    }
}
