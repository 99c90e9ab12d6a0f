namespace Product.Model.Product
{
    /// <summary>
    /// 装箱中的商品（packageType）
    /// </summary>
    public enum ProductPackageType
    {
        Slave = 1
    }
}
