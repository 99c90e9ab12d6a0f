/*
 * Builds a numeric keypad in its constructor by passing twelve value keys to AddKey with the
 * shared Handler key command, then backspace, a hide key that sets IsVisible to false, and
 * confirm.
 */
using Cashier.UIPro.Controls;
using Prism.Commands;

namespace TKeyboard.Main.View
{
    /// <summary>
    /// Numeric keypad: digits, "." and "00", backspace, confirm and a key that hides it.
    /// </summary>
    public partial class MivedorNumKeyBoard
    {
        public MivedorNumKeyBoard()
        {
            InitializeComponent();
            var keys = new[] { "7", "8", "9", "4", "5", "6", "1", "2", "3", "0", "00", "." };
            for (var i = 0; i < keys.Length; i++)
            {
                // For example, index 10 ("00") passes 3 and 2: i / 3 steps up every three keys,
                // and i % 3 * 2 gives only 0, 2 or 4.
                AddKey(keys[i], KeyType.Number, Handler.NormalKeyCmd, i / 3, i % 3 * 2);
            }
            AddKey("⌫", KeyType.Backspace, Handler.BackspaceKeyCmd, 0, 6);
            AddKey("收起", KeyType.ToFoldUp, new DelegateCommand(() => IsVisible = false), 1, 6);
            AddKey("确定", KeyType.ConfirmKey, Handler.ComfirmKeyCmd, 2, 6, 2);
        }
    }
}
