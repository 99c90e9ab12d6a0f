using CsvHelper.Configuration.Attributes;

namespace Product.Model.Product
{
    /// <summary>
    /// 商品分类关系（product_category_relation）
    /// </summary>
    public class PosProductCategoryRelation
    {
        [Name("id")] public long Id { get; set; }
    }
}
