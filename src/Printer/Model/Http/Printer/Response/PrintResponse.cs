namespace Printer.Model.Http.Printer.Response
{
    using Newtonsoft.Json;

    /// <summary>
    /// 打印响应
    /// </summary>
    public class PrintResponse
    {
        /// <summary>
        /// Gets or sets 响应码
        /// </summary>
        [JsonProperty("code")]
        public int Code { get; set; }

        /// <summary>
        /// Gets or sets 响应消息
        /// </summary>
        [JsonProperty("message")]
        public string Message { get; set; }

        /// <summary>
        /// Gets a value indicating whether 是否响应成功
        /// </summary>
        public bool Success => this.Code == 0;
    }
}
