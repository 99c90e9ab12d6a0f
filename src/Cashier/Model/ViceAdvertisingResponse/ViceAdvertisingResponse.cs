/*
 * Newtonsoft.Json reply carrying ad entries. The ad list arrives as a JSON string in ad_list, and
 * AdList parses that string into AdItem objects on demand.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Cashier.Model.ViceAdvertisingResponse
{
    public class ViceAdvertisingResponse
    {
        [JsonProperty("return_code")]
        public string ReturnCode { get; set; }

        [JsonProperty("return_msg")]
        public string ReturnMsg { get; set; }
        
        [JsonProperty("result_code")]
        public string ResultCode { get; set; }

        [JsonProperty("trace_no")]
        public string TraceNo { get; set; }

        [JsonProperty("key_sign")]
        public string KeySign { get; set; }

        /// <summary>
        /// Raw ad list text; the JSON nests the list as a string, which AdList parses.
        /// </summary>
        [JsonProperty("ad_list")]
        public string AdListString { get; set; }

        [JsonProperty("add_status")]
        public string AddStatus { get; set; }

        /// <summary>
        /// JsonIgnore keeps this out of serialization, so the list is not written next to ad_list.
        /// </summary>
        [JsonIgnore]
        public List<AdItem> AdList
        {
            // Parses on every access and returns a new list, so edits to a returned list are lost
            // and each read repeats the parse; keep the result when reading it often. Malformed
            // text throws from JsonConvert, and the literal text null yields null rather than an
            // empty list.
            get
            {
                // Null or empty text gives an empty list instead of null.
                if(string.IsNullOrEmpty(AdListString))
                {
                    return new List<AdItem>();
                }    
                return JsonConvert.DeserializeObject<List<AdItem>>(AdListString);
            }
        }
        
    }

    /// <summary>
    /// One ad entry. Apart from OperateType every field is a string, so numeric ones such as AdId
    /// and RemainSecond must be parsed by the consumer.
    /// </summary>
    public class AdItem
    {
        /// <summary>
        /// 图片地址，支持jpg、png，图片宽度要求不能小于795px （如果图片地址是多张图片逗号隔开的话，需要把第一张的图片也配置到这里，因为广告机里面需要把第一张图片做胜利轮播图）
        /// </summary>

        [JsonProperty("ad_backing_url")]
        public string AdBackingUrl { get; set; }

        /// <summary>
        /// 广告ID；数字，从1开始连续编号
        /// </summary>
        [JsonProperty("ad_id")]
        public string AdId { get; set; }

        /// <summary>
        /// 跳转的商品url地址，图片和视频超链到此url中；成功后如果需要跳转 此字段必填
        /// </summary>
        [JsonProperty("ad_linkurl")]
        public string AdLinkUrl { get; set; }

        /// <summary>
        /// 广告标题
        /// </summary>
        [JsonProperty("ad_title")]
        public string AdTitle { get; set; }

        /// <summary>
        /// 资源类型1图片、2动态图、3视频、4短视频
        /// </summary>
        [JsonProperty("ad_type")]
        public string AdType { get; set; }

        /// <summary>
        /// 媒体ID 和ad_id 一致(如果图片地址是多张图片逗号隔开的话，此处配置的mediaid需要和当前图片地址顺序一一对应)
        /// </summary>
        [JsonProperty("mediaid")]
        public string MediaId { get; set; }

        [JsonProperty("operateType")]
        public int OperateType { get; set; }

        /// <summary>
        /// 1不轮播品牌信息、0轮播品牌信息
        /// </summary>
        [JsonProperty("pre_quantity")]

        public string PreQuantity { get; set; }

        /// <summary>
        /// 数字，多久更新一次广告，每次都会返回下一次更新时间，按下一次更新推送时间更新，针对不同类型资源可以配置不同的更新频率
        /// </summary>
        [JsonProperty("remain_second")]

        public string RemainSecond { get; set; }

  
    }
}
