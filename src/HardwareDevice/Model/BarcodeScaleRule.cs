using HardwareDevice.Common.Enums;

namespace HardwareDevice.Model
{
    /// <summary>
    /// 条码秤条码规则
    /// </summary>
    public class BarcodeScaleRule
    {
        /// <summary>
        /// 条码类型
        /// </summary>
        public BarCodeType BarCodeTypeNew { get; set; }

        /// <summary>
        /// 商品标识长度
        /// </summary>
        public int ProductSignLength { get; set; }

        /// <summary>
        /// 商品标识
        /// </summary>
        public string ProductSign { get; set; }

        /// <summary>
        /// 商品编码长度
        /// </summary>
        public int ProductCodeLength { get; set; }

        /// <summary>
        /// 重量长度
        /// </summary>
        public int WeighLength { get; set; }

        /// <summary>
        /// 金额长度
        /// </summary>
        public int PriceLength { get; set; }

        /// <summary>
        /// 价格类型 1总价 2单价
        /// </summary>
        public int PriceType { get; set; }

        /// <summary>
        /// 重量是否有效
        /// </summary>
        public bool WeightIsValid { get; set; }

        /// <summary>
        /// 金额是否有效
        /// </summary>
        public bool PriceIsValid { get; set; }

        /// <summary>
        /// 校验位长度（EAN条码固定1位）
        /// </summary>
        public int CheckLength { get; set; } = 1;

        /// <summary>
        /// 计件商品小数位数
        /// </summary>
        public int CountDigits { get; set; }
    }
}
