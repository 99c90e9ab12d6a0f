using Cashier.Common.Http;

namespace Order.Core.Models.TakeOrder.Response;

/// <summary>
/// Answer of the mconsole ext order routes (TakeOrderApi) that carry no typed data.
/// </summary>
public class RemoteCashierResp : ApiResponse
{
}
