using CsvHelper.Configuration.Attributes;

namespace Product.Model.Product
{
    /// <summary>
    /// 商品图片（pos_product_image），列与下载的CSV和本地表一致
    /// </summary>
    public class PosProductImage
    {
        /// <summary>
        /// Only the id column is read from each image row.
        /// </summary>
        [Name("id")] public long Id { get; set; }
    }
}
