using CsvHelper.Configuration.Attributes;

namespace Product.Model.Product
{
    /// <summary>
    /// 商品图片（pos_product_image）
    /// </summary>
    public class PosProductImage
    {
        [Name("id")] public long Id { get; set; }
    }
}
