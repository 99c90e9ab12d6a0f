/*
 * Holds area exclusions and store inclusions for a promotion. Both lists start empty, and the
 * store comment treats an empty include list as all stores.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Cashier.Model.Promotion
{
    public class TableCondition
    {
        /// <summary>
        /// 优惠活动不适用区域列表
        /// </summary>
        [JsonProperty("excludeAreas")]
        public List<string> ExcludeAreas { get; set; } = new List<string>();
    }
    public class StoreCondition
    {
        /// <summary>
        /// 优惠活动适用门店列表，只需存门店 id（空代表全部门店） 指定门店id
        /// </summary>
        [JsonProperty("include")]
        public List<string> Include { get; set; } = new List<string>();
    }
}
