/*
 * Shows modal WPF dialogs for the scale module and returns the user's choice. Each method builds a
 * new dialog window, fills in its texts, blocks on ShowDialog and returns the dialog result as a
 * bool.
 */
using Scales.Main.Controls;
using Scales.Share.Dtos;
using Scales.Share.Interface;
using System.Windows;

namespace Scales.Main.Services
{
    /// <summary>
    /// 系统弹框 ，系统的消息通知提示
    /// </summary>
    public class ScaleOperate : IScaleOperate
    {
        public ScaleOperate()
        {
        }

        /// <summary>
        /// Plain confirm/cancel prompt in a fixed 680x254 frame; true when the dialog closes with a
        /// true result.
        /// </summary>
        public bool ShowTip(string mainTitle, string subTitle, string cancelText, string confirmText)
        {
            ShowMessageDialog dialog = new ShowMessageDialog
            {
                MainTitle = mainTitle,
                SubTitle = subTitle,
                BorderHeight = 254,
                BorderWidth = 680,
                ConfirmText = confirmText,
                CancelText = cancelText
            };

            return dialog.ShowDialog().Value;
        }

        /// <summary>
        /// Same layout and result handling as ShowTip, but built on IconMessageDialog.
        /// </summary>
        public bool ShowTipWithFail(string mainTitle, string subTitle, string cancelText, string confirmText)
        {
            IconMessageDialog dialog = new IconMessageDialog
            {
                MainTitle = mainTitle,
                SubTitle = subTitle,
                BorderHeight = 254,
                BorderWidth = 680,
                ConfirmText = confirmText,
                CancelText = cancelText
            };

            return dialog.ShowDialog().Value;
        }

        /// <summary>
        /// Image prompt with only a cancel text; image size and source come from the caller.
        /// </summary>
        public bool ShowImgTip(string mainTitle, double ImgWidth, double ImgHeight, string ImgSource, string cancelText)
        {
            ShowImageTipDialog dialog = new ShowImageTipDialog
            {
                MainTitle = mainTitle,
                ImgHeight = ImgHeight,
                ImgWidth = ImgWidth,
                ImgSource = ImgSource,
                CancelText = cancelText
            };

            return dialog.ShowDialog().Value;
        }
    }
}
