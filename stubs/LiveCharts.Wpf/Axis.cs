// Stand-in for LiveCharts.Wpf: only the members this program uses. Axes are not drawn.
using System.Collections.ObjectModel;
using System.Windows;

namespace LiveCharts.Wpf
{
    /// <summary>An axis: title, labels or label formatter, range and separator step.</summary>
    public class Axis : FrameworkElement
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(nameof(Title), typeof(string), typeof(Axis), new PropertyMetadata(null));

        public static readonly DependencyProperty LabelsProperty =
            DependencyProperty.Register(nameof(Labels), typeof(IList<string>), typeof(Axis), new PropertyMetadata(null));

        public static readonly DependencyProperty LabelFormatterProperty =
            DependencyProperty.Register(nameof(LabelFormatter), typeof(Func<double, string>), typeof(Axis), new PropertyMetadata(null));

        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register(nameof(MinValue), typeof(double), typeof(Axis), new PropertyMetadata(double.NaN));

        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register(nameof(MaxValue), typeof(double), typeof(Axis), new PropertyMetadata(double.NaN));

        public static readonly DependencyProperty SeparatorProperty =
            DependencyProperty.Register(nameof(Separator), typeof(Separator), typeof(Axis), new PropertyMetadata(null));

        public Axis()
        {
            SetCurrentValue(SeparatorProperty, new Separator());
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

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

        /// <summary>Lowest value shown; NaN lets the chart choose.</summary>
        public double MinValue
        {
            get => (double)GetValue(MinValueProperty);
            set => SetValue(MinValueProperty, value);
        }

        /// <summary>Highest value shown; NaN lets the chart choose.</summary>
        public double MaxValue
        {
            get => (double)GetValue(MaxValueProperty);
            set => SetValue(MaxValueProperty, value);
        }

        public Separator Separator
        {
            get => (Separator)GetValue(SeparatorProperty);
            set => SetValue(SeparatorProperty, value);
        }
    }

    /// <summary>The separator lines of an axis: the step between them.</summary>
    public class Separator : FrameworkElement
    {
        public static readonly DependencyProperty StepProperty =
            DependencyProperty.Register(nameof(Step), typeof(double), typeof(Separator), new PropertyMetadata(double.NaN));

        /// <summary>Distance between separators in axis values; NaN lets the chart choose.</summary>
        public double Step
        {
            get => (double)GetValue(StepProperty);
            set => SetValue(StepProperty, value);
        }
    }

    /// <summary>The axes of one direction of a chart.</summary>
    public class AxesCollection : ObservableCollection<Axis>
    {
    }
}
