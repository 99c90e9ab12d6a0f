using System.ComponentModel;

namespace Infrastructure.Enums
{
    /// <summary>
    /// 显示方式
    /// </summary>
    public enum EnumShowMode
    {
        /// <summary>
        /// 销售
        /// </summary>
        [Description("销售")]
        Pay,
        /// <summary>
        /// 配送要货
        /// </summary>
        [Description("配送要货")]
        AskProduct,
        /// <summary>
        /// 配送发货
        /// </summary>
        [Description("配送发货")]
        DeliverProduct,
        /// <summary>
        /// 销售退货
        /// </summary>
        [Description("销售退货")]
        Refund,
        /// <summary>
        /// 打印预包装
        /// </summary>
        [Description("打印预包装")]
        PrePackage,
        /// <summary>
        /// 快速调价
        /// </summary>
        [Description("快速调价")]
        QuickModifyPrice,
        /// <summary>
        /// 盘点
        /// </summary>
        [Description("盘点")]
        ProductCheck,

        /// <summary>
        /// 价签打印
        /// </summary>
        [Description("价签打印")]
        PriceLable,
        /// <summary>
        /// 无单退货
        /// </summary>
        [Description("无单退货")]
        NoOrderNoRefund,

        /// <summary>
        /// 采购入库
        /// </summary>
        [Description("采购")]
        Purchase,

        /// <summary>
        /// 热卖商品
        /// </summary>
        [Description("热卖商品")]
        HotProduct,

        /// <summary>
        /// 其他出库
        /// </summary>
        [Description("其他")]
        Orther,
        None,
        NotSame,
        PanelGoodsList,
        ScanGoods,
        Dmwc,
        ExactFirst,
        ExpireDateRefresh,
        TemporaryPay,

        /// <summary>
        /// 组合商品（选择子商品）
        /// </summary>
        [Description("组合商品")]
        MakeUp
    }
}
