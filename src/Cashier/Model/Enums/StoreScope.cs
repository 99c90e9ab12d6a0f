namespace Cashier.Model.Enums;

/// <summary>
/// 门店使用场景
/// </summary>
public enum StoreScope
{
	/// <summary>
	/// 线下
	/// </summary>
	Offline,

	/// <summary>
	/// 线上
	/// </summary>
	Online,

	/// <summary>
	/// 总部（全部门店）
	/// </summary>
	HeadStore,

	/// <summary>
	/// 部分门店
	/// </summary>
	SomeStore
}
