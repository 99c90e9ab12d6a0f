// Stand-in for LiveCharts (core): only the members this program uses.

namespace LiveCharts
{
    /// <summary>Which points a tooltip shows.</summary>
    public enum TooltipSelectionMode
    {
        /// <summary>The points of the hovered series that share the hovered point's Y.</summary>
        SharedYInSeries,
    }
}
