using CsvHelper.Configuration.Attributes;

namespace Product.Model.Product
{
    /// <summary>
    /// 商品规格（pos_product_spec）
    /// </summary>
    public class PosProductSpec
    {
        [Name("id")] public long Id { get; set; }
    }
}
