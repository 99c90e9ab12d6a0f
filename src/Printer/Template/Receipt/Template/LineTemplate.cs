/*
 * Describes a text or separator line, and maps a LineStyle to the single character a separator is
 * built from.
 */
using Printer.Template.Enums;

namespace Printer.Template.Receipt.Template
{
    public class LineTemplate
    {
        public string DataSourceKey { get; set; }

        public FontStyle FontStyle { get; set; }

        public LineStyle LineStyle { get; set; }

        public AlignStyle AlignStyle { get; set; }

        /// <summary>
        /// 如果不需要线段，则该展示的文本
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 线段长度
        /// </summary>
        public int Length { get; set; }

        /// <summary>
        /// 解析打印类型成打印内容
        /// </summary>
        /// <param name="lineStyle"></param>
        /// <returns></returns>
        public static string ParseLineToString(LineStyle lineStyle)
        {
            // Starting from a space means None and any unlisted style both give a single space, so
            // the result is never null or empty. The bitmap renderer in WinPrintContentParse does
            // not call this; it draws every non-None style as the same dashed rule.
            string content = " ";
            switch (lineStyle)
            {
                case LineStyle.None:
                    content = " ";
                    break;
                //中点分隔线
                case LineStyle.MiddleLine:
                    content = "-";
                    break;
                //双虚拟分隔线
                case LineStyle.DoubleLine:
                    content = "=";
                    break;
                //#号线
                case LineStyle.WellLine:
                    content = "#";
                    break;
                //+号线
                case LineStyle.PlusLine:
                    content = "+";
                    break;
                //*号虚拟分隔线
                case LineStyle.StarLine:
                    content = "*";
                    break;
                //下划线分隔线
                case LineStyle.UnderLine:
                    content = "_";
                    break;
            }

            return content;
        }

    }
}
