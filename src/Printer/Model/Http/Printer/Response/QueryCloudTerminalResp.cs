/*
 * Exposes the inherited Data payload as a TerminalModel, converting it once with ToDynamicObject
 * and caching the result; null Data yields null and is retried on the next read, while the setter
 * replaces the cached value.
 */
namespace Printer.Model.Http.Printer.Response
{
    using Cashier.Common.Http;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// QueryCloudTerminalResp
    /// </summary>
    public class QueryCloudTerminalResp : ApiResponse
    {
        private TerminalModel _actualData;

        public TerminalModel ActualData
        {
            get
            {
                return this._actualData ??= this.Data?.ToDynamicObject<TerminalModel>();
            }

            set => this._actualData = value;
        }
    }

    /// <summary>
    /// Target shape for that conversion, mapping only the terminalNo JSON field.
    /// </summary>
    public class TerminalModel
    {
        /// <summary>
        /// Gets or sets 设备编号
        /// </summary>
        [JsonProperty("terminalNo")]
        public string TerminalNo { get; set; }
    }
}
