namespace Product.Data.Helper
{
    /// <summary>
    /// 生成SQL的操作类型
    /// </summary>
    public enum SqlEnum
    {
        Create,
        Update,
        Delete
    }
}
