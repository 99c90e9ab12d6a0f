/*
 * Fody's attribute adds change notification to each setter, so edits to a line reach the bound
 * view.
 */
using PropertyChanged;

namespace Product.Stock.Model
{
    /// <summary>
    /// One item line of a waste record.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class InvWasteDetailInfo
    {
        public long Id { get; set; }
        public string ProductName { get; set; }
        public string ProductBarCode { get; set; }
        public string CoverImageAddress { get; set; }
        public string UnitName { get; set; }
        public string BatchNo { get; set; }
        public string BatchNoText { get; set; }
        public string ProductionDate { get; set; }
        /// <summary>
        /// Unit price and quantity are text while WasteTotalPrice is decimal, so only the total is
        /// ready for arithmetic.
        /// </summary>
        public string WastePrice { get; set; }
        public string WasteQuantity { get; set; }
        public decimal WasteTotalPrice { get; set; }
    }
}
