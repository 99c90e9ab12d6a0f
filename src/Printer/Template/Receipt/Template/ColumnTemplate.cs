/*
 * One cell of a multi-cell line, holding its text and styling. WinPrintContentParse sizes it by
 * Percent in weighted column lines and by ColumnWidth in table rows. It draws only Content, with
 * the cell's alignment, font and line style.
 */
using Printer.Template.Enums;

namespace Printer.Template.Receipt.Template
{
    /// <summary>
    /// 列模板(每一行通过ColumnTemplate*多列，分成若干列直接展示一行)
    /// </summary>
    public class ColumnTemplate
    {
        public string Key { get; set; }

        public string Content { get; set; }

        public int Percent { get; set; }

        public AlignStyle AlignStyle { get; set; }

        public LineStyle LineStyle { get; set; }

        public FontStyle FontStyle { get; set; }

        public int ColumnWidth { get; set; }

        // 如果涉及到样式+_type==data，就可以应用这两个字段信息。
        // 当然data可以拆成 item.code、item.price、item.count
        public string Suffix { get; set; }

        public string Prefix { get; set; }
    }
}
