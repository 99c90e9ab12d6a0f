/*
 * Navigation keys; each must match the name its view is registered under.
 */
namespace Product.Stock
{
    /// <summary>
    /// 库存页面名称
    /// </summary>
    public static class StockPageKeys
    {
        public const string FastAddProductView = "FastAddProductView";
        public const string RecordsView = "RecordsView";
    }
}
