/*
 * A configurable receipt field bound to a PrintKeyType. It carries a label prefix, raw and display
 * text, a checked flag, alignment, line and font styles, a row format, a data type and an ordering
 * index.
 */
using Cashier.Common;
using Printer.Core.Enums;
using Printer.Template.Enums;
using System;

namespace Printer.Template.Receipt.Template
{
    public class ContentTemplate
    {
        /// <summary>
        /// 模板关键字Key
        /// </summary>
        public PrintKeyType TicketKeyType { get; set; }

        /// <summary>
        /// 如【产品名称：】
        /// </summary>
        public string Prefix { get; set; }

        public bool IsChecked { get; set; }

        public string Text { get; set; }

        public string ShowText { get; set; }

        public AlignStyle AlignStyle { get; set; }

        public LineStyle LineStyle { get; set; }

        public FontStyle FontStyle { get; set; }

        public RowFormat RowFormat { get; set; }

        public DataType DataType { get; set; }

        public int Index { get; set; }

        /// <summary>
        /// 合并中右模式的权重
        /// </summary>
        public int Percent { get; set; } = 1;
    }
}
