/*
 * Shapes an OEM info response: ApiResponse carries data with an id, a name plus localized names,
 * and a config of background, logo and colour strings. JsonProperty maps hyphenated keys such as
 * name_zh-HK onto valid property names, and the name_ms-MY key binds to name_id_MY.
 */
using Cashier.Service.ServerApi.Model;
using Newtonsoft.Json;

namespace Cashier.Model.OEM
{
    public class OemInfo : ApiResponse
    {
        public OemInfo_Data data { get; set; }
    } 
    public class OemInfo_Data
    {
        public string id { get; set; }
        public string name { get; set; }
        [JsonProperty("name_zh-HK")]
        public string name_zh_HK { get; set; }
        [JsonProperty("name_en-US")]
        public string name_en_US { get; set; }
        [JsonProperty("name_id-ID")]
        public string name_id_ID { get; set; }
        [JsonProperty("name_ms-MY")]
        public string name_id_MY { get; set; }
        public OemInfo_Config config { get; set; }
    }
    public class OemInfo_Config
    {
        public string loginBg { get; set; } 
        public string mainBg { get; set; }  
        public string logoUrl { get; set; } 
        public string primaryColor { get; set; } 
        public string secondaryColor { get; set; }
    }  
}
