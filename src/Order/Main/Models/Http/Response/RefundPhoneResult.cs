/*
 * Paged result of refund-authorization contacts, where HasNext tells whether another page exists.
 * Each RefundPhoneBean builds a display label from its phone and name. AuthPhoneName is get-only,
 * so Newtonsoft never stores an incoming authPhoneName, and the value it writes is always
 * recomputed.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Order.Main.Http;

namespace Order.Main.Models.Http.Response
{
    /// <summary>
    /// 退款查询电话结果
    /// </summary>
    public class RefundPhoneResult
    {
        /// <summary>
        /// 是否有下一页
        /// </summary>
        [JsonProperty("hasNext", NullValueHandling = NullValueHandling.Ignore)]
        public bool HasNext { get; set; }

        /// <summary>
        /// 退款查询电话列表
        /// </summary>
        [JsonProperty("refundPhoneBeanList", NullValueHandling = NullValueHandling.Ignore)]
        public List<RefundPhoneBean> RefundPhoneBeanList { get; set; }
    }


    /// <summary>
    /// 退款查询电话
    /// </summary>
    public class RefundPhoneBean
    {
        /// <summary>
        /// 认证手机号
        /// </summary>
        [JsonProperty("authPhone", NullValueHandling = NullValueHandling.Ignore)]
        public string AuthPhone { get; set; }

        /// <summary>
        /// id
        /// </summary>
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        /// <summary>
        /// 认证姓名
        /// </summary>
        [JsonProperty("authName", NullValueHandling = NullValueHandling.Ignore)]
        public string AuthName { get; set; }

        /// <summary>
        /// 认证电话号码+认证人
        /// </summary>
        [JsonProperty("authPhoneName", NullValueHandling = NullValueHandling.Ignore)]
        public string AuthPhoneName
        {
            get
            {
                // When both are empty the result is an empty string, never null, so Ignore never
                // drops this key.
                if (string.IsNullOrEmpty(AuthPhone) && string.IsNullOrEmpty(AuthName)) return string.Empty;
                // Any name is appended in parentheses: phone P with name N gives "P (N)", and a
                // null phone with name N gives " (N)".
                if (!string.IsNullOrEmpty(AuthName)) return $"{AuthPhone} ({AuthName})";
                // Reached only with a non-empty phone and an empty name.
                return AuthPhone;
            }
        }
    }
}
