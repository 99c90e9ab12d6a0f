/*
 * Request body whose optional fields are nullable or reference types marked so that
 * Newtonsoft.Json leaves them out when null. Only couponEndTime and orgPrice lack that effect.
 */
using Newtonsoft.Json;

namespace Cashier.Model.Pay.Coupon;

public class VerifyCouponBaseReq
{
	[JsonProperty("channelType", NullValueHandling = NullValueHandling.Ignore)]
	public long? ChannelType { get; set; }

	/// <summary>
	/// Has no ignore setting, so couponEndTime is present in the JSON even when null.
	/// </summary>
	[JsonProperty("couponEndTime")]
	public string CouponEndTime { get; set; }

	[JsonProperty("couponNo", NullValueHandling = NullValueHandling.Ignore)]
	public string CouponNo { get; set; }

	[JsonProperty("couponNum", NullValueHandling = NullValueHandling.Ignore)]
	public long? CouponNum { get; set; }

	[JsonProperty("couponType", NullValueHandling = NullValueHandling.Ignore)]
	public long? CouponType { get; set; }

	[JsonProperty("memo", NullValueHandling = NullValueHandling.Ignore)]
	public string Memo { get; set; }

	/// <summary>
	/// The ignore setting cannot apply to a non-nullable decimal, so orgPrice is always sent, as 0
	/// when never set.
	/// </summary>
	[JsonProperty("orgPrice", NullValueHandling = NullValueHandling.Ignore)]
	public decimal OrgPrice { get; set; }

	[JsonProperty("productName", NullValueHandling = NullValueHandling.Ignore)]
	public string ProductName { get; set; }

	/// <summary>
	/// Text, unlike OrgPrice, so it is sent exactly as the caller formatted it.
	/// </summary>
	[JsonProperty("salePrice", NullValueHandling = NullValueHandling.Ignore)]
	public string SalePrice { get; set; }

	/// <summary>
	/// An array, so several trace strings go in one request; omitted when null.
	/// </summary>
	[JsonProperty("terminalTrace", NullValueHandling = NullValueHandling.Ignore)]
	public string[] TerminalTrace { get; set; }

	[JsonProperty("verifyToken", NullValueHandling = NullValueHandling.Ignore)]
	public string VerifyToken { get; set; }
}
