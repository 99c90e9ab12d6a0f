/*
 * Builds the JSON body and headers for an API call. The body holds fixed terminal and user fields
 * from the global login state, a fresh trace number, the optional payload, and a key_sign computed
 * over all of these with the POS token. The headers carry the login token and language.
 */
using Cashier.Common.Config;
using Cashier.Common.Global;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.IO.Compression;

namespace Cashier.Common.Http
{
    /// <summary>
    /// 构建请求数据签名以及token字典
    /// </summary>
    public static class RequestBuilder
    {

        /// <summary>
        /// apiver defaults to "100" and sign_type is always "4". Each call gets a new 32-hex-digit
        /// trace_no.
        /// </summary>
        public static (string, Dictionary<string, string>) BuildRequest(object data = null, string apiver = "100")
        {
            var getData = data as Dictionary<string, object>;
            Dictionary<string, string> dict_data = new Dictionary<string, string>()
            {
                   { "api_ver"    ,apiver },
                   { "sign_type"  ,"4" },
                   { "terminal_no",Global.Global.UserInfo.terminalNo },
                   { "trace_no"   ,Guid.NewGuid().ToString("N") },
                   { "user_id"    ,Global.Global.UserInfo.userId},
                   { "pos_no"     ,Global.Global.UserInfo.user_info.posNo }
            };

            if (getData != null)
            {
                if (getData.ContainsKey("data"))
                {
                    // A dictionary that already has a "data" key supplies that value verbatim as
                    // pre-serialized JSON. A value that is not a string throws
                    // InvalidCastException.
                    dict_data.Add("data", (string)getData["data"]);
                }
                else
                {
                    dict_data.Add("data", data.ToJsonNullIgnore());
                }
            }
            else
            {
                if (data != null)
                {
                    dict_data.Add("data", data.ToJsonNullIgnore());
                }
            }

            // The signature is added only after every other field, so it covers all of them. Any
            // field added after this line would not be signed.
            dict_data.Add("key_sign", KeySignUtil.KeySign(dict_data, PosInfo.PosToken));
            var headers = new Dictionary<string, string>()
            {
                 { HttpConst.KeyToken,Global.Global.UserInfo.loginToken },
                 { "Language",Global.Global.Language }
            };
            // Serialized without indentation. key_sign is the last property.
            var serializeObject = Newtonsoft.Json.JsonConvert.SerializeObject(dict_data, Newtonsoft.Json.Formatting.None);


            return (serializeObject, headers);

        }
    }
}
