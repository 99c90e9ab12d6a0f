/*
 * A constant only finds a page if it equals the name that page was registered under. The
 * registrations in ProductMainModule use class names, so renaming a view means changing its
 * constant here.
 */
namespace Product.Main
{
    /// <summary>
    /// 商品模块页面名称（各页面注册导航时使用的名称）
    /// </summary>
    public static class ProductViewNames
    {
        public const string AddProductView = "AddProductView";
        public const string BatchAddProductView = "BatchAddProductView";
        public const string FastAddProductView = "FastAddProductView";
        public const string LabelPrintingView = "LabelPrintingView";
        public const string ProductDetailView = "ProductDetailView";
        public const string UpdateProductPriceView = "UpdateProductPriceView";
    }
}
