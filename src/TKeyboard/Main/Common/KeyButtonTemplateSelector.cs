/*
 * Picks the key button template from a KeyModel's KeyType, mapping each of six known types to its
 * own template property. KeyType values not in the switch fall back to NormalKeyTemplate, and
 * items that are not KeyModel go to the base selector.
 */
using System.Windows;
using System.Windows.Controls;
using TKeyboard.Main.Enum;
using Cashier.UIPro.Controls;

namespace TKeyboard.Main.Common;

/// <summary>
/// 按键模版选择器
/// </summary>
public class KeyButtonTemplateSelector : DataTemplateSelector
{
    /// <summary>
    /// 常规按键
    /// </summary>
    public DataTemplate NormalKeyTemplate { get; set; }
    /// <summary>
    /// 确定键
    /// </summary>
    public DataTemplate ConfirmKeyTemplate { get; set; }
    /// <summary>
    /// 退格键
    /// </summary>
    public DataTemplate BackspaceKeyTemplate { get; set; }
    /// <summary>
    /// 切换到大写
    /// </summary>
    public DataTemplate GotoUpperKeyTemplate { get; set; }
    /// <summary>
    /// 切换到小写
    /// </summary>
    public DataTemplate GotoLowerKeyTemplate { get; set; }
    /// <summary>
    /// 切换中英文
    /// </summary>
    public DataTemplate CnEnKeyTemplate { get; set; }
    #region Overrides of DataTemplateSelector

    /// <inheritdoc />
    public override DataTemplate? SelectTemplate(object item, DependencyObject container)
    {
        var defaultTemplate = NormalKeyTemplate;
        // A KeyModel with an unmapped type, such as Number, gets the normal key look; a template
        // property left unset returns null.
        if (item is KeyModel key)
        {
            switch (key.KeyType)
            {
                case KeyType.Normal:
                    return NormalKeyTemplate;
                case KeyType.ConfirmKey:
                    return ConfirmKeyTemplate;
                case KeyType.ToUpper:
                    return GotoUpperKeyTemplate;
                case KeyType.Backspace:
                    return BackspaceKeyTemplate;
                case KeyType.ToLower:
                    return GotoLowerKeyTemplate;
                case KeyType.CnEn:
                    return CnEnKeyTemplate;
                default:
                    return defaultTemplate;
            }
        }
        // Non-KeyModel items get the base DataTemplateSelector result, which is null.
        return base.SelectTemplate(item, container);
    }
    #endregion

}   
