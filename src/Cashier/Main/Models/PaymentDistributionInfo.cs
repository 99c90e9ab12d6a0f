using PropertyChanged;

namespace Cashier.Main.Models
{
    /// <summary>
    /// 支付分布信息
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class PaymentDistributionInfo
    {
        /// <summary>
        /// This read-only icon path is derived from PmSign on every read. It has no field of its
        /// own.
        /// </summary>
        public string PmSignIcon
        {
            get
            {
                // This is a pack URI into this assembly, and {0} takes the file name.
                // For example, PmSign "02" gives .../images/Statistics/cash.png.
                string imageBaseUrl = "pack://application:,,,/Cashier;component/images/Statistics/{0}.png";
                switch (PmSign)
                {
                    case "01":
                        return string.Format(imageBaseUrl, "scan");
                    case "02":
                        return string.Format(imageBaseUrl, "cash");
                    case "03":
                        return string.Format(imageBaseUrl, "vip");
                    case "04":
                        return string.Format(imageBaseUrl, "qrcode");
                    case "07":
                        return string.Format(imageBaseUrl, "other");
                    // Any unlisted code, including null or an empty string, falls back to the
                    // "other" icon.
                    default:
                        return string.Format(imageBaseUrl, "other");
                }
            }
        }
        /// <summary>
        /// 支付方式标识
        /// </summary>
        public string PmSign { get; set; }
        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string PmSignName { get; set; }
        /// <summary>
        /// 订单量
        /// </summary>
        public decimal PmSignSaleCount { get; set; }
        /// <summary>
        /// 实售合计
        /// </summary>
        public decimal PmSignNetRevenues { get; set; }
        /// <summary>
        /// 支付实售金额
        /// </summary>
        public decimal PmSignREVAmt { get; set; }
        /// <summary>
        /// 储值退款
        /// </summary>
        public decimal PmSignRefundAmt { get; set; }
    }
}
