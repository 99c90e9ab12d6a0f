/*
 * Declares where an icon goes: None, Left or Right.
 */
namespace Cashier.UI.Controls
{
    /// <summary>
    /// 定义icon的位置
    /// </summary>
    public enum IconPosition
    {
        None,
        Left,
        Right
    }
}
