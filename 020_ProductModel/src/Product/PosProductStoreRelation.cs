using CsvHelper.Configuration.Attributes;

namespace Product.Model.Product
{
    /// <summary>
    /// 门店商品（pos_product_store_relation）
    /// </summary>
    public class PosProductStoreRelation
    {
        [Name("id")] public long Id { get; set; }
    }
}
