using Cashier.Model.Enums;

namespace Cashier.Model.Pay.Verifition;

/// <summary>
/// Filter for verification list queries. PayStatus starts as TradeStatus.None, and the time bounds
/// are plain strings.
/// </summary>
public class PayVerificationListParam
{
	/// <summary>
	/// 订单编号
	/// </summary>
	public string OrderNo { get; set; }

	/// <summary>
	/// 支付状态
	/// </summary>
	public TradeStatus PayStatus { get; set; } = TradeStatus.None;


	/// <summary>
	/// 是否已接受了核销结果
	/// </summary>
	public bool IsAcceptResults { get; set; }

	/// <summary>
	/// 开始时间
	/// </summary>
	public string OrderCreateStart { get; set; }

	/// <summary>
	/// 结束时间
	/// </summary>
	public string OrderCreateEnd { get; set; }
}
