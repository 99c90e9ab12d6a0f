namespace Product.Infrastructure.Enums
{
    /// <summary>
    /// 商品类型（列表筛选的下标与值一致）
    /// </summary>
    public enum ProductTypeEnum
    {
        All = 0,
        Standard = 1,
        Weight = 2,
        Count = 3,
        PackingProduct = 4,
        Weigh = Weight
    }
}
