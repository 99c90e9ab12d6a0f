/*
 * Pairs a WPF key and its modifier keys with an integer hotkey type code; all three are set by the
 * constructor and stay writable afterwards.
 */
using System.Windows.Input;

namespace Cashier.Main.ViewModels;

public class CombinationHotKeyModel
{
    /// <summary>
    /// 功能键
    /// </summary>
    public Key primaryKey { get; set; }

    /// <summary>
    /// 组合键
    /// </summary>
    public ModifierKeys combinKey { get; set; }

    /// <summary>
    /// 快捷键类型
    /// </summary>
    public int bsType { get; set; }
    /// <summary>
    /// Arguments come in the order type code, key, modifiers.
    /// </summary>
    public CombinationHotKeyModel(int bsType,Key key, ModifierKeys modifierKeys)
    {
        this.bsType = bsType;
        primaryKey = key;
        combinKey = modifierKeys;
    }
}
