/*
 * A settable pair of a ProductTypeEnum value and the text shown for it.
 */
namespace Product.Infrastructure.Enums
{
    /// <summary>
    /// 商品类型选项：类型值和显示名称
    /// </summary>
    public class ProductType
    {
        public ProductTypeEnum Type { get; set; }

        public string Name { get; set; }
    }
}
