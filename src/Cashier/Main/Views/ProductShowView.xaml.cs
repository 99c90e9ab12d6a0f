/*
 * Category panel that scrolls the first-level category list in 48-pixel steps through up and down
 * controls. It enables each control by the current scroll offset, and shows the scroll border only
 * when the category list is taller than 96 pixels.
 */
using Cashier.UI.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cashier.Modules.Resources.Assests;

namespace Cashier.Main.Views;

/// <summary>
/// ProductsView.xaml 的交互逻辑
/// </summary>
public partial class ProductShowView
{
    public ProductShowView()
    {
        InitializeComponent();
        this.Loaded += ProductShowView_Loaded;
    }

    private void ProductShowView_Loaded(object sender, RoutedEventArgs e)
    {
        // Runs the size handler once after load, when ActualHeight is known; that handler ignores
        // its arguments, so nulls are fine.
        oneLevelScroll_SizeChanged(null, null);
    }

    protected override Size ArrangeOverride(Size arrangeBounds)
    {
        return base.ArrangeOverride(arrangeBounds);
    }

    private void Up_Click(object sender, MouseButtonEventArgs e)
    {
        oneLevelScroll.ScrollToVerticalOffset(oneLevelScroll.VerticalOffset - 48);
    }

    private void Down_Click(object sender, MouseButtonEventArgs e)
    {
        oneLevelScroll.ScrollToVerticalOffset(oneLevelScroll.VerticalOffset + 48);
    }

    private void SetUpDownStatus(double offset)
    {
        // At or past ScrollableHeight, Down is disabled; at 0, Up is disabled. When the content
        // fits, ScrollableHeight is 0, so both are disabled.
        if (offset >= oneLevelScroll.ScrollableHeight)
        {
            this.DownBtn.IsEnabled = false;
        }
        else
        {
            this.DownBtn.IsEnabled = true;
        }

        if (offset <= 0)
        {
            this.UpBtn.IsEnabled = false;
        }
        else
        {
            this.UpBtn.IsEnabled = true;
        }
    }

    private void oneLevelScroll_ScrollChanged(object sender, ScrollChangedEventArgs e)
    {
        SetUpDownStatus(this.oneLevelScroll.VerticalOffset);
    }

    private void oneLevelScroll_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        this.bdScroll.Visibility = Visibility.Collapsed;
        if(this.firstCategory.ActualHeight > 96)
        {
            this.bdScroll.Visibility = Visibility.Visible;
        }
        else
        {
            this.bdScroll.Visibility = Visibility.Collapsed;
        }
    }
}
