/*
 * Exposes a static CopyText command that copies the parameter's ToString text to the clipboard,
 * and shows a warning toast instead when the parameter is null.
 */
using Cashier.UIPro.Prompt;

namespace Cashier.Main.ViewModels
{
    public class Commands
    {
        public static System.Windows.Input.ICommand CopyText = new Prism.Commands.DelegateCommand<object>(DoCopy);

        static void DoCopy(object obj)
        {
            if (obj==null)
            {
                Toast.Show("待复制内容为空", IconTypeEnum.Warning);
                return;
            }
            Cashier.Common.Util.ClipboardHelper.Copy(obj.ToString(),true);
        }
    }
}
