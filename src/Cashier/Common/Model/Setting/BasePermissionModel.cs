using Cashier.Common.Http;
using Cashier.Common.Model.Inventory;
using Newtonsoft.Json.Linq;

namespace Cashier.Common.Model.Setting;

/// <summary>
/// 基础权限model
/// </summary>
public class BasePermissionModel:ApiResponse
{
    /// <summary>
    /// Cache for ActualData. It is null until the first read converts Data or a caller sets a
    /// value.
    /// </summary>
    private SettingConfig? _actualData;
    
    /// <summary>
    /// 实际数据
    /// </summary>
    public new SettingConfig? ActualData
    {
	    // This hides the base ActualData, so code holding an ApiResponse reference reads the base
	    // member instead. When Data converts to null, the cache stays null and the next read
	    // converts again.
	    get=>_actualData??=Data?.ToDynamicObject<SettingConfig>();
	    // A value set here replaces the conversion, and later changes to Data are no longer seen.
	    set => _actualData = value;
    }
}

/// <summary>
/// 基础设置是model
/// </summary>
public class SettingConfig
{
	/// <summary>
	/// 库存配置信息
	/// </summary>
	public InventoryConfigDto? InventoryAuthorityResp { get; set; }
	/// <summary>
	/// 商品操作权限信息
	/// </summary>
	public ProductPermission? ProductPermission { get; set; }
}

/// <summary>
/// 商品操作权限
/// </summary>
public class ProductPermission
{
	/// <summary>
	/// 新增商品(1开启 0关闭)
	/// </summary>
	[Newtonsoft.Json.JsonProperty("addProductSwitch", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string? AddProductSwitch { get; set; }

	/// <summary>
	/// 商品调价(1开启 0关闭)
	/// </summary>
	[Newtonsoft.Json.JsonProperty("modifyPriceSwitch", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string? ModifyPriceSwitch { get; set; }

	/// <summary>
	/// 商品修改(1开启 0关闭)
	/// </summary>
	[Newtonsoft.Json.JsonProperty("modifyProductSwitch", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string? ModifyProductSwitch { get; set; }
}
