/*
 * Fody's AddINotifyPropertyChangedInterface weaves change notification into every setter, so the
 * bound view follows edits to a line.
 */
using PropertyChanged;

namespace Product.Stock.Model
{
    /// <summary>
    /// One item line of an in/out stock record.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class InvReceiptDetailInfo
    {
        public string Id { get; set; }
        public string ProductName { get; set; }
        public string ProductBarCode { get; set; }
        public string CoverImageAddress { get; set; }
        public string UnitName { get; set; }
        public string ActualInvNum { get; set; }
        public string BatchNo { get; set; }
        public string BatchNoText { get; set; }
        public string ProductProductionTime { get; set; }
        /// <summary>
        /// Only the two prices are decimal. The quantity and dates stay text, and Id is a string
        /// here where the waste line uses long.
        /// </summary>
        public decimal ProductPurchasePrice { get; set; }
        public decimal ProductTotalPrice { get; set; }
        public string SupplierName { get; set; }
    }
}
