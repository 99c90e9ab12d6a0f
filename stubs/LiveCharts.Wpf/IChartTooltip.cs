// Stand-in for LiveCharts.Wpf: only the members this program uses.
using System.ComponentModel;

namespace LiveCharts.Wpf
{
    /// <summary>A control a chart can show as its data tooltip.</summary>
    public interface IChartTooltip : INotifyPropertyChanged
    {
        /// <summary>The hovered points.</summary>
        TooltipData Data { get; set; }

        /// <summary>Which points the tooltip shows; null lets the chart choose.</summary>
        TooltipSelectionMode? SelectionMode { get; set; }
    }
}
