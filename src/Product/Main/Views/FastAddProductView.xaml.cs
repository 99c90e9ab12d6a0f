/*
 * Code-behind for a quick product-adding form. The price box takes focus on its first click and
 * selects all its text whenever it gains focus. A text-input handler limits a text box's content
 * to 60 bytes when encoded as GBK.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Product.Main.Views
{
    /// <summary>
    /// FastAddProductView.xaml 的交互逻辑
    /// </summary>
    public partial class FastAddProductView : UserControl
    {
        private static readonly Encoding encoding = Encoding.GetEncoding("GBK");
        public FastAddProductView()
        {
            InitializeComponent();
            // Marking the first click as handled stops it from placing the caret, so the
            // select-all done in GotKeyboardFocus stays in place.
            PriceTextBox.PreviewMouseLeftButtonDown += (s, e) =>
            {
                if (!PriceTextBox.IsKeyboardFocusWithin)
                {
                    // 如果未获得焦点，则设置焦点
                    PriceTextBox.Focus();
                    e.Handled = true; // 阻止事件继续传递
                }
            };
            PriceTextBox.GotKeyboardFocus += (s, e) =>
            {
                PriceTextBox.SelectAll();
            };
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        private void HcMiveDorTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if ((e.OriginalSource as TextBox) is not TextBox sourceTextbox) return;

            var bytesCount = encoding.GetByteCount(sourceTextbox.Text);
            var inBytesCount = encoding.GetByteCount(e.Text);
            // Chinese input that already appears in the text counts as zero new bytes, which sends
            // it to the removal branch below instead of a plain rejection.
            if (Infrastructure.Utils.ValidatorHelper.hasChinese(e.Text) && sourceTextbox.Text.Contains(e.Text))
                inBytesCount = 0;

            // For example, 59 existing bytes plus a two-byte GBK character makes 61, so the input
            // is blocked; 58 plus 2 makes 60 and is allowed.
            if (bytesCount + inBytesCount > 60)
            {
                e.Handled = true;
                if (inBytesCount != 0) return;
                try
                {
                    var cursorPoint = txt.CaretIndex;
                    var pointIndex = txt.CaretIndex - e.Text.Length;
                    txt.Text = sourceTextbox.Text.Remove(pointIndex, e.Text.Length);
                    txt.CaretIndex = pointIndex;
                }
                catch
                {

                }
            }

        }
    }
}
