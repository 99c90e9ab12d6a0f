/*
 * Chart tooltip that binds its own properties and fills them from the hovered point. The chart
 * sets Data. Both the Data setter and any change of DataProvider call UpdateContent. UpdateContent
 * reads the first point, looks up its date text in the provider's ChartDateTimes by the point's X
 * index, and copies the series title, the Y value and the provider's unit into properties the XAML
 * shows.
 */
using Cashier.UI.Controls;
using Cashier.Common.Interface;
using LiveCharts;
using LiveCharts.Wpf;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System;
using System.Windows.Media;

namespace Cashier.Main.Views.DataView;

/// <summary>
/// CustomTooltip.xaml 的交互逻辑
/// </summary>
public partial class CustomTooltip : UserControl, IChartTooltip, INotifyPropertyChanged
{
    /// <summary>
    /// Set by the chart and null until the first hover; UpdateContent does nothing while it is null
    /// or empty.
    /// </summary>
    private TooltipData _data;
    private TooltipSelectionMode? _selectionMode;
    private string _selectedDateTime;
    private string _seriesTitle = "";
    private double _value;
    private string _unit = "";

    public CustomTooltip()
    {
        InitializeComponent();
        // Bindings in the XAML resolve against this control's own properties, so no separate view
        // model is needed.
        DataContext = this;
        SelectionMode = TooltipSelectionMode.SharedYInSeries;
    }

    /// <summary>
    /// 图表数据提供者（动态依赖属性）
    /// </summary>
    public static readonly DependencyProperty DataProviderProperty =
        DependencyProperty.Register(nameof(DataProvider), typeof(ITooltipDataProvider), typeof(CustomTooltip),
            new PropertyMetadata(null, OnDataProviderChanged));

    public ITooltipDataProvider DataProvider
    {
        get => (ITooltipDataProvider)GetValue(DataProviderProperty);
        set 
        {
            // Equal values are skipped; a real change also runs OnDataProviderChanged through the
            // property metadata.
            if (Equals(DataProvider, value))
                return;

            SetValue(DataProviderProperty, value);
            OnPropertyChanged(nameof(DataProvider));
        }
    }

    /// <summary>
    /// 数据改变时，跟新提示内容
    /// </summary>
    /// <param name="d"></param>
    /// <param name="e"></param>
    private static void OnDataProviderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Runs on every change of the dependency property, including binding updates that bypass
        // the CLR setter, so the text follows a new provider even when Data is unchanged.
        var view = d as CustomTooltip;
        view?.UpdateContent();
    }

    /// <summary>
    /// 数据源
    /// </summary>
    public TooltipData Data
    {
        get => _data;
        set
        {
            if (Equals(_data, value))
                return;

            _data = value;
            OnPropertyChanged(nameof(Data));
            UpdateContent();
        }
    }

    /// <summary>
    /// 选中模式
    /// </summary>
    public TooltipSelectionMode? SelectionMode
    {
        get => _selectionMode;
        set
        {
            if (Nullable.Equals(_selectionMode, value))
                return;

            _selectionMode = value;
            OnPropertyChanged(nameof(SelectionMode));
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// 选中时间文本
    /// </summary>
    public string SelectedDateTime
    {
        get => _selectedDateTime;
        set
        {
            if (string.Equals(_selectedDateTime, value))
                return;

            _selectedDateTime = value;
            OnPropertyChanged(nameof(SelectedDateTime));
        }
    }

    /// <summary>
    /// 系列标题文本
    /// </summary>
    public string SeriesTitle
    {
        get => _seriesTitle;
        set
        {
            if (string.Equals(_seriesTitle, value))
                return;

            _seriesTitle = value;
            OnPropertyChanged(nameof(SeriesTitle));
        }
    }

    /// <summary>
    /// 值、数量
    /// </summary>
    public double Value
    {
        get => _value;
        set
        {
            if (_value == value)
                return;

            _value = value;
            OnPropertyChanged(nameof(Value));
        }
    }

    /// <summary>
    /// 单位
    /// </summary>
    public string Unit
    {
        get => _unit;
        set
        {
            if (string.Equals(_unit, value))
                return;

            _unit = value;
            OnPropertyChanged(nameof(Unit));
        }
    }

    /// <summary>
    /// 更新文本
    /// </summary>
    private void UpdateContent()
    {
        // With no points, SelectedDateTime and the other texts keep their previous values.
        if (Data?.Points == null || Data.Points.Count == 0)
        {
            return;
        }

        // Only the first point is read; any other points in Data are ignored.
        DataPointViewModel point = Data.Points[0];
        // The cast truncates X, so X = 3.0 selects ChartDateTimes[3] and X = 2.7 selects index 2.
        int index = (int)point.ChartPoint.X;

        //时间文本，系列标题文本
        if (DataProvider != null)
        {
            // If the index is out of range, or ChartDateTimes is null (the lifted comparison with
            // null is false), SelectedDateTime keeps its old text.
            if (index >= 0 && index < DataProvider.ChartDateTimes?.Count)
            {
                SelectedDateTime = DataProvider.ChartDateTimes[index];
            }

            //单位，值文本
            Unit = DataProvider.ValueUnit;
        }

        // A point with no series shows an empty title.
        SeriesTitle = point.Series?.Title ?? "";
        Value = point.ChartPoint.Y;

        //通知更新属性并刷新界面
        OnPropertyChanged(nameof(SelectedDateTime));
        // The setters skip equal values, so these notifications, together with the one for
        // SelectedDateTime above, make the bindings refresh even when a new hover gives the same
        // texts.
        OnPropertyChanged(nameof(SeriesTitle));
        OnPropertyChanged(nameof(Value));
        OnPropertyChanged(nameof(Unit));
    }

    /// <summary>
    /// Climbs the visual tree from current, checking current itself first, and returns the first
    /// FrameworkElement DataContext of type T. Returns null once it passes the root without finding
    /// a match.
    /// </summary>
    public static T? FindAncestor<T>(DependencyObject current) where T : class
    {
        do
        {
            if (current is FrameworkElement fe)
            {
                var result = fe.DataContext as T;
                if (result != null)
                    return result;
            }
            current = VisualTreeHelper.GetParent(current);
        }
        while (current != null);
        return null;
    }

    /// <summary>
    /// Called by every property setter and by UpdateContent to tell bindings that a value changed.
    /// </summary>
    protected virtual void OnPropertyChanged(string propertyName) =>
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
