namespace Product.Infrastructure.Enums
{
    /// <summary>
    /// 商品类型
    /// </summary>
    public enum MivedorProductType
    {
        Common,
        CommonProduct,
        GeneralProduct,
        GoodsByWeight,
        ConcatCommodity,
        Package,
        takeout
    }
}
