using System.ComponentModel;

namespace Printer.Core.Enums
{
    /// <summary>
    /// The Description attributes hold display text, read through reflection. Values are implicit,
    /// so each member's number follows declaration order. Inserting or reordering members shifts
    /// every later number for anything that stores them as integers. Unknown has no description.
    /// </summary>
    public enum PrintKeyType
    {
        [Description("票头图片")]
        TicketHeaderImage,
        [Description("门店名称")]
        StoreName,
        [Description("单据类型")]
        DocumentType,
        [Description("票头信息")]
        TicketHeaderInfo,
        [Description("商品信息")]
        ProductInfo,
        [Description("结账信息")]
        CheckoutInfo,
        [Description("实付金额")]
        ActualPrice,
        [Description("支付方式")]
        PaymentMethod,
        [Description("会员信息")]
        MemberInfo,
        [Description("票尾信息")]
        ReceiptFooterInfo,
        [Description("门店二维码")]
        ShuffleCode,
        [Description("票尾图片")]
        ReceiptFooterImage,
        [Description("结账时间")]
        CheckOutTime,
        [Description("流水号")]
        Trace,
        [Description("订单号")]
        OrderNo,
        [Description("收银员")]
        CashierName,
        [Description("商品名称")]
        ProductName,
        [Description("原价")]
        OriginPrice,
        [Description("单价")]
        Price,
        [Description("数量/重量")]
        Actual,
        [Description("单位")]
        Unit,
        [Description("小计")]
        Amt,
        [Description("商品总数")]
        ProductCount,
        [Description("原价金额")]
        OriginAmt,
        [Description("优惠金额")]
        DisAmt,
        [Description("会员名称")]
        MemberName,
        [Description("手机号码")]
        MemberPhone,
        [Description("核销积分")]
        UesPoints,
        [Description("抵扣积分")]
        DeductAmt,
        [Description("赠送积分")]
        GivePoints,
        [Description("剩余积分")]
        MemberPoints,
        [Description("剩余余额")]
        MemberBalance,
        [Description("门店地址")]
        StoreAddress,
        [Description("门店电话")]
        StorePhone,
        [Description("票尾备注")]
        Remark,
        [Description("小票条码")]
        BarCode,
        Unknown
    }
}
