using Newtonsoft.Json;
using System.Collections.Generic;

namespace Member.Share.Models.Dto
{

    /// <summary>
    /// 会员充值-返回
    /// </summary>
    public class MemberRechargeData
    {
        /// <summary>
        /// Same paging envelope as MemberBalanceData, holding RechargeRecord rows. Pages, Size and
        /// Total are long and Current is int. A MaxLimit of -1 lifts the page cap. Records is null
        /// when the key is missing.
        /// </summary>
        [JsonProperty("countId")]
        public string CountId { get; set; }

        /// <summary>
        /// 当前页
        /// </summary>
        [JsonProperty("current")]
        public int Current { get; set; }

        [JsonProperty("hitCount")]
        public bool HitCount { get; set; }

        /// <summary>
        /// 分页最多显示数量【默认10】，-1 不受限制
        /// </summary>
        [JsonProperty("maxLimit")]
        public int MaxLimit { get; set; }

        [JsonProperty("optimizeCountSql")]
        public bool OptimizeCountSql { get; set; }

        /// <summary>
        /// 缺凑
        /// </summary>
        [JsonProperty("orders")]
        public List<OrderItem> Orders { get; set; }

        /// <summary>
        /// 总页数
        /// </summary>
        [JsonProperty("pages")]
        public long Pages { get; set; }

        /// <summary>
        /// 返回会员储值记录
        /// </summary>
        [JsonProperty("records")]
        public List<RechargeRecord> Records { get; set; }

        [JsonProperty("searchCount")]
        public bool SearchCount { get; set; }

        /// <summary>
        /// 每页查询数量
        /// </summary>
        [JsonProperty("size")]
        public long Size { get; set; }

        /// <summary>
        /// 符合条件的记录总数
        /// </summary>
        [JsonProperty("total")]
        public long Total { get; set; }
    }

    /// <summary>
    /// One recharge entry. ActualAmt, Balance, GiveBalance and similar amounts are strings in fen,
    /// so ActualAmt "10000" is 100.00 and GiveBalance "2000" is 20.00. Each must be parsed before
    /// use. MemberChannel here uses the channel codes listed on it, where 0 names a specific
    /// channel, while BalanceRecord always sends 0. OrderNo holds the platform recharge order, in
    /// place of OtherOrderNo on BalanceRecord. MemberCardNo and MemberNo are empty for third-party
    /// members. PhysicalCardNo carries the secondary card number.
    /// </summary>
    public class RechargeRecord
    {
        /// <summary>
        /// 实际储值金额，单位分
        /// </summary>
        [JsonProperty("actual_amt")]
        public string ActualAmt { get; set; }

        /// <summary>
        /// 本次交易完成后的会员余额，单位分
        /// </summary>
        [JsonProperty("balance")]
        public string Balance { get; set; }

        /// <summary>
        /// 交易唯一标识（自增）
        /// </summary>
        [JsonProperty("flow_id")]
        public string FlowId { get; set; }

        /// <summary>
        /// 储值赠送的额度，单位分
        /// </summary>
        [JsonProperty("give_balance")]
        public string GiveBalance { get; set; }

        /// <summary>
        /// 会员卡号，当会员类型为三方会员时为空
        /// </summary>
        [JsonProperty("member_card_no")]
        public string MemberCardNo { get; set; }

        /// <summary>
        /// 渠道0：支付宝收钱码，1：微信收钱码，2：京东收钱码， 3：翼支付收钱码，4：工行刷脸，5：建行刷脸，6：医保刷脸，7：三方会员，100：现金前台
        /// </summary>
        [JsonProperty("member_channel")]
        public int MemberChannel { get; set; }

        /// <summary>
        /// 会员编号，当会员类型为三方会员时为空
        /// </summary>
        [JsonProperty("member_no")]
        public string MemberNo { get; set; }

        /// <summary>
        /// 商户名称
        /// </summary>
        [JsonProperty("merchant_name")]
        public string MerchantName { get; set; }

        /// <summary>
        /// 商户编号
        /// </summary>
        [JsonProperty("merchant_no")]
        public string MerchantNo { get; set; }

        /// <summary>
        /// 会员名称
        /// </summary>
        [JsonProperty("nick_name")]
        public string NickName { get; set; }

        /// <summary>
        /// 收银员id
        /// </summary>
        [JsonProperty("operator_id")]
        public int OperatorId { get; set; }

        /// <summary>
        /// 收银员名称
        /// </summary>
        [JsonProperty("operator_name")]
        public string OperatorName { get; set; }

        /// <summary>
        /// 当前订单金额
        /// </summary>
        [JsonProperty("order_amt")]
        public string OrderAmt { get; set; }

        /// <summary>
        /// 平台储值订单编号
        /// </summary>
        [JsonProperty("order_no")]
        public string OrderNo { get; set; }

        /// <summary>
        /// 商户退款编号：退款时传入
        /// </summary>
        [JsonProperty("out_refund_no")]
        public string OutRefundNo { get; set; }

        /// <summary>
        /// 商户储值单号
        /// </summary>
        [JsonProperty("out_trade_no")]
        public string OutTradeNo { get; set; }

        /// <summary>
        /// 支付方式：1现金支付payChash，支付宝payAlipay，4微信支付payWeixin
        /// </summary>
        [JsonProperty("pay_type")]
        public int PayType { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        [JsonProperty("phone")]
        public string Phone { get; set; }

        /// <summary>
        /// 支付方式编码
        /// </summary>
        [JsonProperty("pm_sign")]
        public string PmSign { get; set; }

        /// <summary>
        /// 支付方式名称
        /// </summary>
        [JsonProperty("pm_sign_name")]
        public string PmSignName { get; set; }

        /// <summary>
        /// 平台手续费
        /// </summary>
        [JsonProperty("poundage")]
        public string Poundage { get; set; }

        /// <summary>
        /// 退款金额
        /// </summary>
        [JsonProperty("refund_amt")]
        public string RefundAmt { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [JsonProperty("remark")]
        public string Remark { get; set; }

        /// <summary>
        /// 退款状态:0-成功, 1-失败, -1-未退款
        /// </summary>
        [JsonProperty("return_status")]
        public int ReturnStatus { get; set; }

        /// <summary>
        /// 业务类型: 1-消费, 2-退款, 3-储值, 10-消费冲正
        /// </summary>
        [JsonProperty("status")]
        public int Status { get; set; }

        /// <summary>
        /// 门店id
        /// </summary>
        [JsonProperty("storeid")]
        public int Storeid { get; set; }

        /// <summary>
        /// 门店名
        /// </summary>
        [JsonProperty("storename")]
        public string StoreName { get; set; }

        /// <summary>
        /// 收银机编码
        /// </summary>
        [JsonProperty("terminal_no")]
        public string TerminalNo { get; set; }

        /// <summary>
        /// 收银机id
        /// </summary>
        [JsonProperty("terminalid")]
        public int TerminalId { get; set; }

        /// <summary>
        /// 交易日期
        /// </summary>
        [JsonProperty("trans_date")]
        public string TransDate { get; set; }

        /// <summary>
        /// 交易时间
        /// </summary>
        [JsonProperty("trans_time")]
        public string TransTime { get; set; }

        /// <summary>
        /// 交易类型: 0-会员充值涨值, 1-会员消费扣值, 3-消费冲正, 4-退款, 5-非会员充值
        /// </summary>
        [JsonProperty("trans_type")]
        public int TransType { get; set; }

        /// <summary>
        /// 副卡卡号
        /// </summary>
        [JsonProperty("physicalCardNo")]
        public string PhysicalCardNo { get; set; }
    }
    /// <summary>
    /// One sort instruction in a page response: Column names the field, and Asc is true for
    /// ascending and false for descending.
    /// </summary>
    public class OrderItem
    {
        /// <summary>
        /// 是否是升序
        /// </summary>
        [JsonProperty("asc")]
        public bool Asc { get; set; }

        /// <summary>
        /// 字段名
        /// </summary>
        [JsonProperty("column")]
        public string Column { get; set; }
    }
}
