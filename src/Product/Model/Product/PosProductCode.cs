/*
 * Ties a barcode to a product and an optional spec. productId is a plain long, so a row without it
 * fails to read, while an empty specId gives null.
 */
using CsvHelper.Configuration.Attributes;

namespace Product.Model.Product
{
    /// <summary>
    /// 商品条码（pos_product_code），列与下载的CSV和本地表一致
    /// </summary>
    public class PosProductCode
    {
        [Name("id")] public long Id { get; set; }

        [Name("productId")] public long ProductId { get; set; }

        [Name("specId")] public long? SpecId { get; set; }

        /// <summary>
        ///条码
        /// </summary>
        [Name("barCode")] public string BarCode { get; set; }

        [Name("dataStatus")] public string DataStatus { get; set; }

        [Name("createUser")] public string CreateUser { get; set; }

        [Name("version")] public string Version { get; set; }
    }
}
