using System;

namespace Cashier.Common.Share
{
    /// <summary>
    /// 商品相关设置
    /// </summary>
    public class ProductSetting
    {
        /// <summary>
        /// 商品的默认排序方式 销量0 自定义1
        /// </summary>
        public static string GoodsShowType { get; set; } = "0";
        /// <summary>
        /// 快速记账是否开启
        /// </summary>
        public static bool IsFastRecord { get; set; } = true;
        /// <summary>
        /// Null until assigned. Setting IsFastRecord does not invoke it.
        /// </summary>
        public static Action<bool> UpdateIsFastRecord { get; set; }
    }
}
