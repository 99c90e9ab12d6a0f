using Newtonsoft.Json;

namespace Order.Core.Models.TakeOrder.Response;

/// <summary>
/// Answer of the mconsole ext order routes (TakeOrderApi) whose "data" is read as T.
/// </summary>
public class RemoteCashierResp<T> : RemoteCashierResp
{
    [JsonProperty("data")]
    public new T Data { get; set; }
}
