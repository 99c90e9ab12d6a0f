using Newtonsoft.Json;

namespace Member.Share.Models.Dto
{
    /// <summary>
    /// 查询余额充值信息(暂只支持商银信现金/积分充值结果查询)
    /// </summary>
    public class ReqQueryRecharge
    {
        /// <summary>
        /// 终端交易时间 YYYYMMDDhhmmss
        /// </summary>
        [JsonProperty("terminalTime")]
        public string TerminalTime { get; set; } = null!;

        /// <summary>
        /// 终端交易流水号
        /// </summary>
        [JsonProperty("terminalTrace")]
        public string TerminalTrace { get; set; } = null!;

        /// <summary>
        /// 平台交易流水号
        /// </summary>
        [JsonProperty("tradeNo")]
        public string TradeNo { get; set; } = null!;
    }
}
