namespace Infrastructure.Enums
{
    /// <summary>
    /// 排序类型
    /// </summary>
    public enum SortType
    {
        /// <summary>
        /// 初始状态
        /// </summary>
        Default,

        /// <summary>
        /// 降序状态
        /// </summary>
        Desc,

        /// <summary>
        /// 升序状态
        /// </summary>
        Asc
    }
}
