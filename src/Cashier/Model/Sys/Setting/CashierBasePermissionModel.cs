/*
 * Newtonsoft.Json shape of the cashier's base permissions: inventory rules under
 * inventoryAuthorityResp and product editing switches under productPermission. Every member uses
 * NullValueHandling.Ignore, so nulls are left out when writing, and a JSON null leaves the
 * property unchanged when reading.
 */
using Newtonsoft.Json;

namespace Cashier.Model.Sys.Setting
{
    /// <summary>
    /// Both parts stay null when absent from the JSON.
    /// </summary>
    public class CashierBasePermissionModel
    {
        [JsonProperty("inventoryAuthorityResp", NullValueHandling = NullValueHandling.Ignore)]
        public InventoryAuthority InventoryAuthorityResp { get; set; }
        [JsonProperty("productPermission", NullValueHandling = NullValueHandling.Ignore)]
        public ProductPermission ProductPermission { get; set; }
    }

    public class InventoryAuthority
    {
        [JsonProperty("inventoryWarning", NullValueHandling =NullValueHandling.Ignore)]
        public string InventoryWarning { get; set; }
        [JsonProperty("negative", NullValueHandling = NullValueHandling.Ignore)]

        public string Negative { get; set; }

        /// <summary>
        /// Non-nullable double; because of NullValueHandling.Ignore a JSON null is skipped, so the
        /// value stays 0 instead of failing conversion.
        /// </summary>
        [JsonProperty("safetyQuantity", NullValueHandling = NullValueHandling.Ignore)]
        public double SafetyQuantity { get; set; }

        [JsonProperty("salePriceMode", NullValueHandling = NullValueHandling.Ignore)]
        public string SalePriceMode { get; set; }
        /// <summary>
        ///     预警方式 时间24 次数36
        /// </summary>
        [JsonProperty("warningDaysType", NullValueHandling = NullValueHandling.Ignore)]
        public string WarningDaysType { get; set; }

    }

    /// <summary>
    /// Switches are strings, not bools; their allowed values are not defined here, so callers must
    /// compare the exact text.
    /// </summary>
    public class ProductPermission
    {
        /// <summary>
        /// 新增商品 权限
        /// </summary>
        [JsonProperty("addProductSwitch", NullValueHandling = NullValueHandling.Ignore)]
        public string AddProductSwitch { get; set; }
        /// <summary>
        /// 修改价格
        /// </summary>
        [JsonProperty("modifyPriceSwitch", NullValueHandling = NullValueHandling.Ignore)]
        public string ModifyPriceSwitch { get; set; }
        /// <summary>
        /// 修改商品信息
        /// </summary>
        [JsonProperty("modifyProductSwitch", NullValueHandling = NullValueHandling.Ignore)]
        public string ModifyProductSwitch { get; set; }
    }
}
