// Stand-in for LiveCharts.Wpf: only the members this program uses. Axes are not drawn.
using System.Collections.ObjectModel;
using System.Windows;

namespace LiveCharts.Wpf
{
    /// <summary>An axis: its labels or label formatter.</summary>
    public class Axis : FrameworkElement
    {
        public static readonly DependencyProperty LabelsProperty =
            DependencyProperty.Register(nameof(Labels), typeof(IList<string>), typeof(Axis), new PropertyMetadata(null));

        public static readonly DependencyProperty LabelFormatterProperty =
            DependencyProperty.Register(nameof(LabelFormatter), typeof(Func<double, string>), typeof(Axis), new PropertyMetadata(null));

        /// <summary>Labels by position: value i is labelled Labels[i].</summary>
        public IList<string> Labels
        {
            get => (IList<string>)GetValue(LabelsProperty);
            set => SetValue(LabelsProperty, value);
        }

        /// <summary>Turns a value into its label where there are no Labels.</summary>
        public Func<double, string> LabelFormatter
        {
            get => (Func<double, string>)GetValue(LabelFormatterProperty);
            set => SetValue(LabelFormatterProperty, value);
        }
    }

    /// <summary>The axes of one direction of a chart.</summary>
    public class AxesCollection : ObservableCollection<Axis>
    {
    }
}
