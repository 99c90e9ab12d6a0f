/*
 * Quantity edit view that focuses and selects its txtQ box and sets a toast quoting
 * ShareData.WeightMax as the limit; grid clicks are marked handled.
 */
using Cashier.Infrastructure.Global;
using System.Windows.Input;
using Cashier.UI.Controls;
using Cashier.UIPro.Prompt;
using MouseButtonEventArgs = System.Windows.Input.MouseButtonEventArgs;

namespace Cashier.Main.Views;

/// <summary>
/// ProductQuantityEditView.xaml 的交互逻辑
/// </summary>
public partial class ProductQuantityEditView
{
    public ProductQuantityEditView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// OnRender can run more than once, so selection, focus and the callback are applied again
    /// whenever WPF re-renders the view.
    /// </summary>
    protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
    {
        txtQ.SelectAll();
        txtQ.Focus();
        txtQ.OverMaxAction = () =>
        {
            Toast.Show($"{Shared.Language.Strings.Strings.最大支持}【{ShareData.WeightMax}】");
        };
        base.OnRender(drawingContext);
    }

    private void btnClose_Click(object sender, System.Windows.RoutedEventArgs e)
    {
    }

    private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        e.Handled = true;
    }
}
