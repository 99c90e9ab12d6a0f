/*
 * Values 0 to 2 are written explicitly, so reordering keeps the stored numbers.
 */
namespace Product.Model.Product
{
    /// <summary>
    /// 装箱类型（pos_product_extra.packageType）
    /// </summary>
    public enum PackPackageType
    {
        Single = 0,
        SmallPackage = 1,
        BigPackage = 2
    }
}
