/*
 * Brand rows read from CSV by header name; only id must be numeric, the rest stay text.
 */
using CsvHelper.Configuration.Attributes;

namespace Product.Model.Product
{
    /// <summary>
    /// 品牌（pos_product_brand），列与下载的CSV和本地表一致
    /// </summary>
    public class PosProductBrand
    {
        [Name("id")] public long Id { get; set; }

        [Name("pbName")] public string PbName { get; set; }

        [Name("dataStatus")] public string DataStatus { get; set; }
    }
}
