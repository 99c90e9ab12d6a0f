using Prism.Ioc;
using Prism.Modularity;

namespace Order.Main
{
    [Module(ModuleName = "OrderMainModule")]
    public partial class OrderMainModule : IModule
    {
        /// <summary>
        /// No work is done once this module is initialized.
        /// </summary>
        public void OnInitialized(IContainerProvider containerProvider)
        {
        }
    }
}
