namespace Cashier.Model.Pay.Item;

/// <summary>
/// A titled amount line for a payment result.
/// </summary>
public class PayResultItem
{
	/// <summary>
	/// 标题
	/// </summary>
	public string Title { get; set; }

	/// <summary>
	/// 金额
	/// </summary>
	public decimal Amount { get; set; }

	/// <summary>
	/// 是否通过按金额设定增减
	/// </summary>
	public bool IsChangeAmount { get; set; }
}
