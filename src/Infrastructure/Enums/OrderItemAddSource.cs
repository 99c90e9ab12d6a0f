using System.ComponentModel;

namespace Infrastructure.Enums
{
    /// <summary>
    /// 订单明细添加来源。
    /// </summary>
    public enum OrderItemAddSource
    {
        /// <summary>
        /// 未定义（兼容历史数据）。
        /// </summary>
        [Description("未定义")]
        None = -1,

        /// <summary>
        /// 手动点选。
        /// </summary>
        [Description("手动点选")]
        Select = 0,

        /// <summary>
        /// 扫商品条码。
        /// </summary>
        [Description("扫商品条码")]
        ScanBarcode = 1,

        /// <summary>
        /// 扫预包装码。
        /// </summary>
        [Description("扫预包装码")]
        ScanPackingCode = 2,

        /// <summary>
        /// AI 识别。
        /// </summary>
        [Description("AI识别")]
        AiMatching = 3,

        /// <summary>
        /// 快速收款系统自动添加。
        /// </summary>
        [Description("快速收款系统自动添加")]
        QuickOrderAutoAdd = 4,

        /// <summary>
        /// 系统自动添加捆绑、混售子商品。
        /// </summary>
        [Description("系统自动添加捆绑、混售子商品")]
        ChildAutoAdd = 5
    }
}
