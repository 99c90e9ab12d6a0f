/*
 * Code-behind for an inventory-count view. It stops left mouse presses on a border from bubbling
 * up. It switches the view model's average purchase price display between its edit and display
 * forms as that box gains or loses focus. It also filters typed characters so the box accepts only
 * digits and one decimal point, with at most four decimal places.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Product.Main.Views
{
    /// <summary>
    /// MakeAnInventoryView.xaml 的交互逻辑
    /// </summary>
    public partial class MakeAnInventoryView : UserControl
    {
        public MakeAnInventoryView()
        {
            InitializeComponent();
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        private void AfterAvgPurchasePrice_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            var vm = this.DataContext as Product.Main.ViewModel.MakeAnInventoryViewModel;
            if (vm != null)
            {
                vm.UpdateAfterAvgPurchasePriceDisplay(isFocused: true);
                
                // 自动全选
                var textBox = sender as TextBox;
                if (textBox != null)
                {
                    textBox.SelectAll();
                }
            }
        }

        private void AfterAvgPurchasePrice_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            var vm = this.DataContext as Product.Main.ViewModel.MakeAnInventoryViewModel;
            if (vm != null)
            {
                vm.UpdateAfterAvgPurchasePriceDisplay(isFocused: false);
            }
        }

        private void AfterAvgPurchasePrice_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
                return;

            // 检查输入的文本是否为数字或小数点
            if (char.IsDigit(e.Text, 0))
            {
                // 获取当前插入点位置和当前文本内容
                int caretIndex = textBox.CaretIndex;
                string currentText = textBox.Text;

                // 检查是否已经输入了小数点
                int decimalIndex = currentText.IndexOf('.');

                // 如果已经输入了小数点，检查是否超过4位小数
                if (decimalIndex != -1 && caretIndex > decimalIndex)
                {
                    // 如果小数点之后的字符已达4位，则禁止输入
                    int remainingDecimals = currentText.Length - (decimalIndex + 1);
                    // For example, with "12.3456" and the caret after the point, 7 - (2 + 1) = 4,
                    // so the digit is rejected; with "12.34" the count is 2, so it is accepted.
                    if (remainingDecimals >= 4)
                    {
                        e.Handled = true; // 阻止输入
                    }
                    else
                    {
                        e.Handled = false; // 允许输入
                    }
                }
                else
                {
                    e.Handled = false; // 允许输入
                }
            }
            else if (e.Text == "." && !textBox.Text.Contains("."))
            {
                // 如果输入的是小数点且文本中还没有小数点，则允许输入
                e.Handled = false;
            }
            else 
            {
                // 如果输入的不是数字或小数点，禁止输入
                e.Handled = true;
            }
        }
    }
}
