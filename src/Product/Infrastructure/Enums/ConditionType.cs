/*
 * Four stocktake conditions with fixed values 1 to 4; the default value 0 matches none of them.
 */
namespace Product.Infrastructure.Enums
{
    /// <summary>
    /// 盘点条件类型
    /// </summary>
    public enum ConditionType
    {
        overmonth = 1,
        overquarter = 2,
        overyear = 3,
        negative = 4
    }
}
