/*
 * Extra product settings per product and spec, read from CSV by header name. Flags, dates and type
 * codes are kept as text; only the ids are numeric and nullable.
 */
using CsvHelper.Configuration.Attributes;

namespace Product.Model.Product
{
    /// <summary>
    /// 商品扩展（pos_product_extra），列与下载的CSV和本地表一致
    /// </summary>
    public class PosProductExtra
    {
        [Name("id")] public long Id { get; set; }

        [Name("tenantId")] public long? TenantId { get; set; }

        [Name("productId")] public long? ProductId { get; set; }

        [Name("specId")] public long? SpecId { get; set; }

        [Name("goodsSpec")] public string GoodsSpec { get; set; }

        [Name("goodsWeight")] public string GoodsWeight { get; set; }

        [Name("productArea")] public string ProductArea { get; set; }

        [Name("pNumber")] public string PNumber { get; set; }

        [Name("scaleBarCode")] public string ScaleBarCode { get; set; }

        [Name("barcodeLabel")] public string BarcodeLabel { get; set; }

        [Name("batchFlag")] public string BatchFlag { get; set; }

        [Name("expire")] public string Expire { get; set; }

        [Name("expireDays")] public string ExpireDays { get; set; }

        [Name("productionDate")] public string ProductionDate { get; set; }

        /// <summary>
        /// Nullable, so an empty mainSupplierId gives null.
        /// </summary>
        [Name("mainSupplierId")] public long? MainSupplierId { get; set; }

        [Name("overSellFlag")] public string OverSellFlag { get; set; }

        [Name("timePriceFlag")] public string TimePriceFlag { get; set; }

        [Name("allowDecimal")] public string AllowDecimal { get; set; }

        /// <summary>
        ///装箱类型
        /// </summary>
        [Name("packageType")] public string PackageType { get; set; }

        /// <summary>
        ///组装类型
        /// </summary>
        [Name("specType")] public string SpecType { get; set; }

        [Name("dataStatus")] public string DataStatus { get; set; }
    }
}
