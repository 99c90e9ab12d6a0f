/*
 * Guards features that need the online mode: when the global online flag is off, it shows a
 * warning toast and returns false.
 */
using Cashier.Common.Global;
using Cashier.Common.Toast;
using System.Windows;

namespace Printer.Main.Utils
{
    public class CheckUtil
    {
        public static bool OfflineFuncCheck()
        {
            if(!GlobalData.Instance.IsOnline)
            {
                Toast.ShowTwo("当前处于离线收银模式无法使用该功能", MessageBoxImage.Warning);
                return false;
            }

            return true;
        }
    }
}
