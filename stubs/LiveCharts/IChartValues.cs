// Stand-in for LiveCharts (core): only the members this program uses.
using System.Collections;
using System.Collections.Specialized;

namespace LiveCharts
{
    /// <summary>The values of one series: a list that reports its changes.</summary>
    public interface IChartValues : IList, INotifyCollectionChanged
    {
    }
}
