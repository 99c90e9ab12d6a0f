using System.ComponentModel;

namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// 扫呗快捷键 类型
    /// </summary>
    public enum MivedorHotKeyType
    {
        /// <summary>
        /// Only this member is fixed at 0. All others are numbered by position across the M_, P_
        /// and B_ groups, so inserting anywhere renumbers everything after it.
        /// </summary>
        [Description("商品改数")]M_GoodsQuantity = 0,
        [Description("商品改价")]M_GoodsPrice,
        [Description("商品折扣")]M_GoodsDiscount,
        [Description("删除商品")]M_GoodsDelete,
        [Description("清零")]M_ClearZero,
        [Description("去皮")]M_Peel,
        [Description("其他支付")]M_OrtherPay,
        [Description("清空商品")]M_GoodsClear,
        [Description("购物袋")]M_ShopBag,
        [Description("快速收银")]M_QuickPay,
        [Description("补打订单")]M_PrintPrivious,
        [Description("离线订单")]M_ArgueOrder,
        [Description("会员登录")]M_MemberLogin,
        [Description("会员注册")]M_MemberRegister,
        [Description("开钱箱")]M_OpenCash,
        [Description("小票打印开关")]M_PicketPrint,
        [Description("退货")]M_ReturnGoods,
        [Description("挂单/取单")]M_HangOrder,
        [Description("临时商品")]M_TempGoods,
        [Description("商品盘点")]M_StockCheck,
        [Description("选商品")]M_SelectGoods,
        [Description("快速调价")]M_QuickModifyPrice,

        [Description("扫呗校园通")]P_SchoolPay,
        [Description("扫码支付")]P_ScanPay,
        [Description("会员支付")]P_MemberPay,
        [Description("现金支付")]P_CashPay,
        [Description("离线码支付")]P_QRCodePay,
        [Description("组合支付")]P_UnionPay,

        [Description("整单改价")]P_WholeModifyPrice,
        [Description("整单减免")]P_WholeFree,
        [Description("整单打折")]P_WholeDiscount,
        [Description("抹角")]P_MoLingJiao,
        [Description("抹分")]P_MoLingFen,
        [Description("优惠券")]P_Coupon,
        [Description("本单备注")]P_OrderRemark,

        [Description("熄屏")]B_OffScreen,
        [Description("收银")]B_Cashier,
        [Description("订单")]B_Order,
        [Description("统计")]B_Statistics,
        [Description("交班")]B_ChangeShift,
        [Description("会员")]B_Member,
        [Description("数据同步")]B_DataSync,
        [Description("退出登录")]B_LoginOut,
        [Description("最小化")]B_Min,
        [Description("关闭软件")]B_Close,
        /// <summary>
        /// N_7, M_ProdAdd, M_ProdSub and P_SharePay come after the B_ group, so their values do not
        /// fall within their prefix group's range. Identify members by name or prefix, not by value
        /// range.
        /// </summary>
        [Description("碰一碰")] N_7,
        [Description("商品添数")]M_ProdAdd,
        [Description("商品减数")]M_ProdSub,
        [Description("分享付")]P_SharePay,
    }
}
