using CsvHelper.Configuration.Attributes;

namespace Product.Model.Product
{
    /// <summary>
    /// 品牌（pos_product_brand）
    /// </summary>
    public class PosProductBrand
    {
        [Name("id")] public long Id { get; set; }
    }
}
