namespace Product.Infrastructure.Enums
{
    /// <summary>
    /// 商品类型. The numbers are the product's pType (0 plain, 1 weighed or counted package, 2
    /// combo), as the add form loads them; the second names are the ones the add service
    /// switches on, and stand for the same kinds.
    /// </summary>
    public enum MivedorProductType
    {
        Common = 0,
        Package = 1,
        takeout = 2,
        CommonProduct = Common,
        GeneralProduct = Common,
        GoodsByWeight = Package,
        ConcatCommodity = takeout
    }
}
