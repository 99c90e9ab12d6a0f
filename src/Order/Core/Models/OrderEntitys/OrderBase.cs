/*
 * Base class holding tenant and store ids for order records; its CsvHelper Name attributes bind
 * them to the tenantId and storeId CSV columns.
 */
using CsvHelper.Configuration.Attributes;

namespace Order.Core.Models.OrderEntitys
{
    public class OrderBase
    {
        /// <summary>
        /// 品牌组ID
        /// </summary>
        [Name("tenantId")]
        public long TenantId { get; set; }
        /// <summary>
        /// 门店ID
        /// </summary>
        [Name("storeId")]
        public long StoreId { get; set; }
    }
}
