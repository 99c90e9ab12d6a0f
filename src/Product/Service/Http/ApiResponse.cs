/*
 * Holds a JSON response envelope mapped by snake_case names; Message keeps its generic error text
 * when the payload has no "message".
 */
using Newtonsoft.Json;

namespace Product.Service.Http;

public class ApiResponse
{
    [JsonProperty("data")] public Newtonsoft.Json.Linq.JToken Data { get; set; }

    [JsonProperty("message")] public string Message { get; set; } = "系统异常";

    [JsonProperty("key_sign")] public string KeySign { get; set; }

    [JsonProperty("success")] public bool Success { get; set; }

    [JsonProperty("trace_no")] public string TraceNo { get; set; }
}
