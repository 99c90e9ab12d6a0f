namespace Printer.Model.Http.Printer.Response
{
    using Newtonsoft.Json;

    /// <summary>
    /// DeviceBrandResp
    /// </summary>
    public class DeviceBrandResp
    {
        /// <summary>
        /// Gets or sets 小票机设备品牌ID
        /// </summary>
        [JsonProperty("brand_id")]
        public long BrandId { get; set; }

        /// <summary>
        /// Gets or sets 小票机设备品牌名称
        /// </summary>
        [JsonProperty("brand_name")]
        public string BrandName { get; set; }
    }
}
