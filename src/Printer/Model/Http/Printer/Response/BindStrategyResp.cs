namespace Printer.Model.Http.Printer.Response
{
    using Newtonsoft.Json;

    /// <summary>
    /// BindStrategyResponse
    /// </summary>
    public class BindStrategyResp
    {
        /// <summary>
        /// Gets or sets 设备id
        /// </summary>
        [JsonProperty("deviceId", NullValueHandling = NullValueHandling.Ignore)]
        public long DeviceId { get; set; }

        /// <summary>
        /// Gets or sets id
        /// </summary>
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public long Id { get; set; }

        /// <summary>
        /// Gets or sets 设备编号
        /// </summary>
        [JsonProperty("posNo", NullValueHandling = NullValueHandling.Ignore)]
        public string PosNo { get; set; }

        /// <summary>
        /// Gets or sets 状态0-禁用，1-启用
        /// </summary>
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public long Status { get; set; }

        /// <summary>
        /// Gets or sets 策略Id
        /// </summary>
        [JsonProperty("strategyId", NullValueHandling = NullValueHandling.Ignore)]
        public string StrategyId { get; set; }
    }
}
