namespace Product.Model.Product
{
    /// <summary>
    /// 组装中的商品（specType）
    /// </summary>
    public enum ProductSpecType
    {
        SLAVE = 1
    }
}
