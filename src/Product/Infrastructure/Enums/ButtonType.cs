/*
 * Two buttons with default numbering: Pack is 0, MultiSpec is 1.
 */
namespace Product.Infrastructure.Enums
{
    /// <summary>
    /// 装箱/组装页签按钮
    /// </summary>
    public enum ButtonType
    {
        Pack,
        MultiSpec
    }
}
