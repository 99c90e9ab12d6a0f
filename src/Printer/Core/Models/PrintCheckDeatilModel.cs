/*
 * Holds a stock-check document for PrintCheckStock: header text, totals already formatted as
 * strings, the checked items and a HidPurchasePrice flag.
 */
using System.Collections.Generic;

namespace Printer.Core.Models
{
    public class PrintCheckDeatilModel
    {
        /// <summary>
        /// Not initialized, so a new instance has a null list.
        /// </summary>
        public List<PrintCheckItem> CheckList { get; set; }
        public string CheckNo { get; set; }
        public string CheckTypeConvert { get; set; }
        public string CreateUser { get; set; }
        public long? Id { get; set; }
        public string OperateTime { get; set; }
        public string Reason { get; set; }
        public string Total { get; set; }
        public string TotalPrice { get; set; }
        public bool HidPurchasePrice { get; set; }
    }

    /// <summary>
    /// One checked product; its quantity and amount are also text.
    /// </summary>
    public class PrintCheckItem
    {
        public string CheckUpAmount { get; set; }
        public string CheckUpNum { get; set; }
        public string ProductName { get; set; }
    }
}
