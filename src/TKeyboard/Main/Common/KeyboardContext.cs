/*
 * Static slot for one UIElement, read by the letter keys' IME check.
 */
namespace TKeyboard.Main.Common
{
    public static class KeyboardContext
    {
        /// <summary>
        /// 当前显示的键盘
        /// </summary>
        public static System.Windows.UIElement? CurrentUIElement { get; set; }
    }
}
