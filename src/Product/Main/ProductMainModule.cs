using Prism.Ioc;
using Prism.Modularity;
using Product.Core.Interfaces;

namespace Product.Main
{
    [Module(ModuleName = "ProductMainModule")]
    public partial class ProductMainModule : IModule
    {
        /// <summary>
        /// Prepares the product database (data/db/product.db) once the module has loaded.
        /// </summary>
        public void OnInitialized(IContainerProvider containerProvider)
        {
            containerProvider.Resolve<IDatabaseVersionService>().PrepareDb();
        }
    }
}
