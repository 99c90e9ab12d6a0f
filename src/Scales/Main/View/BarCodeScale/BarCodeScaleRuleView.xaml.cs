/*
 * Links a rule text box to BarCodeScaleRuleViewModel. Focus opens the view model's product-title
 * popup, and losing focus closes it. Typed input that would push the text past MaxLength is
 * rejected with a warning toast.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Scales.Main.ViewModel;
using Scales.Share.Enums;
using Scales.Share.Share;

namespace Scales.Main.View.BarCodeScale;

/// <summary>
/// BarCodeScaleRuleView.xaml 的交互逻辑
/// </summary>
public partial class BarCodeScaleRuleView : UserControl
{
    public BarCodeScaleRuleView()
    {
        InitializeComponent();
    }

    private void TextBox_GotFocus(object sender, RoutedEventArgs e)
    {
        var viewModel = DataContext as BarCodeScaleRuleViewModel;
        if (viewModel != null)
        {
            viewModel.IsProductTitlePopupOpen = true;
        }

    }

    private void TextBox_LostFocus(object sender, RoutedEventArgs e)
    {

        var viewModel = DataContext as BarCodeScaleRuleViewModel;
        if (viewModel != null)
        {
            viewModel.IsProductTitlePopupOpen = false;
        }
    }

    /// <summary>
    /// Returns early for a sender that is not a TextBox, for input already handled, and when
    /// MaxLength is not positive, since WPF treats zero as no limit.
    /// </summary>
    private void focusTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {


        if (sender is not TextBox textBox)
        {
            return;
        }
        if (e.Handled)
        {
            return;
        }
        if (textBox.MaxLength <= 0)
        {
            return;
        }
        // 获取待插入文本长度
        int insertedLength = string.IsNullOrEmpty(e.Text) ? 0 : e.Text.Length;

        // 检查插入后是否超过最大长度
        if (textBox.Text.Length - textBox.SelectionLength + insertedLength > textBox.MaxLength)
        {

            Share.Share.ScaleToast.Show($"你已配置商品标识{textBox.MaxLength}位", ToastImageType.Warning);
            e.Handled = true;
        }


    }
}
