using Newtonsoft.Json;

namespace Member.Share.Models.Dto
{
    /// <summary>
    /// Refund request for stored value. Balance, GiveBalance and Score are ints, while the history
    /// records carry amounts as strings. PayType 7 means the local member card. For stored-value
    /// payments PmSign includes the channel number.
    /// </summary>
    public class MemberRefundBalanceQuery
    {
        /// <summary>
        /// 储值金额
        /// </summary>
        [JsonProperty("balance")] public int Balance { get; set; }

        /// <summary>
        /// 赠送金额
        /// </summary>
        [JsonProperty("giveBalance")] public int GiveBalance { get; set; }

        /// <summary>
        /// 交易号
        /// </summary>
        [JsonProperty("outTradeNo")] public string OutTradeNo { get; set; }

        /// <summary>
        /// 支付方式（7=本地会员卡）
        /// </summary>
        [JsonProperty("payType")] public int PayType { get; set; }

        /// <summary>
        /// 储值支付编码（储值支付如：alipay,wechat,jqjPay,cph_177_0,jhx_1包含渠道编号。其他根据支付方式编码传值）
        /// </summary>
        [JsonProperty("pmSign")] public string PmSign { get; set; }

        /// <summary>
        /// 储值支付方式名称
        /// </summary>
        [JsonProperty("pmSignName")] public string PmSignName { get; set; }

        /// <summary>
        /// 积分
        /// </summary>
        [JsonProperty("score")] public int Score { get; set; }
    }
}
