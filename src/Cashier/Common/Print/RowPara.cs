/*
 * Describes one row entry of a multi-table print section: data type, empty marker, raw data, row
 * index, styles and width.
 */
using Cashier.Common.Enums;

namespace Cashier.Common.Print
{
    public class RowPara
    {
        public DataType type { get; set; }
        public bool IsEmplty { get; set; }
        public object RowData { get; set; }
        public int RowIndex { get; set; }
        public AlignStyle AlignStyle { get; set; }
        public FontStyle FontStyle { get; set; }
        public LineStyle LineStyle { get; set; }
        public int Width { get; set; }
    }
}
