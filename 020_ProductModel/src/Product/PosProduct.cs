using CsvHelper.Configuration.Attributes;

namespace Product.Model.Product
{
    /// <summary>
    /// 商品（pos_product）
    /// </summary>
    public class PosProduct
    {
        [Name("id")] public long Id { get; set; }
    }
}
