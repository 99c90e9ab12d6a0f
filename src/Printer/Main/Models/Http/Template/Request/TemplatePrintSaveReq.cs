/*
 * JSON body for saving a print template. JsonProperty maps each PascalCase property to its
 * camelCase wire name.
 */
using Newtonsoft.Json;

namespace Printer.Main.Models.Http.Template.Request
{

    public class TemplatePrintSaveReq
    {
        [JsonProperty("content")]
        public string Content { get; set; }

        [JsonProperty("defaultType")]
        public int DefaultType { get; set; }

        /// <summary>
        /// With Newtonsoft's default settings, a null Id is written as "id": null rather than being
        /// left out.
        /// </summary>
        [JsonProperty("id")]
        public long? Id { get; set; }

        [JsonProperty("paperType")]
        public string? PaperType { get; set; }

        [JsonProperty("templateStyle")]
        public string? TemplateStyle { get; set; }

        [JsonProperty("templateSize")]
        public string? TemplateSize { get; set; }

        [JsonProperty("remarks")]
        public string? Remarks { get; set; }

        /// <summary>
        /// Plain int fields are always sent, and 0 is written when they are not set.
        /// </summary>
        [JsonProperty("templatePrintStatus")]
        public int TemplatePrintStatus { get; set; }

        [JsonProperty("templateName")]
        public string? TemplateName { get; set; }

        [JsonProperty("templateType")]
        public int TemplateType { get; set; }

        [JsonProperty("version")]
        public string? Version { get; set; }

        [JsonProperty("bgUrl")]
        public string? BgUrl { get; set; }
    }
}
