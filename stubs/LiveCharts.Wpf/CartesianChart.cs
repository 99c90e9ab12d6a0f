// Stand-in for LiveCharts.Wpf: only the members this program uses. The chart holds its series,
// axes and tooltip but draws nothing.
using System.Windows;
using System.Windows.Controls;

namespace LiveCharts.Wpf
{
    /// <summary>A chart with X and Y axes.</summary>
    public class CartesianChart : UserControl
    {
        public static readonly DependencyProperty SeriesProperty =
            DependencyProperty.Register(nameof(Series), typeof(SeriesCollection), typeof(CartesianChart), new PropertyMetadata(null));

        public static readonly DependencyProperty AxisXProperty =
            DependencyProperty.Register(nameof(AxisX), typeof(AxesCollection), typeof(CartesianChart), new PropertyMetadata(null));

        public static readonly DependencyProperty AxisYProperty =
            DependencyProperty.Register(nameof(AxisY), typeof(AxesCollection), typeof(CartesianChart), new PropertyMetadata(null));

        public static readonly DependencyProperty DataTooltipProperty =
            DependencyProperty.Register(nameof(DataTooltip), typeof(UserControl), typeof(CartesianChart), new PropertyMetadata(null));

        public CartesianChart()
        {
            // Set here, so that XAML property elements add their series and axes to them.
            SetCurrentValue(SeriesProperty, new SeriesCollection());
            SetCurrentValue(AxisXProperty, new AxesCollection());
            SetCurrentValue(AxisYProperty, new AxesCollection());
        }

        public SeriesCollection Series
        {
            get => (SeriesCollection)GetValue(SeriesProperty);
            set => SetValue(SeriesProperty, value);
        }

        public AxesCollection AxisX
        {
            get => (AxesCollection)GetValue(AxisXProperty);
            set => SetValue(AxisXProperty, value);
        }

        public AxesCollection AxisY
        {
            get => (AxesCollection)GetValue(AxisYProperty);
            set => SetValue(AxisYProperty, value);
        }

        /// <summary>The control shown as the tooltip of hovered points (usually an IChartTooltip).</summary>
        public UserControl DataTooltip
        {
            get => (UserControl)GetValue(DataTooltipProperty);
            set => SetValue(DataTooltipProperty, value);
        }
    }
}
