/*
 * Gives names to the stored specType numbers 0, 1 and 2.
 */
namespace Product.Model.Product
{
    /// <summary>
    /// 组装类型（pos_product_extra.specType）
    /// </summary>
    public enum SpecPackageType
    {
        Default = 0,
        Slave = 1,
        Master = 2
    }
}
