/*
 * One renderable receipt row. ControlType tells WinPrintContentParse how to read the untyped
 * Content, and the style fields apply when the row is drawn as text.
 */
using Printer.Template.Enums;
using System.Collections.Generic;

namespace Printer.Template.Receipt.Template
{
    public class RowTemplate
    {
        public RowTemplate()
        {
        }

        /// <summary>
        /// Selects the drawing method in WinPrintContentParse.Parse, and Content must match what
        /// that method casts to. For example, TwoColums needs Tuple&lt;ColumnTemplate,
        /// ColumnTemplate&gt; and Rows needs List&lt;string&gt;; a mismatch throws and Parse
        /// returns null.
        /// </summary>
        public ControlType ControlType { get; set; }

        /// <summary>
        /// 如果是Simple，直接采用 string、否则：
        /// 一行展示多列：采用List<ColumnTemplate>多列
        /// 多行展示：采用Tuple<ColumnTemplate, List<ColumnTemplate>>类型，每一行分成两半部分采用两个ColumnTemplate进行描述
        /// 表格展示：采用TableDataTemplate，内容动态拼接
        /// </summary>
        public object Content { get; set; }

        public AlignStyle AlignStyle { get; set; }

        public FontStyle FontStyle { get; set; }

        /// <summary>
        /// Any value other than None makes PrintText draw a dashed rule instead of Content.
        /// </summary>
        public LineStyle LineStyle { get; set; }

        /// <summary>
        /// 内容前缀
        /// </summary>
        public string Prefix { get; set; }

        /// <summary>
        /// 中间内容
        /// </summary>
        public string Middle { get; set; }

        /// <summary>
        /// 内容后缀
        /// </summary>
        public string Suffix { get; set; }

        /// <summary>
        /// 最后一个批次的百分比，因为四舍五入，所以需要设置
        /// </summary>
        public int Percent { get; set; } = 100;

        /// <summary>
        /// 主序号位置小数
        /// </summary>
        public int Percent2 { get; set; }
    }
}
