/*
 * Pages a records list on scroll: Loaded caches the bound RecordsViewModel, and the scroll handler
 * requests the next page as the bottom of the list comes near.
 */
using HandyControl.Controls;
using Product.Stock.ViewModels.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using UserControl = System.Windows.Controls.UserControl;

namespace Product.Stock.Views.Common;

/// <summary>
/// Interaction logic for RecordsView.xaml
/// </summary>
public partial class RecordsView : UserControl
{
    private RecordsViewModel _vm;
    public RecordsView()
    {
        InitializeComponent();
    }
    private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
    {
        if (DataContext is RecordsViewModel _r)
        {
            _vm = _r;
        }
    }
    private void checkListScroll_ScrollChanged(object sender, ScrollChangedEventArgs e)
    {
        var offset = e.VerticalOffset;
        var viewPortHeight = e.ViewportHeight;
        var extentHeight = e.ExtentHeight;
        // Near-bottom test with a 50-pixel margin, e.g. offset 400 plus viewport 300 plus 50 gives
        // 750 > extent 720, so a page is requested; before Loaded sets _vm nothing happens.
        if (_vm != null && offset + viewPortHeight + 50 > extentHeight)
        {
            // Paging only starts once the list holds more than four records.
            if (_vm.DataModel.RecordsList != null && _vm.DataModel.RecordsList.Count > 4)
                _vm.CheckListNextPage();
        }
    }

    protected override void OnRender(DrawingContext drawingContext)
    {
        this.checkListScroll.ScrollToTop();//这里不知为什么要先重新执行一次，不然列表的滚动条的高度，宽度还是不正确。
    }
}
