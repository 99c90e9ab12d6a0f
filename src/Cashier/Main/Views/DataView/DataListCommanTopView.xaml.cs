/*
 * Code-behind for the shared top bar of the data lists: it loads its XAML and absorbs left clicks
 * on its grid.
 */
using System.Windows.Controls;
using System.Windows;
using Cashier.UIPro.Controls;
using Newtonsoft.Json;
using System.Windows.Input;

namespace Cashier.Main.Views.DataView;

/// <summary>
/// DataListCommanTopView.xaml 的交互逻辑
/// </summary>
public partial class DataListCommanTopView : UserControl
{
    public DataListCommanTopView()
    {
        InitializeComponent();
    }

    private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // Handling the bubbling click here keeps enclosing elements from receiving it.
        e.Handled = true;
    }
}
