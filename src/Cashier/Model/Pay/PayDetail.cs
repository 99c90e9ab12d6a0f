using Cashier.Common.Enums;
using PayEnums = Cashier.Common.Enums.PayEnums;
using Cashier.Model.Enums;
using Cashier.Model.Enums.Member;
using Cashier.Model.Member.Pay;

namespace Cashier.Model.Pay
{
    /// <summary>
    /// 支付明细对象
    /// </summary>
    public class PayDetail
    {
        /// <summary>
        /// PaymentMethodId, PaymentMethod and PmSign each identify the method. Nothing in this
        /// class keeps the three consistent.
        /// </summary>
        public long PaymentMethodId { get; set; }
        /// <summary>
        /// 1.支付宝支付 2.微信支付
        /// </summary>
        public MiveDorPaymentMethod PaymentMethod { get; set; }
        /// <summary>
        /// payCode
        /// </summary>
        public string PayCode { get; set; }
        /// <summary>
        /// 支付流程类型
        /// </summary>
        public PayEnums.PaymentType PaymentType { get; set; }

        /// <summary>
        /// 是否会员合并支付
        /// </summary>
        public bool IsMergePay { get; set; }

        /// <summary>
        /// A free-form channel sign with no link to PaymentMethod. Callers set both when both are
        /// read later.
        /// </summary>
        public string PmSign { get; set; }

        /// <summary>
        /// The display name is stored as given. It is not derived from PmSign.
        /// </summary>
        public string PmName { get; set; }


        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// 本位币金额
        /// </summary>
        public decimal FaceAmount { get; set; }

        /// <summary>
        /// 支付前金额
        /// </summary>
        public decimal PreAmount { get; set; }

        /// <summary>
        /// 支付后金额
        /// </summary>
        public decimal PostAmount { get; set; }

        /// <summary>
        /// /找零金额
        /// </summary>
        public decimal ChangeAmount { get; set; }

        /// <summary>
        /// 剩余金额
        /// </summary>
        public decimal WalletAmount { get; set; }

        /// <summary>
        /// 现金支付现金记录已达上限是否需要自动找零
        /// </summary>
        public bool IsCashAutoFullyPaid { get; set; }

        /// <summary>
        /// 订单支付流水
        /// </summary>
        [System.Obsolete("不使用这个，改为out_trade_no")]
        public string OrderPayNo { get; set; }

        /// <summary>
        /// 通道支付流水
        /// </summary>
        public string ChannelPayNo { get; set; }

        /// <summary>
        /// 订单退款流水号
        /// </summary>
        public string OrderRefundNo { get; set; }

        /// <summary>
        /// 通道退款流水号
        /// </summary>
        public string ChannelRefundNo { get; set; }

        /// <summary>
        /// 渠道
        /// </summary>
        public string PayChannelSign { get; set; }

        /// <summary>
        /// 渠道
        /// </summary>
        public string PayChannelAccount { get; set; }

        /// <summary>
        /// 公众id  参与分账业务时 为空
        /// </summary>
        public string AppId { get; set; }

        /// <summary>
        /// 用户在公众平台下的标识  参与分账业务时 为空
        /// </summary>
        public string OpenId { get; set; }


        /// <summary>
        /// These member fields sit beside PayMember and are not synchronised with it. A change to
        /// one is not reflected in the other.
        /// </summary>
        public string MemberNo { get; set; }

        public string MemberMobileNo { get; set; }
        public string MemberName { get; set; }

        /// <summary>
        /// long defaults to 0, so a payment without a member reads MemberId 0 rather than null.
        /// </summary>
        public long MemberId { get; set; }
        /// <summary>
        /// Also 0 when unset. Callers treat 0 as no level.
        /// </summary>
        public long MemberLevelId { get; set; }
        //会员卡相关信息
        public string CardNo { get; set; }
        /// <summary>
        /// Cardprepoint, CardChangePoint and CardAftPoint are stored independently. No arithmetic
        /// linking before, change and after is applied here.
        /// </summary>
        public decimal Cardprepoint { get; set; }

        /// <summary>
        /// CardChangePoint
        /// </summary>
        public decimal CardChangePoint { get; set; }

        /// <summary>
        /// Set by the caller with the others. Nothing checks that it matches the balance before the
        /// payment combined with the change.
        /// </summary>
        public decimal CardAftPoint { get; set; }
        /// <summary>
        /// 积分兑换规则
        /// </summary>
        public string PointExchangeRule { get; set; }

        /// <summary>
        /// 优惠券主键 选优惠券支付时必填
        /// </summary>
        public long CouponId { get; set; }

        /// <summary>
        /// 优惠券
        /// </summary>
        public string CouponNo { get; set; }
        /// <summary>
        /// 优惠券名字
        /// </summary>
        public string CouponName { get; set; }

        /// <summary>
        /// 优惠券渠道
        /// </summary>
        public CouponChannel CouponChannel { get; set; }

        /// <summary>
        /// 会员对象
        /// </summary>
        public QueryMemberModel PayMember { get; set; }

        /// <summary>
        /// 会员卡密码
        /// </summary>
        public string MemberCardPassword { get; set; }

        /// <summary>
        /// 叠加数量 无限制时为0  
        /// </summary>
        public int SuperpositionQuantity { get; set; }
        /// <summary>
        /// 参加自身(商品)叠加吗   
        /// </summary>
        public bool SelfSuperposition { get; set; }

        /// <summary>
        /// 参加外部(支付方式)叠加吗   
        /// </summary>
        public bool OuterSuperposition { get; set; }

        /// <summary>
        /// 可使用的最大金额 - 限额 - 0:无限额
        /// </summary>
        public decimal MaxAmount { get; set; }
        /// <summary>
        /// 主券Id
        /// </summary>
        public long MasterCouponId { get; set; }
        /// <summary>
        /// 礼品卡id
        /// </summary>
        public long GiftCardId { get; set; }
        /// <summary>
        /// 礼品卡名称
        /// </summary>
        public string GiftCardName { get; set; }
        /// <summary>
        /// 礼品卡卡号
        /// </summary>
        public string GiftCardNo { get; set; }
        /// <summary>
        /// 礼品卡物理卡号
        /// </summary>
        public string GiftCardChipNo { get; set; }

        /// <summary>
        /// 使用和包支付还是千丁支付
        /// </summary>
        public bool pmIntegral { get; set; }

        /// <summary>
        /// 额外对象 - 扩展
        /// </summary>
        public object Tag { get; set; }
        // 和旧版 兼容
        public BalanceDeductResult CardDeductResult { get; set; }
        // 和旧版 兼容
        /// <summary>
        /// TerminalTrace
        /// </summary>
        public string TerminalTrace { get; set; }
        // 和旧版 兼容
        /// <summary>
        /// TerminalTime
        /// </summary>
        public string TerminalTime { get; set; }
    }
}
