namespace Product.Core
{
    /// <summary>
    /// 商品列表排序字段（SortName）
    /// </summary>
    public static class ProductListEnum
    {
        public const int 销售价 = 0;
        public const int 会员价 = 1;
        public const int 进货价 = 2;
        public const int 库存 = 3;
        public const int 高频商品 = 4;
    }
}
