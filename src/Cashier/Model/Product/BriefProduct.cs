/*
 * Plain product summary with spec, bar code, name, unit and supplier fields. It has no change
 * notification, so a bound view does not see later edits.
 */
using Infrastructure.DTO.Product;
using Prism.Mvvm;

namespace Cashier.Model.Product
{
    /// <summary>
    /// All properties are auto-properties; the strings start as null and the ids start at 0.
    /// </summary>
    public class BriefProduct
    {
        public long SpecId { get; set; }
        public string BarCode { get; set; }
        public string SubNo { get; set; }
        public string ProductName { get; set; }
        public long ProductId { get; set; }
        public string SpecName { get; set; }
        public long UnitId { get; set; }
        public string UnitName { get; set; }
        public long SupplierId { get; set; }
        public string SupplierName { get; set; }
    }
}
