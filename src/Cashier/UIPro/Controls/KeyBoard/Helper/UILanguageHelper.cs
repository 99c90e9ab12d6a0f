using System.Windows;
using System.Windows.Input;

namespace Cashier.UIPro.Controls.KeyBoard.Helper;

/// <summary>
/// 输入语言助手
/// </summary>
public static class UILanguageHelper
{
    /// <summary>
    /// 控件上的中文输入法是否处于中文输入状态
    /// </summary>
    public static bool IsChineseImeActive(UIElement element)
    {
        if (element == null || !InputMethod.GetIsInputMethodEnabled(element))
            return false;
        return InputLanguageManager.Current.CurrentInputLanguage.TwoLetterISOLanguageName == "zh"
            && InputMethod.Current.ImeState == InputMethodState.On
            && InputMethod.Current.ImeConversionMode.HasFlag(ImeConversionModeValues.Native);
    }
}
