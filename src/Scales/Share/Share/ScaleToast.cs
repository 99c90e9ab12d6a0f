/*
 * Routes the scale module's toasts and loading indicator to the cashier's shared Toast and
 * LoadingWindowHelper.
 */
using Cashier.Common.Toast;
using Scales.Share.Enums;
using System.Windows;

namespace Scales.Share.Share
{
    /// <summary>
    /// 电子秤模块的提示，使用收银端的提示窗
    /// </summary>
    public static class ScaleToast
    {
        public static void Show(string message, ToastImageType type = ToastImageType.Success)
        {
            // Success maps to Information and Warning to Warning; Error, 错误 and any other value
            // fall through to Error.
            var image = type switch
            {
                ToastImageType.Success => MessageBoxImage.Information,
                ToastImageType.Warning => MessageBoxImage.Warning,
                _ => MessageBoxImage.Error
            };
            Toast.Show(message, image);
        }

        public static void ShowLoading(string title = "")
        {
            LoadingWindowHelper.ShowLoading(title);
        }

        public static void CloseLoading()
        {
            LoadingWindowHelper.CloseLoading();
        }
    }
}
