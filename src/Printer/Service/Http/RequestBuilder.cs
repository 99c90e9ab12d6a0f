/*
 * Wraps a request body in the signed parameter envelope that backend calls expect, plus
 * authorization headers. BuildRequest fills common parameters from the logged-in user, attaches
 * the body as a "data" string, signs the set with the POS token and returns the serialized
 * envelope with the headers.
 */
using Cashier.Common.Config;
using Cashier.Common.Global;
using Newtonsoft.Json;
using Shared.Language.Helper;
using System;
using System.Collections.Generic;

namespace Printer.Service.Http
{
    // Service/Http/RequestBuilder.cs
    public static class RequestBuilder
    {
        /// <summary>
        /// isNew only switches api_ver from "100" to "101". Every call gets a fresh 32-character
        /// trace_no.
        /// </summary>
        public static (string Data, Dictionary<string, string> Headers) BuildRequest(object data, bool isNew = false)
        {

            // Only a Dictionary<string, object> is used as a body; any other object, or null,
            // leaves the envelope without a "data" parameter.
            var dict = data as Dictionary<string, object>;

            // 公共参数
            var commonParams = new Dictionary<string, string>
            {
                {"api_ver",isNew?"101" : "100"},
                {"sign_type", "4"},
                {"terminal_no", Global.UserInfo.terminalNo},
                {"trace_no", Guid.NewGuid().ToString("N")},
                {"user_id", Global.UserInfo.userId},
                {"pos_no", Global.UserInfo.user_info.posNo},
            };

            if (dict != null)
            { // 业务参数支持
                // A "data" entry must already be a JSON string and is used verbatim. Otherwise the
                // whole dictionary is serialized, so {"id": 5} becomes the text {"id":5}.
                if (dict.ContainsKey("data"))
                {
                    commonParams.Add("data", (string)dict["data"]);
                }
                else
                {
                    commonParams.Add("data", data.ToJson());
                }
            }



            // The signature is added last, after every other parameter, including data, is already
            // in the dictionary it receives.
            commonParams.Add("key_sign", KeySignUtil.KeySign(commonParams, PosInfo.PosToken));
            // 构建请求头
            var headers = new Dictionary<string, string>
            {
                {"Authorization",Global.UserInfo.loginToken },
                {"Language", LocalizationHelper.ReturnFormat()},
            };

            return (JsonConvert.SerializeObject(commonParams), headers);
        }
        /// <summary>
        /// Produces compact JSON with null members omitted; a null object gives an empty string.
        /// </summary>
        private static string ToJson(this object obj)
        {
            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.Formatting = Formatting.None;//格式缩进

            settings.NullValueHandling = NullValueHandling.Ignore;//忽略空值
            if (obj != null)
            {
                return JsonConvert.SerializeObject(obj, settings);
            }
            return "";
        }
    }
}
