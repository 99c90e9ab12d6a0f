namespace Product.Infrastructure.Enums
{
    /// <summary>
    /// 分类类型（pcType）
    /// </summary>
    public enum CategoryType
    {
        Category = 0
    }
}
