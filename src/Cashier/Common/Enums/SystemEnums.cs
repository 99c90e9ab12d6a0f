using Cashier.Common.Base;
using System.ComponentModel;

namespace Cashier.Common.Enums
{
    /// <summary>
    /// 活动对象
    /// </summary>
    public enum ActivityType
    {
        /// <summary>
        /// 无优惠
        /// </summary>
        [Description("无优惠")]
        None = 0,

        /// <summary>
        /// 抹分
        /// </summary>
        [Description("抹分")]
        RoundFen = 1,

        /// <summary>
        /// 抹角
        /// </summary>
        [Description("抹角")]
        RoundJiao = 2,

        /// <summary>
        /// 整单改价
        /// </summary>
        [Description("整单改价")]
        WholeBargain = 3,

        /// <summary>
        /// 整单减免
        /// </summary>
        [Description("整单减免")]
        WholeReduction = 4,

        /// <summary>
        /// 整单打折
        /// </summary>
        [Description("整单打折")]
        WholeDiscount = 5,

        /// <summary>
        /// 赠品
        /// </summary>
        [Description("赠品")]
        ManualGive = 6,

        /// <summary>
        /// 商品打折
        /// </summary>
        [Description("商品打折")]
        ManualDiscount = 7,

        /// <summary>
        /// 单品改价
        /// </summary>
        [Description("单品改价")]
        ManualAdjustPrice = 8,

        /// <summary>
        /// 支付优惠
        /// </summary>
        [Description("支付优惠")]
        PayDiscount = 9,

        /// <summary>
        /// 会员优惠
        /// </summary>
        [Description("会员优惠")]
        MemberPrice = 10,

        /// <summary>
        /// 积分抵扣
        /// </summary>
        [Description("积分抵扣")]
        MemberPoint = 11,

        /// <summary>
        /// 三方团购券
        /// </summary>
        [Description("三方团购券")]
        ThridGroupCoupon = 12,

        /// <summary>
        /// 三方代金券
        /// </summary>
        [Description("三方代金券")]
        ThridVoucherCoupon = 13,

        /// <summary>
        /// 促销活动
        /// </summary>
        [Description("促销活动")]
        PromotionAct = 100,
        BuyGift,
        Coupon,
        Custom,
        FullDiscount,
        FullReduction,
        IOT,
        MLM,
        MarketingActivityAward,
        MarketingAuto,
        MarketingManual,
        MarketingSelfAward,
        MemberDay,
        NfullNumDiscount,
        NfullPriceDiscount,
        OrderAuto,
        OrderDiscount,
        OrderManual,
        OrderPrior,
        PairDiscount,
        ProductChangePrice,
        ProductDiscount,
        ProductRefund,
        ProductSpecialOffers,
        Recharge,
        RedEnvelope,
        RedEnvelopeCode,
        ScoreActivity,
        ScorePrior,
        SecondHalfPrice,
        SpecialPrice,
        StaffDiscount,
        VoucherCoupon,
        iCard消费券,
        兑换券,
        券,
        次数卡,
        赠人民币,
        赠券
    }

    /// <summary>
    /// Values are implicit: 0 for TrialPeriodOneDay up to 7 for Expired. Reordering or inserting
    /// members changes the numbers of the members after the change.
    /// </summary>
    public enum ActivationStatus
    {
        TrialPeriodOneDay,
        TrialPeriod15Day,
        NotActive,
        Reviewing,
        Reject,
        Active,
        ExpiringSoon7Day,
        Expired,
        Activated,
        DuringActivation,
        IsGracePeriod,
        IsReminded,
        Gray,
        Trialing,
        Warning,
        Error,
        Activated_2,
        Warning_2
    }
    /// <summary>
    /// 打印模板数据源
    /// </summary>
    public enum DataSource
    {
       /// <summary>
       /// Default is 0, the value an unset field holds.
       /// </summary>
       Default,
       PayItems,
       OrderItem,
       OrderAmount
    }
    /// <summary>
    /// 打印内容
    /// </summary>
    public enum DataType
    {
        /// <summary>
        /// None is 0, the value an unset field holds.
        /// </summary>
        None,
        Simple,
        List,
        Bitmap,
        Text,
        BarCode
    }
    /// <summary>
    /// 对齐方式
    /// </summary>
    public enum AlignStyle
    {
        Left,
        Center,
        Right
    }
    /// <summary>
    /// 字体样式
    /// </summary>
    public enum FontStyle
    {
        /// <summary>
        /// The trailing pairs are width and height flags. W_H_Bold is 3, which is WidthBold |
        /// HeightBold (1 | 2). Bold is 4, a separate bit outside the pair. The type shares its name
        /// with System.Windows.FontStyle, so code importing both namespaces must qualify it.
        /// </summary>
        NomalFont = 0, // 0, 0
        WidthBold = 1, // 1, 0
        HeightBold = 2, // 0, 1
        W_H_Bold = 3, // 1, 1, 放大
        Bold = 4 // 粗体
    }

    /// <summary>
    /// Implicit values run from 0 for None to 9 for TwoColumnMultiRow. Inserting a member renumbers
    /// the members after it.
    /// </summary>
    public enum ControlType
    {
        None,
        Single,
        Table,
        TwoColums,
        BarCode,
        QrCode,
        BitMap,
        Rows,
        MuilColums,
        TwoColumnMultiRow
    }

    /// <summary>
    /// 外卖教育优惠类型
    /// </summary>
    public enum EduPayType
    {
        /// <summary>
        /// 教育出行付
        /// </summary>
        SchoolPay,
        /// <summary>
        /// 餐标付
        /// </summary>
        CateringPay,
        HMBDPAY,
        NetStockIn,
        RuYiPay,
        YiYingTong,
        支付宝,
    }

    /// <summary>
    /// 用餐类型
    /// </summary>
    public enum FoodType
    {
        /// <summary>
        /// Numbering starts at 1, so 0, the value of an unset field, is not a named member.
        /// </summary>
        DineIn = 1,
        Takeaway = 2,
        Delivery = 3,
        Pickup = 4,
    }
    /// <summary>
    /// 优惠模式
    /// </summary>
    public enum DiscountMode
    {
        /// <summary>
        /// 无优惠模式
        /// </summary>
        [Description("无优惠模式")]
        None = 0,

        /// <summary>
        /// 金额立减
        /// </summary>
        [Description("金额立减")]
        ReduceAmount = 1,

        /// <summary>
        /// 金额折扣
        /// </summary>
        [Description("金额折扣")]
        OffAmount = 2,
        OneOff,
        Price,
    }

    /// <summary>
    /// 优惠对象
    /// </summary>
    public enum DiscountObject
    {

        /// <summary>
        /// 无优惠对象
        /// </summary>
        [Description("无优惠对象")]
        None = 0,

        /// <summary>
        /// 整单
        /// </summary>
        [Description("整单")]
        WholeDiscount = 1,

        /// <summary>
        /// 商品
        /// </summary>
        [Description("商品")]
        ProductDiscount = 2,
        Head,
        OnlyPrice,
    }


    /// <summary>
    /// 日期类型
    /// </summary>
    public enum DateType
    {
        /// <summary>
        /// 自定义
        /// </summary>
        [Description("自定义")]
        None = 0,

        /// <summary>
        /// 今天
        /// </summary>
        [Description("今天")]
        Today = 1,

        /// <summary>
        /// 昨天
        /// </summary>
        [Description("昨天")]
        Yesterday = 2,

        /// <summary>
        /// 周
        /// </summary>
        [Description("周")]
        Week = 3,

        /// <summary>
        /// 月
        /// </summary>
        [Description("月")]
        Month = 4,

        /// <summary>
        /// 近7天
        /// </summary>
        [Description("近7天")]
        InThePastSevenDays = 5,

        /// <summary>
        /// 近30天
        /// </summary>
        [Description("近30天")]
        InThePastThirtyDays = 6,

        /// <summary>
        ///自定义类型
        /// </summary>
        [Description("自定义")]
        Custom = 7,
        LastWeek,
        WeekBeginning,
    }
}
