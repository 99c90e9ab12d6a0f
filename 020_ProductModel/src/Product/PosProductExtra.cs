using CsvHelper.Configuration.Attributes;

namespace Product.Model.Product
{
    /// <summary>
    /// 商品扩展（pos_product_extra）
    /// </summary>
    public class PosProductExtra
    {
        [Name("id")] public long Id { get; set; }
    }
}
