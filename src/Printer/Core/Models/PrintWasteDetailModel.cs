/*
 * Holds a stock-waste document for PrintWasteStock: header text, decimal totals, a
 * HidPurchasePrice flag and the wasted items.
 */
using System.Collections.Generic;

namespace Printer.Core.Models
{
    public class PrintWasteDetailModel
    {
        public bool IsShowDetailInfoListData { get; set; }
        public long? Id { get; set; }
        public string CreateUser { get; set; }
        public string WasteNo { get; set; }
        public string WasteReason { get; set; }
        public string WasteSpecies { get; set; }
        public string WasteTime { get; set; }
        public string WasteTypeConvert { get; set; }
        public decimal Total { get; set; }
        public decimal TotalPrice { get; set; }
        public bool HidPurchasePrice { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new instance can be iterated without a null check unless
        /// null is assigned.
        /// </summary>
        public List<WasteDetailInfoItem> WasteList { get; set; }= new List<WasteDetailInfoItem>();

    }

    public class WasteDetailInfoItem
    {
        public string ProductName { get; set; }
        public string UnitName { get; set; }
        /// <summary>
        /// The quantity is text while the line price is decimal.
        /// </summary>
        public string WasteQuantity { get; set; }
        public decimal WasteTotalPrice { get; set; }
    }
}
