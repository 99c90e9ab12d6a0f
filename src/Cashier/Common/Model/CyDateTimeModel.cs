/*
 * Holds a start and end date as text, the format they use (yyyy-MM-dd by default), and the input
 * kind.
 */
namespace Cashier.Common.Model
{
    public class CyDateTimeModel
    {
        public string DateTimeFormat { get; set; }="yyyy-MM-dd";

        public string StartDate { get; set; }

        public string EndDate { get; set; }

        /// <summary>
        /// 原始日期输入类型：月份，季度，年，新建月份，
        /// </summary>
        public Cashier.Common.Enums.DateType OriginDateType { get; set; }
    }
}
