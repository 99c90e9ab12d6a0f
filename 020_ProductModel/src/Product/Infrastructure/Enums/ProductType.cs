namespace Product.Infrastructure.Enums
{
    /// <summary>
    /// 商品类型选项
    /// </summary>
    public class ProductType
    {
        public ProductTypeEnum Type { get; set; }

        public string Name { get; set; }
    }
}
