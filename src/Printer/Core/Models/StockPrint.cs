/*
 * Describes a stock-in or stock-out document for PrintInOrOutStock: header text, display flags, a
 * HidPurchasePrice flag and a list of receipt lines. ProductCategoryNum, Total and TotalPrice
 * default to "0" and ReceiptList to an empty list, so a new instance shows zeros and no lines
 * rather than nulls.
 */
using System.Collections.Generic;

namespace Printer.Core.Models
{
    public class StockPrint
    {
        public string TypeName { get; set; }
        public bool IsShowDetailInfoListData { get; set; }
        public bool IsShowInCheckOrResion { get; set; }
        public string BusinessNoText { get; set; }

        public string OperType { get; set; }
        /// <summary>
        /// Set independently of the outStock argument that PrintInOrOutStock takes; nothing here
        /// keeps the two consistent.
        /// </summary>
        public bool IsInStock { get; set; }

        public string SupplierNameItems { get; set; }

        public string BusinessNo { get; set; }

        public string BusinessType { get; set; }

        public string BusinessTypeConvert { get; set; }

        public string CreateTime { get; set; }
        public string CreateUser { get; set; }

        public string Id { get; set; }

        public string OperateType { get; set; }

        public string SupplierName { get; set; }

        public string ProductCategoryNum { get; set; } = "0";

        public string ReceiptNo { get; set; }

        public List<PrintInvReceiptDetailInfo> ReceiptList { get; set; } = new List<PrintInvReceiptDetailInfo>();

        public string Remark { get; set; }
        public string Total { get; set; } = "0";

        public string TotalPrice { get; set; } = "0";

        public bool HidPurchasePrice { get; set; }
    }

    /// <summary>
    /// One received product line: quantities, batch and dates as text, purchase and total prices as
    /// decimal.
    /// </summary>
    public class PrintInvReceiptDetailInfo
    {
        public string ActualInvNum { get; set; }

        public string BatchNo { get; set; }

        public string BatchNoText { get; set; }

        public string GoodsBitmapImage { get; set; }

        public string Id { get; set; }

        public string ProductBarCode { get; set; }

        public string ProductName { get; set; } 

        public string ProductProductionTime { get; set; } 

        public decimal ProductPurchasePrice { get; set; } 

        public decimal ProductTotalPrice { get; set; } 

        public string SupplierName { get; set; } 

        public string UnitName { get; set; } 
    }
}
