/*
 * Response wrappers for promotion activity queries, plus the request body for member activity
 * details. The data field is kept as a raw JToken. ActualData converts it on each read, accepting
 * either an embedded JSON string or an inline JSON value.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Cashier.Model.Promotion
{
    public class ActivityRespData
    {
        [JsonProperty("success")]
        public bool Success { get; set; }
        [JsonProperty("data")]
        public JToken Data { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }
        public ActivityResp ActualData
        {
            get
            {
                // A missing or null data field gives null rather than an empty ActivityResp.
                if(Data == null)
                {
                    return null;
                }
                if(Data.Type == JTokenType.String)
                {
                    // The data arrived as a string holding JSON, so its text is parsed again. Text
                    // that is not valid JSON makes JsonConvert throw out of this getter.
                    return JsonConvert.DeserializeObject<ActivityResp>(Data.Value<string>());
                }
                else
                {
                    return Data.ToObject<ActivityResp>();
                }
            }
        }
    }
    public class ActivityResp
    {
        public int total { get; set; }
        public List<PromotionActivity> list { get; set; }
    }

    public class ActivityMemberDetailRespData
    {
        [JsonProperty("success")]
        public bool Success { get; set; }
        [JsonProperty("code")]
        public int Code { get; set; }
        [JsonProperty("data")]
        public JToken Data { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }
        /// <summary>
        /// The getter rebuilds the result on every read, so reading it twice yields two separate
        /// objects.
        /// </summary>
        public ActivityMemberDetailResp ActualData
        {
            get
            {
                if (Data == null)
                {
                    return null;
                }
                if (Data.Type == JTokenType.String)
                {
                    // The string is parsed twice: first into a token, then by ParseData into the
                    // result shape, so that a string holding an array is handled the same way as
                    // an inline array.
                    var tokenData = JsonConvert.DeserializeObject<JToken>(Data.Value<string>());
                    return ParseData(tokenData);
                }
                else
                {
                    return ParseData(Data);
                }
            }
        }

        private ActivityMemberDetailResp ParseData(JToken data)
        {
            if(data == null)
            {
                return null;
            }

            // A bare array, such as [{...},{...}], is wrapped as the list of a new response; any
            // other token is mapped onto the response fields.
            if(data.Type == JTokenType.Array)
            {
                return new ActivityMemberDetailResp() { list = data.ToObject<List<MemberPromotionAct>>() };
            }
            else
            {
                return data.ToObject<ActivityMemberDetailResp>();
            }            
        }
    }
    public class ActivityMemberDetailResp
    {
        public List<MemberPromotionAct> list { get; set; }
    }

    public class QueryActivityMemberDetaiReq
    {
        [JsonProperty("memberNo")]
        public string memberNo { get; set; }
        /// <summary>
        /// The serialized key is "ActivityIdList" with a capital A, unlike memberNo.
        /// </summary>
        [JsonProperty("ActivityIdList")]
        public List<string> activityIdList { get; set; }
    }
}
