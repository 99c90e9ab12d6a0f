namespace Printer.Model.Printer
{
    using Newtonsoft.Json;

    /// <summary>
    /// Serializes to a single connectionType key; an unset value goes out as 0 rather than being
    /// left out.
    /// </summary>
    public class QueryModelReq
    {
        /// <summary>
        /// Gets or sets 连接类型
        /// </summary>
        [JsonProperty("connectionType")]
        public long ConnectionType { get; set; }
    }
}
