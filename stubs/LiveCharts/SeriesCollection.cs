// Stand-in for LiveCharts (core): only the members this program uses.
using System.Collections.ObjectModel;
using LiveCharts.Definitions.Series;

namespace LiveCharts
{
    /// <summary>The series of a chart: an observable collection.</summary>
    public class SeriesCollection : ObservableCollection<ISeriesView>
    {
    }
}

namespace LiveCharts.Definitions.Series
{
    /// <summary>A series as the chart sees it.</summary>
    public interface ISeriesView
    {
    }
}
