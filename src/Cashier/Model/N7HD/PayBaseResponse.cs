namespace Cashier.Model.N7HD;

/// <summary>
/// Status fields shared by N7Query. Both codes are plain strings, not enums.
/// </summary>
public class PayBaseResponse
{
	/// <summary>
	/// 用于验签的字符串
	/// </summary>
	public string key_sign { get; set; }

	/// <summary>
	/// 返回信息
	/// </summary>
	public string return_msg { get; set; }

	/// <summary>
	/// 结果码 success fail error
	/// </summary>
	public string result_code { get; set; }

	/// <summary>
	/// 通讯标识 success fail error
	/// </summary>
	public string return_code { get; set; }
}
