namespace Cashier.Main.ViewModels.Pay
{
    /// <summary>
    /// 支付页使用的区域名
    /// </summary>
    public static class Region
    {
        /// <summary>
        /// 遮罩蒙版区域
        /// </summary>
        public const string MaskHostRegion = "MaskHost";
    }
}
