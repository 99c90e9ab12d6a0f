/*
 * Code-behind for the selected-goods view that detaches KeyboardRegionHost from its Prism region
 * manager when the view unloads.
 */
using Prism.Regions;
using System.Windows;
using System.Windows.Controls;

namespace Product.Main.Views.Pack;

/// <summary>
/// SelectedGoodsView.xaml 的交互逻辑
/// </summary>
public partial class SelectedGoodsView : UserControl
{
    public SelectedGoodsView()
    {
        InitializeComponent();
        this.Unloaded += SelectedGoodsView_Unloaded;
    }

    private void SelectedGoodsView_Unloaded(object sender, RoutedEventArgs e)
    {
        // Clearing the attached region manager stops the host from staying registered with that
        // region manager after the view leaves the tree.
        RegionManager.SetRegionManager(KeyboardRegionHost, null);
    }
}
