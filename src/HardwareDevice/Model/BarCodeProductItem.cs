using HardwareDevice.Common.Enums;

namespace HardwareDevice.Model
{
    /// <summary>
    /// 条码秤条码解析结果
    /// </summary>
    public class BarCodeProductItem
    {
        /// <summary>
        /// 原始条码
        /// </summary>
        public string OriginBarcode { get; set; }

        /// <summary>
        /// 商品编码
        /// </summary>
        public string ItemCode { get; set; }

        /// <summary>
        /// 价格类型
        /// </summary>
        public PriceType PriceType { get; set; }

        /// <summary>
        /// 重量（千克）
        /// </summary>
        public decimal Weight { get; set; }

        /// <summary>
        /// 金额（分）
        /// </summary>
        public int Price { get; set; }
    }
}
