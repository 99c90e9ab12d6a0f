namespace Product.Core.Enums
{
    /// <summary>
    /// 商品状态（pStatus/spStatus 的值：0 下架，1 正常）
    /// </summary>
    public enum ProductStatusType
    {
        商品下架 = 0,
        正常 = 1,
        商品删除 = 2,
        商品审核中 = 3,
        没有改变 = 4,
        暂时互斥 = 5,
        返回条码 = 6,
        Down = 商品下架,
        Up = 正常
    }
}
