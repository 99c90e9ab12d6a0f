namespace Cashier.Model.Order;

/// <summary>
/// Key/value pair. Key is 0 when unset.
/// </summary>
public class AutoCompleteModel
{
	/// <summary>
	/// 键
	/// </summary>
	public int Key { get; set; }

	/// <summary>
	/// 值
	/// </summary>
	public string Value { get; set; }
}
