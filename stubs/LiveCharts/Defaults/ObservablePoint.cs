// Stand-in for LiveCharts (core): only the members this program uses.

namespace LiveCharts.Defaults
{
    /// <summary>A point with its own X and Y. The chart stand-in draws nothing, so nothing reads them back.</summary>
    public class ObservablePoint
    {
        public ObservablePoint(double x, double y)
        {
        }
    }
}
