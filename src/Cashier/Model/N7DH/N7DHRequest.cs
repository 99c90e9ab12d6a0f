namespace Cashier.Model.N7DH;

/// <summary>
/// Paging values are strings here, unlike the integer fields in N7HDResponse.
/// </summary>
public class N7DHRequest
{
	/// <summary>
	/// 模糊查询值
	/// </summary>
	public string searchValue { get; set; }

	/// <summary>
	/// 页码
	/// </summary>
	public string pageNum { get; set; }

	/// <summary>
	/// 条数
	/// </summary>
	public string pageSize { get; set; }
}
