/*
 * Operation menu entries. HangOrder is 0 and the rest number implicitly, so TuanGou is 13. Only
 * those first fourteen members carry a Chinese Description caption.
 */
using System.ComponentModel;

namespace Cashier.Model
{
    public enum OperationMenus
    {
        [Description("取单")]
        HangOrder = 0,
        [Description("快速收银")]
        QuickPay,
        [Description("选商品")]
        SelectGoods,
        [Description("购物袋")]
        ShopBag,
        [Description("临时商品")]
        TempGoods,
        [Description("临时称重")]
        TempWeightGoods,
        [Description("商品盘点")]
        StockCheck,
        [Description("快速调价")]
        QuickModifyPrice,
        [Description("离线订单")]
        ArgueOrder,
        [Description("退货")]
        ReturnGoods,
        [Description("开钱箱")]
        OpenCash,
        [Description("整单备注")]
        OrderRemark,
        [Description("凑整")]
        Combine,
        [Description("团购")]
        TuanGou,
        // Menu entries the sort settings and the cart buttons name; they follow the members above
        // so the saved numbers of those stay the same.
        PrintReceipt,
        /// <summary>
        /// PrintReceipt takes 14, so WeightBalance is 15 and the run ends at WholeDiscount = 38.
        /// None of these later members has a Description, so a caption lookup finds nothing for
        /// them.
        /// </summary>
        WeightBalance,
        Hanging,
        Cancel,
        PrintQR,
        Shift,
        ColleagueDiscount,
        Query,
        EodFinalize,
        Non_sales,
        Meb,
        Order,
        SaleCommandExt,
        RefundGoods,
        AssociatePhone,
        CancelOrder,
        CheckoutOrder,
        GroupBuyCoupon,
        GroupBuyFunc,
        InquirePrices,
        IntegralExchange,
        MemberCenter,
        OtherOperations,
        ReceptionEquipment,
        /// <summary>
        /// This WholeDiscount (38) is unrelated to enumHotKeyType.WholeDiscount (18); the two
        /// values cannot be cast between enums.
        /// </summary>
        WholeDiscount
    }
}
