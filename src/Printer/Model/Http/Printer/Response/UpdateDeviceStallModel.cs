namespace Printer.Model.Http.Printer.Response
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// UpdateDeviceStallModel
    /// </summary>
    public class UpdateDeviceStallModel
    {
        /// <summary>
        /// Gets or sets 设备Id
        /// </summary>
        [JsonProperty("deviceId", NullValueHandling = NullValueHandling.Ignore)]
        public long DeviceId { get; set; }

        /// <summary>
        /// Gets or sets 绑定策略实体列表
        /// </summary>
        [JsonProperty("bindStrategyRespList", NullValueHandling = NullValueHandling.Ignore)]
        public List<StallDeviceResp> BindStrategyRespList { get; set; }
    }
}
