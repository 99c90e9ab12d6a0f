/*
 * Code-behind for a product list. It asks BarCodeSelectViewModel for more rows when the list nears
 * its bottom, and lets callers scroll back to the top. The view model is read from DataContext on
 * Loaded, so scrolling before then loads nothing.
 */
using Scales.Main.ViewModel.BarCodeScale;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Scales.Main.View.BarCodeScale;

/// <summary>
/// BarCodeSelectView.xaml 的交互逻辑
/// </summary>
public partial class BarCodeSelectView : UserControl
{
    BarCodeSelectViewModel _vm;
    public BarCodeSelectView()
    {
        InitializeComponent();
        this.Loaded += (s, e) =>
        {
            _vm = this.DataContext as BarCodeSelectViewModel;
        };
    }


    void ListBox_ScrollChanged(object sender, ScrollChangedEventArgs e)
    {
        // Fires within half a unit of the bottom, so fractional offsets still count as the end.
        if (e.VerticalOffset >= e.ExtentHeight - e.ViewportHeight - 0.5)
        {
            _vm?.LoadMoreData();
        }
    }

    public void SetScrollViewToTop()
    {
        var scrollViewer = FindScrollViewer(productlistbox);
        scrollViewer?.ScrollToTop();
    }

    /// <summary>
    /// Depth-first search that returns the first ScrollViewer under obj, or null if there is none.
    /// </summary>
    private ScrollViewer FindScrollViewer(DependencyObject obj)
    {
        for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
        {
            var child = VisualTreeHelper.GetChild(obj, i);
            if (child is ScrollViewer)
            {
                return (ScrollViewer)child;
            }
            else
            {
                var sv = FindScrollViewer(child);
                if (sv != null) return sv;
            }
        }
        return null;
    }
}
