/*
 * Editing behaviour for the amount boxes of a merged payment. Clicks and focus select the whole
 * amount, locked boxes refuse edits, and losing focus hands control back to the row's
 * MergePayModel.
 */
using Cashier.Common.Toast;
using Cashier.Model.Pay;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.FreshWeight.Pay;

/// <summary>
/// FW_MergePayView.xaml 的交互逻辑
/// </summary>
public partial class FW_MergePayView : UserControl
{
    public FW_MergePayView()
    {
        InitializeComponent();
    }

    private void TextBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        TextBox? textBox = sender as TextBox;
        if (textBox == null) return;

        //团购券，不可更改

        var tag = textBox.Tag;
        // A Tag of bool true marks a locked amount: the click is swallowed and a toast says it
        // cannot be changed. Any other Tag lets editing go ahead.
        if (tag is bool)
        {
            var isFixed = (bool)tag;    //是否是被锁定的
            if (isFixed)
            {
                Toast.Show("团购券金额不可修改");
                e.Handled = true;   //将内部触发的剔除掉
                return;
            }
        }

        // Selecting all before focusing lets the next keystroke replace the amount. Handling the
        // click keeps later handlers on its route from acting on it.
        textBox.SelectAll();
        e.Handled = true;   //将内部触发的剔除掉
        textBox.Focus();    //设置焦点
    }

    private void TextBox_GotFocus(object sender, RoutedEventArgs e)
    {
        // Focus that arrives by keyboard gets the same select-all as a click.
        TextBox? textBox = sender as TextBox;
        if (textBox == null) return;
        
        textBox.SelectAll();
    }

    private void TextBox_LostFocus(object sender, RoutedEventArgs e)
    {
        TextBox? textBox = sender as TextBox;
        if (textBox == null) return;    //不是文本框
        
        MergePayModel? model = textBox.DataContext as MergePayModel;
        if (model == null) //转换问题
        {
            return;
        }
        
        // Lets the model react to the finished edit. Boxes whose DataContext is not a
        // MergePayModel are ignored.
        model.LostFocus();  //触发失去焦点事件
    }
}
