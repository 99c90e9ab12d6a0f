/*
 * Code-behind for the category volume view; it only loads its XAML layout.
 */
using Cashier.UIPro.Controls;
using System.Windows.Controls;

namespace Cashier.Main.Views.DataView;

/// <summary>
/// CategoryAllVolumeView.xaml 的交互逻辑
/// </summary>
public partial class CategoryAllVolumeView : UserControl
{
    public CategoryAllVolumeView()
    {
        InitializeComponent();
    }
}
