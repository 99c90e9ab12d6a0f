/*
 * Every field is a string, so the row binds ready-made text. Fody's attribute adds change
 * notification to each setter.
 */
using PropertyChanged;

namespace Product.Stock.Model
{
    /// <summary>
    /// One row of the restock list, filled from the server's replenish warning.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class ReplenishInfo
    {
        public string ProductId { get; set; }
        public string ProductSpecId { get; set; }
        public string ProductName { get; set; }
        public string ProductBarCode { get; set; }
        public string CoverImageAddress { get; set; }
        public string GoodsBitmapImage { get; set; }
        public string UnitName { get; set; }
        /// <summary>
        /// Stock counts are text, so comparing CurrentInventory with CustomSafetyQuantity or
        /// SuggestionInventory needs parsing first.
        /// </summary>
        public string CurrentInventory { get; set; }
        public string CustomSafetyQuantity { get; set; }
        public string SuggestionInventory { get; set; }
        public string ExpectedDays { get; set; }
        public string MonthlySales { get; set; }
    }
}
