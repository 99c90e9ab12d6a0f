/*
 * Request body serialized with Newtonsoft.Json under camelCase names. Nullable filters marked to
 * ignore nulls are left out of the JSON when unset. The time and paging fields have no such
 * setting and are always written.
 */
using Newtonsoft.Json;

namespace Cashier.Model.Pay.Coupon;

public class ClientGroupByStstsReq
{
	[JsonProperty("beginTime")]
	public string BeginTime { get; set; }

	[JsonProperty("couponChannel", NullValueHandling = NullValueHandling.Ignore)]
	public long? CouponChannel { get; set; }

	[JsonProperty("couponName", NullValueHandling = NullValueHandling.Ignore)]
	public string CouponName { get; set; }

	[JsonProperty("couponNo", NullValueHandling = NullValueHandling.Ignore)]
	public string CouponNo { get; set; }

	[JsonProperty("endTime")]
	public string EndTime { get; set; }

	[JsonProperty("orderNo", NullValueHandling = NullValueHandling.Ignore)]
	public string OrderNo { get; set; }

	/// <summary>
	/// Non-nullable, so a page number that was never set is sent as 0.
	/// </summary>
	[JsonProperty("pageNum")]
	public long PageNum { get; set; }

	/// <summary>
	/// Same as PageNum: an unset size goes out as 0, not omitted.
	/// </summary>
	[JsonProperty("pageSize")]
	public long PageSize { get; set; }

	[JsonProperty("verifyStatus", NullValueHandling = NullValueHandling.Ignore)]
	public long? VerifyStatus { get; set; }
}
