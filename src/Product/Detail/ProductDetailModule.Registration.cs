using Prism.Ioc;
using Product.Detail.ViewModels;
using Product.Detail.Views;

namespace Product.Detail
{
    public partial class ProductDetailModule
    {
        /// <summary>
        /// Registers the detail screens that the product and stock lists navigate to by name.
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<ProductDetailView, ProductDetailViewModel>();
            containerRegistry.RegisterForNavigation<ProductPriceHistoryInfoView, ProductPriceHistoryInfoViewModel>();
        }
    }
}
