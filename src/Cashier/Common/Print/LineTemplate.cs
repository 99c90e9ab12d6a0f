using Cashier.Common.Enums;

namespace Cashier.Common.Print
{
    /// <summary>
    /// Plain data holder; Length starts at 0 and nothing here ties it to Content.
    /// </summary>
    public class LineTemplate
    {
        /// <summary>
        /// The data source Key of the current line
        /// </summary>
        public string DataSourceKey { get; set; }

        /// <summary>
        /// Font style format
        /// </summary>
        public FontStyle FontStyle { get; set; }

        /// <summary>
        /// Line style format
        /// </summary>
        public LineStyle LineStyle { get; set; }

        /// <summary>
        /// Align style
        /// </summary>
        public AlignStyle AlignStyle { get; set; }

        /// <summary>
        /// Context
        /// </summary>
        public string Content { get; set; }
        public int Length { get; set; }

        /// <summary>
        /// Convert Line Enumerated Data to String
        /// </summary>
        /// <param name="lineStyle"></param>
        /// <returns></returns>
        public static string ParseLineToString(LineStyle lineStyle)
        {
            // The fallback is a single space, so any LineStyle without a case below prints the
            // same as None.
            var result = " ";
            // Every mapping yields exactly one character; a longer string here would change the
            // width of anything built from it.
            switch (lineStyle)
            {
                case LineStyle.None:
                    result = " ";
                    break;
                case LineStyle.MiddleLine:
                    result = "-";
                    break;
                case LineStyle.DoubleLine:
                    result = "=";
                    break;
                case LineStyle.WellLine:
                    result = "#";
                    break;
                case LineStyle.PlusLine:
                    result = "+";
                    break;
                case LineStyle.StarLine:
                    result = "*";
                    break;
                case LineStyle.UnderLine:
                    result = "_";
                    break;
            }
            return result;
        }
    }
}
