using Cashier.Common.Http;
using Newtonsoft.Json;

namespace Order.Core.Models.TakeOrder.Response;

/// <summary>
/// ApiResponse whose "data" is read as T (PlatformOrderApi's typed answers).
/// </summary>
public class ApiResponse<T> : ApiResponse
{
    [JsonProperty("data")]
    public new T Data { get; set; }
}
