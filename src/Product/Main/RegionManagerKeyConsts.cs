/*
 * Region names; a region is found only under exactly this string.
 */
namespace Product.Main
{
    /// <summary>
    /// 区域名称
    /// </summary>
    public static class RegionManagerKeyConsts
    {
        public const string MainSecondRegion = "MainSecondRegion";
        public const string MaskHost = "MaskHost";
    }
}
