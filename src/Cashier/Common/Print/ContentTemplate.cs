using Cashier.Common.Enums;

namespace Cashier.Common.Print
{
    /// <summary>
    /// Plain settings bag with no change notification; every member except Percent keeps its type
    /// default until assigned.
    /// </summary>
    public class ContentTemplate
    {
        public TicketKeyType TicketKeyType { get; set; }
        public string Prefix { get; set; }
        public bool IsChecked { get; set; }
        public string Text { get; set; }
        public string ShowText { get; set; }

        /// <summary>
        /// Align style
        /// </summary>
        public AlignStyle AlignStyle { get; set; }

        /// <summary>
        /// Line format
        /// </summary>
        public LineStyle LineStyle { get; set; }

        /// <summary>
        /// Font format
        /// </summary>
        public FontStyle FontStyle { get; set; }

        /// <summary>
        /// Settlement area view line format
        /// </summary>
        public RowFormat RowFormat { get; set; }

        /// <summary>
        /// Data type
        /// </summary>
        public DataType DataType { get; set; }
        public int Index { get; set; }
        public DataSource DataSource { get; set; }
        /// <summary>
        /// Starts at 1, while RowTemplate.Percent starts at 100, so the two Percent members do not
        /// share a default.
        /// </summary>
        public int Percent { get; set; } = 1;
    }
}
