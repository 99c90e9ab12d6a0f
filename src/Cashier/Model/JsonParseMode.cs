namespace Cashier.Model;

/// <summary>
/// Json解析模式
/// </summary>
public enum JsonParseMode
{
	/// <summary>
	/// 直接键值对
	/// </summary>
	Direct,

	/// <summary>
	/// 嵌套列表模式
	/// </summary>
	NestedList
}
