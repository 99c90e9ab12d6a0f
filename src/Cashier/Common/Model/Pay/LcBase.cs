using System;
using Newtonsoft.Json;

namespace Cashier.Common.Model.Pay;

/// <summary>
/// 国通的门店base;小程序不再使用
/// </summary>
[Obsolete("弃用")]
public class LcBase
{
    /// <summary>
    /// Success is excluded from JSON, so it is false after deserializing until code sets it.
    /// </summary>
    [JsonIgnore]
    public bool Success { get; set; }

    /// <summary>
    /// 返回码
    /// </summary>
    [JsonProperty("return_code")]
    public string ReturnCode { get; set; }

    /// <summary>
    /// 返回信息
    /// </summary>
    [JsonProperty("return_msg")]
    public string ReturnMsg { get; set; }

    /// <summary>
    /// 业务结果码
    /// </summary>
    [JsonProperty("result_code")]
    public string ResultCode { get; set; }

    [JsonProperty("trace_no")]
    public string TraceNo { get; set; }
    
    /// <summary>
    /// 密钥
    /// </summary>
    [JsonProperty("key_sign")]
    public string KeySign { get; set; }
}
