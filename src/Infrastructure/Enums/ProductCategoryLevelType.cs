namespace Infrastructure.Enums
{
    /// <summary>
    /// 分类层级，即 ProductMainSearchParam.CategoryLevel 的取值（int）：1 为一级分类
    /// </summary>
    public static class ProductCategoryLevelType
    {
        /// <summary>
        /// 一级分类
        /// </summary>
        public const int First = 1;
    }
}
