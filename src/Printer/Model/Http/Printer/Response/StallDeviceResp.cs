namespace Printer.Model.Http.Printer.Response
{
    using Newtonsoft.Json;

    /// <summary>
    /// StallDeviceResp
    /// </summary>
    public class StallDeviceResp
    {
        /// <summary>
        /// Gets or sets 策略类型0-机位，1-播放列表
        /// </summary>
        [JsonProperty("strategyType", NullValueHandling = NullValueHandling.Ignore)]
        public long StrategyType { get; set; }

        /// <summary>
        /// Gets or sets 机位id
        /// </summary>
        [JsonProperty("stallId", NullValueHandling = NullValueHandling.Ignore)]
        public long StallId { get; set; }
    }
}
