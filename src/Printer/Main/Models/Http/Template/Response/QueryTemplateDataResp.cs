/*
 * API response carrying template field definitions. The untyped Data payload is turned into a list
 * of TemplateDataResp the first time ActualData is read, and each entry maps camelCase JSON names
 * onto PascalCase properties.
 */
using Newtonsoft.Json;
using Cashier.Common.Http;

namespace Printer.Main.Models.Http.Template.Response
{
    public class QueryTemplateDataResp:ApiResponse
    {
        private List<TemplateDataResp>? _actualData;
        
        public List<TemplateDataResp>? ActualData{
            // A converted list is cached. A null Data leaves it null and retries on later reads,
            // and assigning ActualData replaces the cache.
            get => _actualData ??= Data?.ToDynamicObject<List<TemplateDataResp>>();
            set => _actualData = value;
        }

    }
    public class TemplateDataResp{
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("attrKey")]
        public string AttrKey { get; set; }

        [JsonProperty("attrName")]
        public string AttrName { get; set; }

        [JsonProperty("attrShowMode")]
        public int AttrShowMode { get; set; }

        [JsonProperty("attrType")]
        public int AttrType { get; set; }

        [JsonProperty("defaultValue")]
        public string DefaultValue { get; set; }

        [JsonProperty("groupKey")]
        public string GroupKey { get; set; }

        [JsonProperty("groupName")]
        public string GroupName { get; set; }

        [JsonProperty("locationType")]
        public int LocationType { get; set; }

        [JsonProperty("orderNum")]
        public int OrderNum { get; set; }

        /// <summary>
        /// A JSON boolean maps directly onto Selected.
        /// </summary>
        [JsonProperty("selected")]
        public bool Selected { get; set; }

        [JsonProperty("showType")]
        public int ShowType { get; set; }

        [JsonProperty("templateDataStatus")]
        public int TemplateDataStatus { get; set; }
    }
}
