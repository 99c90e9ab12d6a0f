/*
 * API response listing saved print templates. ActualData converts the untyped Data payload into
 * TemplatePrintResp objects on first access and caches the list.
 */
using Newtonsoft.Json;
using Cashier.Common.Http;

namespace Printer.Main.Models.Http.Template.Response
{

    public class QueryTemplatePrintResp:ApiResponse
    {
        private List<TemplatePrintResp>? _actualData;
        public List<TemplatePrintResp>? ActualData{
            // A converted list is cached. When Data is null nothing is cached, so the conversion
            // is retried on each read until Data is set. Assigning ActualData replaces the cache.
            get => _actualData ??= Data?.ToDynamicObject<List<TemplatePrintResp>>();
            set => _actualData = value;
        }
    }

    /// <summary>
    /// The fields mirror the PrintTemplate table model. StoreId and TenantId are strings here but
    /// nullable longs in PrintTemplate, so copying between the two needs a conversion.
    /// </summary>
    public class TemplatePrintResp
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("content")]
        public string Content { get; set; }
        
        [JsonProperty("createDate")]
        public string CreateDate { get; set; }

        [JsonProperty("defaultType")]
        public int DefaultType { get; set; }

        [JsonProperty("paperType")]
        public string PaperType { get; set; }

        [JsonProperty("templateStyle")]
        public string TemplateStyle { get; set; }

        [JsonProperty("templateSize")]
        public string TemplateSize { get; set; }

        [JsonProperty("remarks")]
        public string Remarks { get; set; }

        [JsonProperty("templatePrintStatus")]
        public int TemplatePrintStatus { get; set; }

        [JsonProperty("storeId")]
        public string StoreId { get; set; }

        
        [JsonProperty("templateName")]
        public string TemplateName { get; set; }

        [JsonProperty("templateType")]
        public int TemplateType { get; set; }

        [JsonProperty("tenantId")]
        public string TenantId { get; set; }

        [JsonProperty("updateDate")]
        public string UpdateDate { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }
        //新增字段
        [JsonProperty("bgUrl")]
        public string BgUrl { get; set; } //2023年3月23日 14:36:46
    }
}
