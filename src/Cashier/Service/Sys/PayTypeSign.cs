namespace Cashier.Service.Sys
{
    /// <summary>
    /// 支付方式编码（PmSign）
    /// </summary>
    public static class PayTypeSign
    {
        /// <summary>
        /// 扫呗校园通
        /// </summary>
        public const string SchoolPay = "10";

        /// <summary>
        /// 扫呗团餐通
        /// </summary>
        public const string CampusPay = "15";
    }
}
