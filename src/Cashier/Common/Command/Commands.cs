/*
 * CopyText is a shared command that copies its parameter's ToString() through ClipboardHelper.
 * When the parameter is null, it shows a toast instead.
 */
using Prism.Commands;
using System.Windows;
using System.Windows.Input;
using Cashier.Common.Toast;
using Cashier.Common.Util;

namespace Cashier.Common.Command
{
    public class Commands
    {
        public static ICommand CopyText = new DelegateCommand<object>(DoCopy);
        private static void DoCopy(object content)
        {
            if (content == null)
            {
                Toast.Toast.ShowTwo("待复制内容为空", MessageBoxImage.None);
                return;
            }

            ClipboardHelper.Copy(content.ToString(), true);
        }
    }
}
