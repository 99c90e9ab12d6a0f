/*
 * Default is 0, so an unset direction reads as Default.
 */
namespace Product.Infrastructure.Utils
{
    /// <summary>
    /// 列表排序方向
    /// </summary>
    public enum SortDirection
    {
        Default,
        Ascending,
        Descending
    }
}
