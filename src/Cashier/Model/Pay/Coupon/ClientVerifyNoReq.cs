/*
 * Wraps an array of strings sent as the single JSON field verifyNos.
 */
using Newtonsoft.Json;

namespace Cashier.Model.Pay.Coupon;

public class ClientVerifyNoReq
{
	[JsonProperty("verifyNos")]
	public string[] VerifyNos { get; set; }
}
