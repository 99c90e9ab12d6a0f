// Stand-in for LiveCharts (core): only the members this program uses.
using System.Collections.ObjectModel;

namespace LiveCharts
{
    /// <summary>
    /// The values of a series: an observable list, so a chart bound to it follows added,
    /// removed and cleared values.
    /// </summary>
    public class ChartValues<T> : ObservableCollection<T>, IChartValues
    {
    }
}
