/*
 * Attached properties that shape a Grid from markup. RowCount and ColumnCount rebuild the Grid's
 * row or column definitions to the given count. ColumnSpan lets an item inside an ItemsControl
 * span columns by passing the span up to the ContentPresenter that wraps it. Each acts only in its
 * change callback, so nothing happens until a value differs from the previous one, which starts at
 * 1.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cashier.UIPro.Attach;

/// <summary>
/// Grid 布局拓展
/// </summary>
public static class GridLayoutHelper
{
    public static readonly DependencyProperty ColumnSpanProperty =
        DependencyProperty.RegisterAttached(
            "ColumnSpan",
            typeof(int),
            typeof(GridLayoutHelper),
            new PropertyMetadata(1, OnColumnSpanChanged));

    public static readonly DependencyProperty RowCountProperty =
        DependencyProperty.RegisterAttached(
            "RowCount",
            typeof(int),
            typeof(GridLayoutHelper),
            new PropertyMetadata(1, OnRowCountChanged));

    public static readonly DependencyProperty ColumnCountProperty =
        DependencyProperty.RegisterAttached(
            "ColumnCount",
            typeof(int),
            typeof(GridLayoutHelper),
            new PropertyMetadata(1, OnColumnCountChanged));

    #region ColumnSpan

    public static int GetColumnSpan(DependencyObject obj)
    {
        return (int)obj.GetValue(ColumnSpanProperty);
    }

    public static void SetColumnSpan(DependencyObject obj, int value)
    {
        obj.SetValue(ColumnSpanProperty, value);
    }

    /// <summary>
    /// Acts only when the element is an item container of an ItemsControl and its direct visual
    /// parent is a ContentPresenter; the value is written onto that presenter rather than kept on
    /// the element. If the element has no visual parent yet when the value changes, nothing is
    /// applied, and the callback does not run again later.
    /// </summary>
    private static void OnColumnSpanChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is FrameworkElement element &&
            ItemsControl.ItemsControlFromItemContainer(element) is not null &&
            VisualTreeHelper.GetParent(element) is ContentPresenter presenter)
        {
            Grid.SetColumnSpan(presenter, (int)e.NewValue);
        }
    }
    #endregion

    #region RowCount

    public static int GetRowCount(DependencyObject obj)
    {
        return (int)obj.GetValue(RowCountProperty);
    }

    public static void SetRowCount(DependencyObject obj, int value)
    {
        obj.SetValue(RowCountProperty, value);
    }

    /// <summary>
    /// Discards the existing rows and adds rowCount new ones, each with the default star height, so
    /// 3 gives three equal rows; 0 or a negative count leaves none because the loop never runs.
    /// </summary>
    private static void OnRowCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is Grid grid && e.NewValue is int rowCount)
        {
            grid.RowDefinitions.Clear();
            for (int i = 0; i < rowCount; i++)
            {
                grid.RowDefinitions.Add(new RowDefinition());
            }
        }
    }
    #endregion


    #region ColumnCount

    public static int GetColumnCount(DependencyObject obj)
    {
        return (int)obj.GetValue(ColumnCountProperty);
    }

    public static void SetColumnCount(DependencyObject obj, int value)
    {
        obj.SetValue(ColumnCountProperty, value);
    }

    /// <summary>
    /// Same rebuild as RowCount but for columns; any widths set on the old definitions are lost.
    /// </summary>
    private static void OnColumnCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is Grid grid && e.NewValue is int columnCount)
        {
            grid.ColumnDefinitions.Clear();
            for (int i = 0; i < columnCount; i++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition());
            }
        }
    }
    #endregion
}
