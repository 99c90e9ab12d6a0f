using System.Windows;
using Shared.Language.Strings;

namespace Cashier.Common.Util
{
    public static class ClipboardHelper
    {
        /// <summary>
        /// 复制文字到剪贴板；showTip 为 true 时提示复制成功
        /// </summary>
        public static void Copy(string text, bool showTip = false)
        {
            Clipboard.SetDataObject(text ?? string.Empty, true);
            if (showTip)
            {
                Toast.Toast.ShowTwo(Strings.复制成功, MessageBoxImage.None);
            }
        }
    }
}
