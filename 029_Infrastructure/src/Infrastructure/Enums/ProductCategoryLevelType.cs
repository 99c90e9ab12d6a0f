namespace Infrastructure.Enums
{
    /// <summary>
    /// 分类层级, as ProductMainSearchParam.CategoryLevel holds it (an int): 1 is the first level.
    /// </summary>
    public static class ProductCategoryLevelType
    {
        /// <summary>
        /// 一级分类
        /// </summary>
        public const int First = 1;
    }
}
