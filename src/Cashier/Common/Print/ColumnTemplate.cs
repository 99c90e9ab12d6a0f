/*
 * Data holder for one column of a print template: a key and its content, plus a width and a
 * percent, alignment, line and font styles, prefix and suffix text, and an IsWholeBreak flag. It
 * holds no logic of its own.
 */
using Cashier.Common.Enums;

namespace Cashier.Common.Print
{
    /// <summary>
    /// 聚合支付的模板数据
    /// </summary>
    public class ColumnTemplate
    {
        /// <summary>
        /// 关键字
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }
        public int Percent { get; set; }

        public AlignStyle AlignStyle { get; set; }
        public LineStyle LineStyle { get; set; }

        public FontStyle FontStyle { get; set; }
        public int ColumnWidth { get; set; }

        public string Suffix { get; set; }
        public string Prefix { get; set; }

        public bool IsWholeBreak { get; set; }
    }
}
