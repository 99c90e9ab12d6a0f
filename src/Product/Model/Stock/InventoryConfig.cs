using Newtonsoft.Json;

namespace Product.Model.Stock
{
    /// <summary>
    /// Settings mapped from server JSON by the JsonProperty names. For warning and negative stock,
    /// 1 means on and 2 means off, so a missing key gives 0, which is neither. For WarningDaysType,
    /// 0 means no reminder.
    /// </summary>
    public class InventoryConfig
    {
        /// <summary>
        /// 库存预警 1.开启  2.关闭
        /// </summary>
        [JsonProperty("inventoryWarning")]
        public int InventoryWarning { get; set; }

        /// <summary>
        /// 允许负库存 1.允许  2.不允许
        /// </summary>
        [JsonProperty("negative")]
        public int Negative { get; set; }

        /// <summary>
        /// 商品库存低于设置数量值提醒补货
        /// </summary>
        [JsonProperty("safetyQuantity")]
        public decimal SafetyQuantity { get; set; }

        /// <summary>
        /// 销售价设置模式  1.标准 2.扩展
        /// </summary>
        [JsonProperty("salePriceMode")]
        public int SalePriceMode { get; set; }

        /// <summary>
        /// 临保预警时间(天) 0.不提醒 1.7天 2.15天 3.30天
        /// </summary>
        [JsonProperty("warningDaysType")]
        public int WarningDaysType { get; set; }

        /// <summary>
        /// 临保利润率
        /// </summary>
        [JsonProperty("temporaryGoodsProfitRate")]
        public string TemporaryGoodsProfitRate { get; set; }
    }
}
