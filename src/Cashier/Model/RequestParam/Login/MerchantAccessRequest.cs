/*
 * Shapes a merchant access request: snake_case envelope fields plus a data string, alongside a
 * typed AccessQueryReq whose ids are long values.
 */
using Newtonsoft.Json;

namespace Cashier.Model.RequestParam.Login;

public class MerchantAccessRequest
{
    public string deviceVersionName { get; set; }
    public string api_ver { get; set; }
    public string key_sign { get; set; }
    public string pos_no { get; set; }
    public string request_source { get; set; }
    public int sign_type { get; set; }
    public string source_sys { get; set; }
    public string sys_no { get; set; }
    public string terminal_no { get; set; }
    public string trace_no { get; set; }
    public string user_id { get; set; }
    public string data { get; set; }

    /// <summary>
    /// Json.NET skips this property when serializing and deserializing, so its contents reach the
    /// JSON only if they are copied into data as text.
    /// </summary>
    [JsonIgnore]
    public AccessQueryReq DataObj { get; set; }
}
public class AccessQueryReq
{
    public string version { get; set; }
    public string deviceType { get; set; }
    public string deviceMac { get; set; }
    public string deviceVersion { get; set; }
    public string deviceVersionName { get; set; }
    public long storeId { get; set; }
    public long tenantId { get; set; }
    public string traceNo { get; set; }
    public long userId { get; set; }
}
