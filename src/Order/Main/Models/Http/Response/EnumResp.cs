/*
 * Holds one code and name pair from an enumeration response; the name is passed through
 * LocalizationHelper.GetString whenever it is assigned, including during JSON deserialization.
 */
using Newtonsoft.Json;
using Shared.Language.Helper;

namespace Order.Main.Models.Http.Response
{
    /// <summary>
    /// 枚举值响应
    /// </summary>
    public class EnumResp
    {
        private string name;

        /// <summary>
        /// 编码
        /// </summary>
        [JsonProperty("code", NullValueHandling = NullValueHandling.Ignore)]
        public string Code { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name
        {
            get => name;
            // The getter returns the helper's result, never the raw text that was assigned.
            set => name = LocalizationHelper.GetString(value);
        }
    }
}
