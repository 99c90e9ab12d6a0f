/*
 * Handles a scanned barcode through the product service. If a product is found with a status of 0,
 * it asks whether to list it again. On confirmation it sets the status to 1 and re-runs the cart
 * search with the barcode. In every other case, including no product found, it opens
 * FastAddProductView in the MaskHost region with the barcode as a parameter.
 */
using Cashier.Common.Share;
using Cashier.Interfaces.Product;
using Cashier.Main.ViewModels.Goods;
using Cashier.UIPro.Windows;
using Infrastructure.DTO.Product;
using NLog;
using Prism.Ioc;
using Prism.Regions;
using Product.Core.Interfaces;
using Shared.Language.Strings;

namespace Cashier.Main.Business.Product
{
    public class ProductManager : IProduct
    {
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();


        private readonly INavRegionManager _navManager;
        private readonly IContainerProvider _containerProvider;
        private readonly global::Infrastructure.Product.IProductService _productService;

        public ProductManager(INavRegionManager navManager, IContainerProvider containerProvider, global::Infrastructure.Product.IProductService productService)
        {
            _navManager = navManager;
            _containerProvider = containerProvider;
            _productService = productService;
        }

        public void AddProduct(string barCode)
        {
            var productInfo = _productService.GetProductInfoDto(barCode);
            // && binds tighter than ||, so this reads as (product found and pStatus 0) or spStatus
            // 0. The ?. operators make a null product false. Example: pStatus 1 with spStatus 0
            // still prompts.
            if (productInfo != null && productInfo?.pStatus == 0 || productInfo?.spStatus == 0)
            {
                _logger.Info($"商品[{productInfo.pName}],规格ID[{productInfo.SpecId}],状态为下架，提示是否上架");
                if (CyMessageBox.Show($"{Strings.ConfirmListing}", $"{Strings.ProductManager_msg1}", CyMessageBoxButton.OKCancel, Strings.Confirm2, Strings.Common_Cancel))
                {
                    _logger.Info($"商品[{productInfo.pName}],规格ID[{productInfo.SpecId}]，手动确认购物车上架");
                    // Status 1 is written for both the product id and its spec id. If the update
                    // fails, nothing more happens.
                    if (_productService.UpdateProductPStatus(productInfo.Id, productInfo.SpecId, 1))
                    {
                        _logger.Info($"商品[{productInfo.pName}],规格ID[{productInfo.SpecId}]，购物车上架后加入购物车");
                        // The cart search is started without waiting for it to finish.
                        _containerProvider.Resolve<ShoppingCartViewModel>().ProductSearchingProcess.ConfirmSearchAsync(barCode);//拿到barcode去调用加入购物车方法

                    }
                }
                // Returns whether or not the prompt was confirmed, so a product with a status of 0
                // never reaches quick creation.
                return;
            }
            // Reached when no product is found or when both statuses are non-zero. The barcode is
            // passed under Consts.ProductBarCode.
            NavigationParameters param = new NavigationParameters();
            param.Add(Consts.ProductBarCode, barCode);
            _navManager.NavProductRegion("MaskHost", "快速建档", "FastAddProductView", "", "", param);
        }
    }
}
