namespace Product.Stock
{
    /// <summary>
    /// 公共页面名称 (names the shared pickers are registered under for navigation)
    /// </summary>
    public static class CommonPageKeys
    {
        public const string DateSelectedView = "DateSelectedView";
        public const string ProductGetOrderView = "ProductGetOrderView";
        public const string SupplierSelectedView = "SupplierSelectedView";
        public const string TypeSelectedView = "TypeSelectedView";
    }
}
