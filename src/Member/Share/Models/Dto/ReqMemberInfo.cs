/*
 * Request body carrying a single member id, sent as a string.
 */
using Newtonsoft.Json;

namespace Member.Share.Models.Dto;

public class ReqMemberInfo
{
    /// <summary>
    /// 会员id
    /// </summary>
    [JsonProperty("id")]
    public string Id { get; set; } = null!;
}
