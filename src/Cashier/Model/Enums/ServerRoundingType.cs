namespace Cashier.Model.Enums;

/// <summary>
/// 【服务器配置】抹零类型
/// </summary>
public enum ServerRoundingType
{
	/// <summary>
	/// 无需抹零
	/// </summary>
	Disabled = 0,

	/// <summary>
	/// 抹角分
	/// </summary>
	DownwardMaLing = 1,

	/// <summary>
	/// 抹元
	/// </summary>
	DownwardMaLingToYuan = 2,

	/// <summary>
	/// 抹角
	/// </summary>
	UpwardMaLing = 3,

	/// <summary>
	/// 四舍五入到元
	/// </summary>
	RoundedMaLing = 4
}
