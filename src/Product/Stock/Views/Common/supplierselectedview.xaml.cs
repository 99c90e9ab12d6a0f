/*
 * Code-behind for a view whose only logic marks left-button presses on a border as handled, so the
 * click does not bubble to enclosing elements.
 */
using System.Windows.Input;
using UserControl = System.Windows.Controls.UserControl;

namespace Product.Stock.Views.Common;

/// <summary>
/// Interaction logic for SupplierSelectedView.xaml
/// 供应商选择
/// </summary>
public partial class SupplierSelectedView : UserControl
{
    public SupplierSelectedView()
    {
        InitializeComponent();
    }

    private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        e.Handled = true;
    }
}
