/*
 * One table data row: type Simple means RowData is printed as one full-width text; any other type
 * means RowData holds a List<ColumnTemplate>.
 */
using Printer.Template.Enums;

namespace Printer.Template.Receipt.Template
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
