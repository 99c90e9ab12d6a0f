using System.ComponentModel;

namespace Cashier.Common.Enums;

/// <summary>
/// Every value is positional, starting from Pname = 0. Adding or removing a member renumbers
/// everything after it, so new keys belong at the end.
/// </summary>
public enum TicketKeyType
{
    /// <summary>
    /// 商品名称
    /// </summary>
    Pname,
    /// <summary>
    /// 数量
    /// </summary>
    Quantity,
    /// <summary>
    /// 单价
    /// </summary>
    Price,
    /// <summary>
    /// 总价
    /// </summary>
    Amount,

    /// <summary>
    /// 条形码
    /// </summary>
    BarCode,

    /// <summary>
    /// 打印条形码
    /// </summary>
    PrintBarCode,

    /// <summary>
    /// 优惠价格
    /// </summary>
    SalePrice,

    /// <summary>
    /// 门店名称
    /// </summary>
    StoreName,

    /// <summary>
    /// 小票类型
    /// </summary>
    TicketType,
    /// <summary>
    /// 小票 订单 流水号
    /// </summary>
    FlowNo,
    /// <summary>
    /// 开单人
    /// </summary>
    SaleName,
    /// <summary>
    /// 订单号
    /// </summary>
    OrderNo,
    /// <summary>
    /// 小票 下单时间
    /// </summary>
    SaleTime,
    OrderQuantity,
    TotalQuantity,
    ReceivedAmount,  //订单实收
    ReceivableAmount, //应收金额
    DisCountAmount,
    /// <summary>
    /// 抹零金额
    /// </summary>
    [Description("抹零金额")]
    MalingAmount,
    /// <summary>
    /// 支付方式
    /// </summary>
    PayMode,
    /// <summary>
    /// 会员编号
    /// </summary>
    MemberNo,
    /// <summary>
    /// 会员名称
    /// </summary>
    MemberName,
    /// <summary>
    /// 增加的积分
    /// </summary>
    Addpoint,
    /// <summary>
    /// 剩余积分
    /// </summary>
    TotalPoint,
    /// <summary>
    /// 会员余额
    /// </summary>
    MemberBalance,

    MemberMobile,

    MemberCardNo,

    ContactPhone,
    /// <summary>
    /// 商品备注信息
    /// </summary>
    Remark,
    /// <summary>
    /// 商品集合
    /// </summary>
    Items,
    /// <summary>
    /// 通用文本
    /// </summary>
    GenerialText,

    /// <summary>
    /// None is 31 by position, not 0, so a default-initialized key reads as Pname rather than None.
    /// </summary>
    None,

    /// <summary>
    /// This is 32, the value right after None.
    /// </summary>
    PosNo, //机台号 允许手动录入，自定义生成，默认4位，POS号，自助收银机规则：001-099

    ShiftTime,

    FirstTime,

    LastTime,
    SaleQuantity,

    RefundQuantity,

    CashList,

    RechageList,

    WalletList,

    ProductList,

    OnceCardList,

    /// <summary>
    /// 小火收银 交班单
    /// </summary>
    SmallShopShift,

    /// <summary>
    /// 小火收银交班 模板 订单总订单量
    /// </summary>
    SmallShopTotalQuantity,

    /// <summary>
    /// 小火收银交班 模板 下单量
    /// </summary>
    SmallShopSaleQuantity,

    /// <summary>
    /// 小火退款 交班单
    /// </summary>
    SmallShopRefundQuantity,

    SmallShopPayList,

    ShiftPaidAmount, //本班次实收合计

    DifferenceAmount, //本班次溢缺合计

    RechargeAmount, //本班次充值金额

    BeforeAmount, //充值前的金额

    AfterAmount, //充值后的金额

    GiveInfo, //赠送内容；1张红包券礼包一个或多个商品，1团购券50元，2团购券10元，折扣：8.8折

    PrintTime,

    ExChangedBeforePoint,
    //兑换小票
    ExChangedBeforeAmount,
    ExChangedAftPoint,
    ExChangedAftAmount,
    ExChangedPoint,
    ExChangedAmount,
    ExChangedItems, //兑换商品名称

    ExChangedItemsHeader,       //表头
    ExChangedItemsSummary,      //合计

    ExchangedQuantity,
    /// <summary>
    /// 盘点小票
    /// </summary>
    ConfirmUser,

    CheckTime,

    CheckQuantity,

    CheckDetail,

    DeliveryAmount,


    TotalAmount,
    /// <summary>
    /// 外卖小票
    /// </summary>
    ReceiverMan,


    /// <summary>
    /// The plain and desensitized receiver numbers are separate keys, so a template picks one or
    /// the other by key.
    /// </summary>
    RecieverPhone,
    //脱敏
    RecieverPhoneDesensitization, //外卖收货人号码，脱敏

    RecieverAddress,

    OrderMemo,

    StrReceiveType, //配送方式

    DeliveryTime, //期好使时间

    OnceCardType, //单次卡类型

    OnceCardName, //单次卡名称

    AvailableNumber, //可用次数

    PurchaseOnceCardItems, //购买的次卡商品

    PurchaseOnceCardSummary,  //次卡合计

    CouponAmount,
    PointPay,
    PaymentAmount,   //金额明细中支付金额
    //优惠券包
    CouponPackageItems, //次卡领取详情
    CouponPackagePayMode,
    /// <summary>
    /// 交班单的积分换购功能
    /// </summary>
    ShiftPointExchangePayItems, //积分换购支付方式
    QueueNumber,
    ShiftBuyPlusMemberItems,  // 交班单的会员支付明细-包含会员积分换购的加购支付
    ShiftGiftCardPays, // 交班单的礼品卡支付明细
    SalesMan,   //销售人
    MemberCoupons, //赠送优惠券
    /// <summary>
    /// Besides MalingAmount, this is the only member carrying a Description attribute.
    /// </summary>
    [Description("正价金额")]
    NormalAmount,  //正价金额
    InvOpType,			//库存操作
    Kind,   //类型
    OrderTime,          //单据时间
    Supplier,  //供应商
    Move,
    TakeNo, //取餐号
    RefundTime,
    RefundAmt,
    OrderChannelName,
    Reason,//原因
    CAI_GOU_DAN_HAO,
    CHUAN_DI_RI_QI,
    CashierNo,
    DA_YIN_SHI_JIAN,
    DIAN_MING,
    DeliveryFeeVal,
    DispatchingParty,
    DocQty,
    GONGYING_SHANG,
    GenerateTime,
    GoodsInfoList,
    HE_JI,
    InvWasteDate,
    InvWasteNo,
    InvWasteReason,
    ItemList,
    ItemTotal,
    JIN_E,
    LEI_XIN,
    MarkDown,
    MemberBalAmt,
    MemberCurrBalAmt,
    MemberCurrPoint,
    MemberGiveBalAmt,
    MemberGivePoint,
    MemberSaleBalAmt,
    MemberTopUpBalAmt,
    MemberTradeNo,
    Operator,
    PaymentName,
    Phone,
    PosOrderAmt,
    PosOrderDiscountAmt,
    PosOrderRecAmt,
    ReceiptNo,
    ReceiptTime,
    RecoverPrint,
    RefundDate,
    SHANG_PING_DAN_HAO,
    SHANG_PING_LB,
    SHANG_PING_QFZ,
    SName,
    VirtualPhone,
    WasteReasonNote,
    XIAO_SHOU_BEI_ZHU,
    ZHI_DAN_REN,
    _打印时间,
    actualPayment,
    customer,
    customerAddress,
    customerPhone,
    discountTotalPrice,
    freight,
    goodInfo,
    longCode,
    orderTime,
    reason,
    recover,
    refundPrice,
    remark,
    returnOrderTime,
    takeOutSno,
    takeoutStatus,
    ticketHeading,
    totalPrice,
    tratSno,
    供应商,
    供应商单号,
    入库种类,
    单号,
    合计,
    备注,
    操作员,
    日期,
    汇总流水ID,
    表格内容,
    金额
}
