namespace Printer.Model.Http.Printer.Response
{
    using Newtonsoft.Json;

    /// <summary>
    /// DeviceSnoResp
    /// </summary>
    public class DeviceSnoResp
    {
        /// <summary>
        /// Gets or sets 小票机设备品牌ID
        /// </summary>
        [JsonProperty("brandId", NullValueHandling = NullValueHandling.Ignore)]
        public long BrandId { get; set; }

        /// <summary>
        /// Gets or sets 小票机设备品牌名称
        /// </summary>
        [JsonProperty("brandName", NullValueHandling = NullValueHandling.Ignore)]
        public string BrandName { get; set; }

        /// <summary>
        /// Gets or sets 连接方式 1-USB连接 2-COM连接 3-Net连接 4-LPT连接
        /// </summary>
        [JsonProperty("connectionType", NullValueHandling = NullValueHandling.Ignore)]
        public int ConnectionType { get; set; }

        /// <summary>
        /// Gets or sets 设备名称
        /// </summary>
        [JsonProperty("deviceName", NullValueHandling = NullValueHandling.Ignore)]
        public string DeviceName { get; set; }

        /// <summary>
        /// Gets or sets 设备编码
        /// </summary>
        [JsonProperty("deviceSn", NullValueHandling = NullValueHandling.Ignore)]
        public string DeviceSn { get; set; }

        /// <summary>
        /// Gets or sets 设备类型 1-TSC 2-SAT 3-168k
        /// </summary>
        [JsonProperty("deviceSubType", NullValueHandling = NullValueHandling.Ignore)]
        public int DeviceSubType { get; set; }

        /// <summary>
        /// Gets or sets 小票机设备型号ID
        /// </summary>
        [JsonProperty("modelId", NullValueHandling = NullValueHandling.Ignore)]
        public long? ModelId { get; set; }

        /// <summary>
        /// Gets or sets 小票机设备型号名称
        /// </summary>
        [JsonProperty("modelName", NullValueHandling = NullValueHandling.Ignore)]
        public string ModelName { get; set; }

        /// <summary>
        /// Gets or sets 序列号
        /// </summary>
        [JsonProperty("sno", NullValueHandling = NullValueHandling.Ignore)]
        public string Sno { get; set; }

        /// <summary>
        /// Gets or sets 是否打印钥匙小票
        /// </summary>
        [JsonProperty("isPrintKey", NullValueHandling = NullValueHandling.Ignore)]
        public int IsPrintKey { get; set; }
    }
}
