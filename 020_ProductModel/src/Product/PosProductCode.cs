using CsvHelper.Configuration.Attributes;

namespace Product.Model.Product
{
    /// <summary>
    /// 商品条码（pos_product_code）
    /// </summary>
    public class PosProductCode
    {
        [Name("id")] public long Id { get; set; }

        [Name("productId")] public long ProductId { get; set; }

        /// <summary>
        ///条码
        /// </summary>
        [Name("barCode")] public string BarCode { get; set; }
    }
}
