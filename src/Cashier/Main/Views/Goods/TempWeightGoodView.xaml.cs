/*
 * Code-behind for a user control that, once loaded, gives keyboard focus to txt2, keeps left mouse
 * clicks on a Border from bubbling out to parent elements, and marks the focused TextBox with a
 * border thickness of 2 that drops back to 1 when focus leaves. The focus handlers act on
 * whichever TextBox raised the event, so one pair can serve several boxes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.Goods
{
    /// <summary>
    /// TempWeightGoodView.xaml 的交互逻辑
    /// </summary>
    public partial class TempWeightGoodView : UserControl
    {
        public TempWeightGoodView()
        {
            InitializeComponent();
            // Focus is set on Loaded because before then the text box is not yet in the visual
            // tree and cannot take keyboard focus.
            Loaded += TempWeightGoodView_Loaded;
        }

        private void TempWeightGoodView_Loaded(object sender, RoutedEventArgs e)
        {
            txt2.Focus();
        }

        /// <summary>
        /// 点击后，避免event往外传
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        #region 处理 已输入文本框 与 未处理文本框 样式的冲突
        /// <summary>
        /// 获得焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // A sender that is not a TextBox is ignored.
            if (textBox != null)
            {
                textBox.BorderThickness = new Thickness(2);
            }
        }

        /// <summary>
        /// 失去焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                textBox.BorderThickness = new Thickness(1);
            }
        }
        #endregion
    }
}
