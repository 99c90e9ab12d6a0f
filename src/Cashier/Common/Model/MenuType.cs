using System.ComponentModel;

namespace Cashier.Common.Model
{
    /// <summary>
    /// 菜单分类
    /// </summary>
    public enum MenuType
    {
        /// <summary>
        /// 收银
        /// </summary>
        [Description("收银")]
        Cashier = 0,

        /// <summary>
        /// 接单
        /// </summary>
        [Description("接单")]
        TakingOrder = 1,

        /// <summary>
        /// 订单
        /// </summary>
        [Description("订单")]
        Order = 2,

        /// <summary>
        /// 商品
        /// </summary>
        [Description("商品")]
        Goods = 3,

        /// <summary>
        /// 会员
        /// </summary>
        [Description("会员")]
        Member = 4,

        /// <summary>
        /// 交班
        /// </summary>
        [Description("交班")]
        ChangeShift = 5,

        /// <summary>
        /// 后台
        /// </summary>
        [Description("后台")]
        Background = 6,

        /// <summary>
        /// 设置
        /// </summary>
        [Description("设置")]
        Setting = 7,

        /// <summary>
        /// 统计
        /// </summary>
        [Description("统计")]
        Statistics = 8,

        /// <summary>
        /// 标签
        /// </summary>
        [Description("标签")]
        Label = 9,

        /// <summary>
        /// 入库
        /// </summary>
        [Description("入库")]
        WarehouseIn = 10,

        /// <summary>
        /// 出库
        /// </summary>
        [Description("出库")]
        WarehouseOut = 11,

        /// <summary>
        /// 要货
        /// </summary>
        [Description("要货")]
        ReciveGoods = 12,

        /// <summary>
        /// 收货
        /// </summary>
        [Description("收货")]
        RequireGoods = 13,

        /// <summary>
        /// 库存
        /// </summary>
        [Description("库存")]
        Inventory = 14,

        /// <summary>
        /// 小蓝店长
        /// </summary>
        [Description("小蓝店长")]
        DraveRio = 15,

        /// <summary>
        /// 其他
        /// </summary>
        [Description("其他")]
        Other = 16,
        BatchInvGive,
        BatchStockIn,
        Commodity,
        Dining_ManageCenter,
        GoodsWeighMenu,
        QuickStore_TakeFood,
        积分
    }
}
