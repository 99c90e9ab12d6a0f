/*
 * Scrolls TxtState to its end whenever the view model raises ExcuteScrollToEnd. The hook is
 * attached only if DataContext is already a ScaleProcessViewModel when the constructor runs.
 */
using System.Windows;
using System.Windows.Controls;
using Scales.Main.ViewModel.BarCodeScale;

namespace Scales.Main.View.BarCodeScale;

/// <summary>
/// ScaleProcessView.xaml 的交互逻辑
/// </summary>
public partial class ScaleProcessView : UserControl
{
    public ScaleProcessView()
    {
        this.InitializeComponent();

        var model = this.DataContext as ScaleProcessViewModel;
        if (model != null)
        {

            model.ExcuteScrollToEnd += () =>
            {
                this.TxtState.ScrollToEnd();
            };
        }
    }
}
