/*
 * Maps one unit row from CSV by its Name headers. Type is a non-nullable int, so its column must
 * hold a number, while DataStatus stays as text.
 */
using CsvHelper.Configuration.Attributes;

namespace Product.Model.Product
{
    /// <summary>
    /// 商品单位（pos_product_unit），列与下载的CSV和本地表一致
    /// </summary>
    public class PosProductUnit
    {
        [Name("id")] public long Id { get; set; }

        [Name("tenantId")] public long? TenantId { get; set; }

        /// <summary>
        ///单位名称
        /// </summary>
        [Name("puName")] public string PuName { get; set; }

        /// <summary>
        ///关系类型 1装箱 2组装
        /// </summary>
        [Name("type")] public int Type { get; set; }

        [Name("dataStatus")] public string DataStatus { get; set; }
    }
}
