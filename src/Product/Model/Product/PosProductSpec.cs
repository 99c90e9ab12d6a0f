/*
 * Maps one product spec row from CSV by each property's Name header. Tare, status and version stay
 * as raw text, and TenantId, ProductId and TareUnitId are nullable, so a row may carry no value
 * for them.
 */
using CsvHelper.Configuration.Attributes;

namespace Product.Model.Product
{
    /// <summary>
    /// 商品规格（pos_product_spec），列与下载的CSV和本地表一致
    /// </summary>
    public class PosProductSpec
    {
        [Name("id")] public long Id { get; set; }

        [Name("tenantId")] public long? TenantId { get; set; }

        [Name("productId")] public long? ProductId { get; set; }

        [Name("specName")] public string SpecName { get; set; }

        [Name("tare")] public string Tare { get; set; }

        [Name("tareUnitId")] public long? TareUnitId { get; set; }

        [Name("psStatus")] public string PsStatus { get; set; }

        [Name("createUser")] public string CreateUser { get; set; }

        [Name("version")] public string Version { get; set; }
    }
}
