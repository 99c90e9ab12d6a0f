/*
 * Opens product screens by asking the injected navigation region manager to load a named view into
 * a named region, each time with a fresh NavigationParameters set. AddProduct loads AddProductView
 * into MainSecondRegion under the localized title, while PackingMainView loads ProductPackMainView
 * into MaskHost.
 */
using Product.Core.Interfaces;
using Shared.Language.Strings;
using Shared.Util.Helper;
using Prism.Regions;

namespace Product.Service
{
    public class ProductOpService : IProductOperate
    {
        private IRegionManager _regionManager;
        private readonly INavRegionManager _navRegionManager;

        // 通过构造函数注入 IRegionManager
        public ProductOpService(IRegionManager regionManager, INavRegionManager navRegionManager)
        {
            _regionManager = regionManager;
            _navRegionManager = navRegionManager;
        }

        public void AddProduct()
        {
            NavigationParameters param = new NavigationParameters();
            _navRegionManager.NavProductRegion("MainSecondRegion", Strings.AddProduct, "AddProductView", "", "", param);
        }


        public void AddBetchProduct()
        {

        }



        public void PackingMainView()
        {
            NavigationParameters param = new NavigationParameters();

            // The title travels twice here: as the Title parameter the target view can read, and
            // as the navigation title argument.
            param.Add("Title", "商品关系");
            _navRegionManager.NavProductRegion("MaskHost", "商品关系", "ProductPackMainView", "", "", param);
        }


    }
}
