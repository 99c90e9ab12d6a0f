/*
 * Each value must match the name its Prism region is registered under.
 */
namespace Product.Stock
{
    /// <summary>
    /// 区域名称
    /// </summary>
    public static class RegionMain
    {
        public const string MainSecondRegion = "MainSecondRegion";
        public const string MaskHost = "MaskHost";
    }
}
