/*
 * Carries one discount of ManualWholePreferentialType with its amount, deducted amount, integer
 * rate and associated PosWorker, as plain settable properties without validation.
 */
using Cashier.Model.DbEntity;
using Cashier.Model.Enums;

namespace Cashier.Model.BusinessOrder
{
    public class DiscountObject
    {
        public ManualWholePreferentialType Type { get; set; }
        public decimal Amount { get; set; }
        public PosWorker PosWorker { get; set; }
        public decimal DeductedAmount { get; set; }
        public int DiscountRate { get; set; }
    }
}
