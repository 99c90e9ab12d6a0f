namespace Product.Infrastructure.Enums
{
    /// <summary>
    /// 商品类型。数值即商品的 pType（0 普通，1 计重或计数的包装商品，2 组合商品），
    /// 同新增商品页加载的取值；后面的几个名称是新增商品服务判断时使用的名称，
    /// 表示同样的类型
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
