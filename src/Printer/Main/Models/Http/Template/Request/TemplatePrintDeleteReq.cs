using Newtonsoft.Json;

namespace Printer.Main.Models.Http.Template.Request
{
    /// <summary>
    /// JSON body that identifies the template to delete by its id.
    /// </summary>
    public class TemplatePrintDeleteReq{
        [JsonProperty("id")]
        public long Id { get; set; }
    }
}
