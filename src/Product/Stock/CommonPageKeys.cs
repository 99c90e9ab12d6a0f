/*
 * Navigation names of the shared date, order, supplier and type selection pages; each value
 * matches its constant name.
 */
namespace Product.Stock
{
    /// <summary>
    /// 公共页面名称（公共选择页注册导航时使用的名称）
    /// </summary>
    public static class CommonPageKeys
    {
        public const string DateSelectedView = "DateSelectedView";
        public const string ProductGetOrderView = "ProductGetOrderView";
        public const string SupplierSelectedView = "SupplierSelectedView";
        public const string TypeSelectedView = "TypeSelectedView";
    }
}
