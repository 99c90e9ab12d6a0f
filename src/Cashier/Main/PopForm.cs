/*
 * Shows a modal QR-code window for a given code on the UI thread.
 */
using Cashier.Common.Helper;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main
{
    /// <summary>
    /// 弹出窗体
    /// </summary>
    public static class PopForm
    {
        /// <summary>
        /// 弹出秤的二维码（扫描去皮二维码后显示），关闭后返回
        /// </summary>
        public static Task PopScaleTwoDimensionCode(string code)
        {
            // Running through the application dispatcher lets any thread call this; the returned
            // Task finishes only when the dialog closes, because ShowDialog blocks inside the
            // delegate.
            return Application.Current.Dispatcher.InvokeAsync(() =>
            {
                // The code text also appears as the window title; the QR image fills a 320 by 360
                // window centred on screen.
                var window = new Window
                {
                    Title = code,
                    Width = 320,
                    Height = 360,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Content = new Image { Source = QrCoderHelper.GenerateQRCode(code) }
                };
                // The dialog is modal, so other app windows stay blocked until it closes.
                window.ShowDialog();
            }).Task;
        }
    }
}
