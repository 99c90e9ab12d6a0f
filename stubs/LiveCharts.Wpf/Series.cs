// Stand-in for LiveCharts.Wpf: only the members this program uses. Series are not drawn.
using System.Windows;
using LiveCharts.Definitions.Series;

namespace LiveCharts.Wpf
{
    /// <summary>A series: its title and values, settable and bindable from XAML.</summary>
    public abstract class Series : FrameworkElement, ISeriesView
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(nameof(Title), typeof(string), typeof(Series), new PropertyMetadata(null));

        public static readonly DependencyProperty ValuesProperty =
            DependencyProperty.Register(nameof(Values), typeof(IChartValues), typeof(Series), new PropertyMetadata(null));

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public IChartValues Values
        {
            get => (IChartValues)GetValue(ValuesProperty);
            set => SetValue(ValuesProperty, value);
        }
    }

    /// <summary>A line series.</summary>
    public class LineSeries : Series
    {
    }
}
