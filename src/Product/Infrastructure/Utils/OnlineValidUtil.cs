/*
 * Gates online-only features on GlobalData.Instance.IsOnline, showing a warning toast when
 * offline, so a caller only has to stop when it gets false.
 */
using System.Windows;
using Cashier.Common.Global;
using Cashier.Common.Toast;

namespace Product.Infrastructure.Utils
{
    /// <summary>
    /// 需联网才能使用的功能的在线校验
    /// </summary>
    public static class OnlineValidUtil
    {
        /// <summary>
        /// 在线时为 true；离线时提示并返回 false
        /// </summary>
        public static bool RequireOnline()
        {
            if (GlobalData.Instance.IsOnline)
            {
                return true;
            }
            Toast.Show("当前处于离线收银模式，无法使用该功能", MessageBoxImage.Warning);
            return false;
        }
    }
}
