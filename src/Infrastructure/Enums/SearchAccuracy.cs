namespace Infrastructure.Enums
{
    /// <summary>
    /// 搜索精度
    /// </summary>
    public enum SearchAccuracy
    {
        /// <summary>
        /// 准确
        /// </summary>
        Exact,

        /// <summary>
        /// 模糊
        /// </summary>
        Fuzzy,
        Relative
    }
}
