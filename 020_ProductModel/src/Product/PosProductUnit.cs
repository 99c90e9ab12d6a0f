using CsvHelper.Configuration.Attributes;

namespace Product.Model.Product
{
    /// <summary>
    /// 商品单位（pos_product_unit）
    /// </summary>
    public class PosProductUnit
    {
        [Name("id")] public long Id { get; set; }

        /// <summary>
        ///单位名称
        /// </summary>
        [Name("puName")] public string PuName { get; set; }

        /// <summary>
        ///单位类型
        /// </summary>
        [Name("type")] public int Type { get; set; }
    }
}
