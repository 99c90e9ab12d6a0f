/*
 * Data for one member recharge order: the amounts and resulting balances and points, the member
 * and store it belongs to, and the payment method and channel. It also holds the order, payment
 * and refund numbers and status fields typed by enums. It has no logic; every member is an
 * auto-property, so numbers default to zero and strings to null until assigned.
 */
using Cashier.Model.Enums;
using Cashier.Model.Enums.Member;

namespace Cashier.Model.MemberModel
{
    /// <summary>
    /// 会员充值模型
    /// </summary>
    public class RechargeModel
    {
        /// <summary>
        /// ID
        /// </summary>
        public long id { get; set; }
        /// <summary>
        /// 充值金额
        /// </summary>
        public decimal amount { get; set; }
        /// <summary>
        /// 赠送金额
        /// </summary>
        public decimal giveAmount { get; set; }
        /// <summary>
        /// 充值前金额
        /// </summary>
        public decimal PreBalance { get; set; }
        /// <summary>
        /// 充值后金额
        /// </summary>
        public decimal PostBalance { get; set; }
        /// <summary>
        /// 赠送积分
        /// </summary>
        public int GiftPoint { get; set; }
        /// <summary>
        /// 充值后积分
        /// </summary>
        public int PostPoint { get; set; }


        /// <summary>
        /// createDate is kept as a string, so its format is whatever the producer supplies; nothing
        /// here parses it.
        /// </summary>
        public string createDate { get; set; }
        public long memberId { get; set; }
        public string memberName { get; set; }
        public string memberMobile { get; set; }
        public string memberNo { get; set; }
        public string memberCardNo { get; set; }
        public string createUser { get; set; }
        public long createUserId { get; set; }
        public decimal handleGiveAmount { get; set; }
        public long masterId { get; set; }
        public string memo { get; set; }
        public string orderNo { get; set; }
        public int orderSource { get; set; }
        public long payMethodId { get; set; }
        public string payMethodName { get; set; }
        public string payMethodSign { get; set; }
        public string posNo { get; set; }
        public long rechargeSchemeId { get; set; }
        public long storeId { get; set; }
        public long tenantId { get; set; }
        public int totalTime { get; set; }
        /// <summary>
        /// tradeStatus uses the TradeStatus enum, so an unassigned instance holds that enum's zero
        /// value.
        /// </summary>
        public TradeStatus tradeStatus { get; set; }
        public int valid { get; set; }
        public string orderPayNo { get; set; }
        public string channelPayNo { get; set; }
        /// <summary>
        /// The refund numbers sit beside the payment numbers, so one instance can carry both the
        /// payment identifiers and any refund identifiers.
        /// </summary>
        public string orderRefundNo { get; set; }
        public string channelRefundNo { get; set; }
        public string giveCoupon { get; set; }
        /// <summary>
        /// 上传状态 0：未上传  1上传中  2.成功  3.失败
        /// </summary>
        public TaskHandleStatus UploadStatus { get; set; }
        /// <summary>
        /// OrderType holds the zero value of RechargeOrderType until it is set.
        /// </summary>
        public RechargeOrderType OrderType { get; set; }
        public int refundFlag { get; set; }
        public string payTypeConvert { get; set; }
        public string terminalTrace { get; set; }
        public string terminalTime { get; set; }


    }
}
