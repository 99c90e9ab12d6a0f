// Stand-in for LiveCharts.Wpf: only the members this program uses.

namespace LiveCharts.Wpf
{
    /// <summary>What a tooltip shows: the hovered points.</summary>
    public class TooltipData
    {
        public List<DataPointViewModel> Points { get; set; } = new List<DataPointViewModel>();
    }

    /// <summary>One hovered point and the series it belongs to.</summary>
    public class DataPointViewModel
    {
        public SeriesViewModel Series { get; set; }

        public ChartPoint ChartPoint { get; set; }
    }

    /// <summary>The series of a hovered point, as a tooltip shows it.</summary>
    public class SeriesViewModel
    {
        public string Title { get; set; }
    }
}
