/*
 * Holds one inventory row per product spec, read from CSV by CsvHelper, which matches each column
 * header to the Name on a property. Quantity and both purchase prices are decimal, so a column
 * with a non-numeric value fails that row.
 */
using CsvHelper.Configuration.Attributes;

namespace Product.Model.Product
{
    /// <summary>
    /// 商品库存（pos_product_inventory），以规格id为主键
    /// </summary>
    public class PosProductInventory
    {
        /// <summary>
        /// Key of the row, per the class summary; the ids below place that spec in a product, store
        /// and tenant.
        /// </summary>
        [Name("productSpecId")] public long ProductSpecId { get; set; }

        [Name("productId")] public long ProductId { get; set; }

        [Name("storeId")] public long StoreId { get; set; }

        [Name("tenantId")] public long TenantId { get; set; }

        /// <summary>
        ///库存数量
        /// </summary>
        [Name("invQuantity")] public decimal InvQuantity { get; set; }

        /// <summary>
        ///平均进价
        /// </summary>
        [Name("avgPurchasePrice")] public decimal AvgPurchasePrice { get; set; }

        /// <summary>
        ///最近进价
        /// </summary>
        [Name("lastPurchasePrice")] public decimal LastPurchasePrice { get; set; }

        [Name("dataVersion")] public int DataVersion { get; set; }

        [Name("dataStatus")] public int DataStatus { get; set; }
    }
}
