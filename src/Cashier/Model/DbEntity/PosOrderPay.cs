using Cashier.Common.Enums;
using Cashier.Model.Enums;
using Cashier.Model.Enums.Member;
using Cashier.Model.Member.Pay;

namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// Holds one payment applied to a sale order: method, amounts before and after, coupon, member
    /// card, gift card and third-party channel references. Times such as PayTime and Createdate are
    /// plain strings, so any sorting or comparing by time depends on their text format.
    /// </summary>
    public class PosOrderPay
    {
        //固定属性
        public long Id { get; set; }

        /// <summary>
        /// TenantId and StoreId scope the row. OrderID and OrderNo below tie it to its parent
        /// order.
        /// </summary>
        public long TenantId { get; set; }

        public long StoreId { get; set; }

        /// <summary>
        /// OrderID and OrderNo both point at the parent order. Set them together when a payment is
        /// copied or moved, or lookups by id and by number will disagree.
        /// </summary>
        public long OrderID { get; set; }
        public string OrderNo { get; set; }

        /// <summary>
        /// 关联付款ID，针对被溢余再支付的子付款
        /// </summary>
        public long OrgpayID { get; set; }
        /// <summary>
        /// 付款方式Id
        /// </summary>
        public long PaymentMethodId { get; set; }
        /// <summary>
        /// 付款方式
        /// </summary>
        public MiveDorPaymentMethod PaymentMethod { get; set; }
        /// <summary>
        /// 付款方式标记
        /// </summary>
        public string No { get; set; }
        /// <summary>
        /// 付款方式名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 付款号码
        /// </summary>
        public string PayNo { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public int Status { get; set; }
        /// <summary>
        /// 订单类型
        /// </summary>
        public MiveDorSaleOrderType OrderType { get; set; }

        /// <summary>
        /// 使用的会员券主券ID
        /// </summary>
        public long MasterCouponId { get; set; }
        /// <summary>
        /// 使用的会员优惠券ID
        /// </summary>
        public long CouponId { get; set; }
        /// <summary>
        /// 优惠券编号
        /// </summary>
        public string CouponNo { get; set; }
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName { get; set; }
        /// <summary>
        /// 优惠券渠道
        /// </summary>
        public CouponChannel CouponChannel { get; set; }
        //叠加使用张数 默认1 现金券目前只能为1
        public int SuperpositionQuantity { get; set; }
        //能与自身叠加
        public bool SelfSuperposition { get; set; }
        //能与外部叠加
        public bool OuterSuperposition { get; set; }

        /// <summary>
        /// 面额
        /// </summary>
        public decimal FaceAmount { get; set; }
        /// <summary>
        /// 本次应付
        /// </summary>
        public decimal Amount { get; set; }
        /// <summary>
        /// 实付
        /// </summary>
        public decimal PaidAmount { get; set; }
        /// <summary>
        /// 支付前
        /// </summary>
        public decimal PreAmount { get; set; }
        /// <summary>
        /// 支付后
        /// </summary>
        public decimal PostAmount { get; set; }
        /// <summary>
        /// 溢余
        /// </summary>
        public decimal Ramount { get; set; }
        /// <summary>
        /// 找零：仅有现金会找零，其它的都一样
        /// </summary>
        public decimal ChangeAmount { get; set; }
        /// <summary>
        /// 余额金额
        /// </summary>
        public decimal WalletAmount { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Memo { get; set; }
        /// <summary>
        /// 付款时间
        /// </summary>
        public string PayTime { get; set; }
        /// <summary>
        /// 完成时间
        /// </summary>
        public string FinishDate { get; set; }

        /// <summary>
        /// 是否以星币支付
        /// </summary>
        public bool PointFlag { get; set; }

        /// <summary>
        /// 美团渠道流水号，译：支付来源流水号
        /// </summary>
        public string OrderPayNo { get; set; }

        /// <summary>
        /// 支付渠道或第三方系统的支付流水号
        /// </summary>
        public string ChannelPayNo { get; set; }

        /// <summary>
        /// 第三方系统订单号
        /// </summary>
        public string ChannelOrderNo { get; set; }
        /// <summary>
        /// 第三方系统退款流水号
        /// </summary>
        public string OrderRefundNo { get; set; }
        /// <summary>
        /// 退款渠道交易流水号
        /// </summary>
        public string ChannelRefundNo { get; set; }

        /// <summary>
        /// 付款标记
        /// </summary>
        public string PayChannelSign { get; set; }

        /// <summary>
        /// 付款账号
        /// </summary>
        public string PayChannelAccount { get; set; }

        /// <summary>
        /// 小程序AppID
        /// </summary>
        public string AppId { get; set; }
        /// <summary>
        /// OpenID
        /// </summary>
        public string OpenId { get; set; }

        /// <summary>
        /// 会员卡号
        /// </summary>
        public string CardNo { get; set; }
        /// <summary>
        /// 会员卡支付前的余额
        /// </summary>
        public decimal CardPreAmount { get; set; }
        /// <summary>
        /// 会员卡支付后的余额
        /// </summary>
        public decimal CardAftAmount { get; set; }
        /// <summary>
        /// 支付前星币
        /// </summary>
        public decimal Cardprepoint { get; set; }
        /// <summary>
        /// 积分变化
        /// </summary>
        public decimal CardChangePoint { get; set; }
        /// <summary>
        /// 支付后星币
        /// </summary>
        public decimal CardAftPoint { get; set; }
        /// <summary>
        /// 积分兑换规则
        /// </summary>
        public string PointExchangeRule { get; set; }

        /// <summary>
        /// 会员ID
        /// </summary>
        public long MemberId { get; set; }
        /// <summary>
        /// 会员编码
        /// </summary>
        public string MemberNo { get; set; }
        /// <summary>
        /// 会员手机号
        /// </summary>
        public string MemberMobileNo { get; set; }
        /// <summary>
        /// 会员名称
        /// </summary>
        public string MemberName { get; set; }

        /// <summary>
        /// Member level id, stored next to MemberId and the other member fields of this payment.
        /// </summary>
        public long MemberLevelId { get; set; }
        /// <summary>
        /// 班次Id
        /// </summary>
        public long ShiftId { get; set; }
        /// <summary>
        /// 班次编码
        /// </summary>
        public string ShiftNo { get; set; }
        /// <summary>
        /// 班次名称
        /// </summary>
        public string ShiftName { get; set; }
        /// <summary>
        /// 操作人
        /// </summary>
        public string Createuser { get; set; }
        /// <summary>
        /// 创建日期
        /// </summary>
        public string Createdate { get; set; }
        /// <summary>
        /// 最后编辑者
        /// </summary>
        public string Modifyuser { get; set; }
        /// <summary>
        /// 最后编辑日期
        /// </summary>
        public string Modifydate { get; set; }
        /// <summary>
        /// 业务排序
        /// </summary>
        public int SortOrder { get; set; }

        /// <summary>
        /// 会员卡密码
        /// </summary>
        public string MemberCardPassword { get; set; }

        /// <summary>
        /// 最大可支付金额
        /// </summary>
        public decimal MaxAmount { get; set; }

        /// <summary>
        /// 礼品卡Id
        /// </summary>
        public long GiftCardId { get; set; } = 0;
        /// <summary>
        /// 礼品卡名称
        /// </summary>
        public string GiftCardName { get; set; }

        /// <summary>
        /// 礼品卡编号
        /// </summary>
        public string GiftCardNo { get; set; }
        /// <summary>
        /// 礼品卡芯片编号
        /// </summary>
        public string GiftCardChipNo { get; set; }

        /// <summary>
        /// 参与积分互动
        /// </summary>
        public bool pmIntegral { get; set; }

        /// <summary>
        /// 扩展使用
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// 会员卡支付的结果
        /// </summary>
        public BalanceDeductResult CardDeductResult { get; set; }

        /// <summary>
        /// 支付编号
        /// </summary>
        public string PayCode { get; set; }

        /// <summary>
        /// Trace and time of the terminal request that made this payment. RefundTerminalTrace and
        /// RefundTerminalTime below hold the same pair for a refund, so both can live on one row.
        /// </summary>
        public string TerminalTrace { get; set; }

        public string TerminalTime { get; set; }

        /// <summary>
        /// Out trade number, kept apart from OrderNo, PayNo, ChannelPayNo and ChannelOrderNo. Each
        /// of these is a separate reference and none is derived from another here.
        /// </summary>
        public string OutTradeNo { get; set; }
        
        /// <summary>
        /// Code and name of the payment type, stored as plain strings beside the PaymentMethod
        /// enum. Nothing in this class keeps the strings and the enum in agreement.
        /// </summary>
        public string PaymentTypeCode { get; set; }
        
        public string PaymentType { get; set; }

        /// <summary>
        /// 第三方支付的内容
        /// </summary>
        public string ThridPayContent { get; set; }

        /// <summary>
        /// Terminal trace and time for the refund request. They are separate from TerminalTrace and
        /// TerminalTime, so refunding does not overwrite the original payment's values.
        /// </summary>
        public string RefundTerminalTrace { get; set; }

        public string RefundTerminalTime { get; set; }
    }
}
