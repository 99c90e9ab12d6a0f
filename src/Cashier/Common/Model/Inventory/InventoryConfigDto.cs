using Newtonsoft.Json;
using PropertyChanged;

namespace Cashier.Common.Model.Inventory;

/// <summary>
/// 库存配置
/// </summary>
[AddINotifyPropertyChangedInterface]
public class InventoryConfigDto
{
	/// <summary>
	/// 库存预警(1开启 0关闭)
	/// </summary>
	[JsonProperty("inventoryWarning")]
	public bool InventoryWarning { get; set; }
	/// <summary>
	/// 允许库存为负(1开启 0关闭)
	/// </summary>
	[JsonProperty("negative")]
	public bool Negative { get; set; }
	/// <summary>
	/// 安全库存
	/// </summary>
	[JsonProperty("safetyQuantity")]
	public string SafetyQuantity { get; set; }
	/// <summary>
	/// 临时商品销售规则(1-成本价 2-售价调价 3-成本价+利润率调价)
	/// </summary>
	[JsonProperty("salePriceMode")]
	public int SalePriceMode { get; set; }

	/// <summary>
	/// 预警配置
	/// </summary>
	[JsonProperty("warningDaysType")]
	public bool WarningDaysType { get; set; }

	/// <summary>
	/// 是否允许自动拆包(1-是 0-否
	/// </summary>
	[JsonProperty("autoUnpack")]
	public bool AutoUnpack { get; set; }

	/// <summary>
	/// 临时商品利润率 例:8%
	/// </summary>
	[JsonProperty("temporaryGoodsProfitRate")]
	public string TemporaryGoodsProfitRate { get; set; }
}
