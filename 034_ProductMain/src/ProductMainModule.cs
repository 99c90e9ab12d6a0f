using Prism.Ioc;
using Prism.Modularity;

namespace Product.Main
{
    [Module(ModuleName = "ProductMainModule")]
    public partial class ProductMainModule : IModule
    {
        /// <summary>
        /// Nothing is set up here once the module has loaded.
        /// </summary>
        public void OnInitialized(IContainerProvider containerProvider)
        {
        }
    }
}
