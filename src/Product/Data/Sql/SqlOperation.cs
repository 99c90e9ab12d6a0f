namespace Product.Data.Sql
{
    /// <summary>
    /// Unspecified is 0, so it is the value of any SqlOperation field that was never set.
    /// </summary>
    public enum SqlOperation
    {
        /// <summary>
        /// 未指定
        /// </summary>
        Unspecified,

        /// <summary>
        /// 新增
        /// </summary>
        Insert,

        /// <summary>
        /// 更新
        /// </summary>
        Update,

        /// <summary>
        /// 删除
        /// </summary>
        Delete,

        /// <summary>
        /// 查询
        /// </summary>
        Select,

        /// <summary>
        /// 查询计数
        /// </summary>
        Count
    }
}
