// Stand-in for LiveCharts (core): only the members this program uses.

namespace LiveCharts
{
    /// <summary>One point of a series as the chart places it: X and Y in chart values.</summary>
    public class ChartPoint
    {
        public double X { get; set; }

        public double Y { get; set; }
    }
}
