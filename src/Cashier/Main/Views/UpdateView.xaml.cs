using System.Windows.Controls;

namespace Cashier.Main.Views;

/// <summary>
/// UpdateView.xaml 的交互逻辑
/// </summary>
public partial class UpdateView
{
    /// <summary>
    /// No logic here; the markup is only an empty grid.
    /// </summary>
    public UpdateView()
    {
        InitializeComponent();
    }
}
