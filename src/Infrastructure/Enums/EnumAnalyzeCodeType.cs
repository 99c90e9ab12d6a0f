using System.ComponentModel;

namespace Infrastructure.Enums
{
    /// <summary>
    /// 扫描解析类型
    /// </summary>
    public enum EnumAnalyzeCodeType
    {
        /// <summary>
        /// 付款码
        /// </summary>
        [Description("付款码")]
        MobilyPay = 0,

        /// <summary>
        /// 包装码
        /// </summary>
        [Description("包装码")]
        PackagedProduct = 1,

        /// <summary>
        /// 商品名称关键字
        /// </summary>
        [Description("商品关键字")]
        Product = 2,

        /// <summary>
        /// 会员码
        /// </summary>
        [Description("会员码")]
        MemberCode = 4,
        BARCODE,
        BARCODE_SCALE,
        WeighSingle
    }

}
