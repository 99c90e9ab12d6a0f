/*
 * Describes one laid-out ticket row, including its control type, key, content, styles and text
 * pieces.
 */
using Cashier.Common.Enums;

namespace Cashier.Common.Print
{
    public class RowTemplate
    {
        /// <summary>
        /// The percentage defaults to 100, while Percent2 defaults to 0.
        /// </summary>
        public int Percent { get; set; } = 100;

        /// <summary>
        /// Line type
        /// </summary>
        public ControlType ControlType { get; set; }
        public TicketKeyType Key { get; set; }
        /// <summary>
        /// The runtime type of Content follows ControlType in TicketBase's builders: a string for
        /// Single, BarCode and QrCode, a Tuple of two ColumnTemplates for TwoColums, and a List of
        /// ColumnTemplate for MuilColums.
        /// </summary>
        public object Content { get; set; }
        public AlignStyle AlignStyle { get; set; }
        public FontStyle FontStyle { get; set; }
        public LineStyle LineStyle { get; set; }
        public string Prefix { get; set; }
        public string Middle { get; set; }
        public string Suffix { get; set; }
        public int Percent2 { get; set; }
    }
}
