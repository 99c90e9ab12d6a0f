/*
 * Maps one store-product row from CSV by each property's Name header, linking a store to a product
 * and spec with that store's prices, tax data and status. Prices, rates and dates are kept as the
 * raw text of the column, so a malformed price does not stop the read, but callers must parse
 * these values before any arithmetic or comparison.
 */
using CsvHelper.Configuration.Attributes;

namespace Product.Model.Product
{
    /// <summary>
    /// 门店商品（pos_product_store_relation），列与下载的CSV和本地表一致
    /// </summary>
    public class PosProductStoreRelation
    {
        [Name("id")] public long Id { get; set; }

        [Name("tenantId")] public long? TenantId { get; set; }

        [Name("storeId")] public long? StoreId { get; set; }

        [Name("productId")] public long? ProductId { get; set; }

        /// <summary>
        /// Nullable like the other ids, so a row may name a product without naming a spec.
        /// </summary>
        [Name("specId")] public long? SpecId { get; set; }

        /// <summary>
        ///零售价
        /// </summary>
        [Name("salePrice")] public string SalePrice { get; set; }

        /// <summary>
        ///会员价
        /// </summary>
        [Name("vipPrice")] public string VipPrice { get; set; }

        /// <summary>
        ///进价
        /// </summary>
        [Name("purPrice")] public string PurPrice { get; set; }

        [Name("postPrice")] public string PostPrice { get; set; }

        [Name("profitRate")] public string ProfitRate { get; set; }

        /// <summary>
        ///门店商品状态
        /// </summary>
        [Name("spStatus")] public string SpStatus { get; set; }

        [Name("showNumber")] public string ShowNumber { get; set; }

        [Name("taxCode")] public string TaxCode { get; set; }

        [Name("taxRate")] public string TaxRate { get; set; }

        [Name("taxGoodsName")] public string TaxGoodsName { get; set; }

        [Name("createUser")] public string CreateUser { get; set; }

        /// <summary>
        /// The dates are plain strings, so ordering by them follows character order, not time,
        /// unless every value uses the same fixed-width format.
        /// </summary>
        [Name("createDate")] public string CreateDate { get; set; }

        [Name("modifyDate")] public string ModifyDate { get; set; }

        [Name("version")] public string Version { get; set; }
    }
}
