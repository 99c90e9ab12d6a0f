/*
 * Extends BriefProduct with sale, VIP and special price levels and a quantity, all plain settable
 * values.
 */
using Cashier.Model.Enums;

namespace Cashier.Model.Product.Item
{
    public class EssentialPricedProduct : BriefProduct
    {
        public decimal SalePrice { get; set; }
        public decimal VipPrice { get; set; }
        public decimal SpecialPrice { get; set; }

        public decimal Quantity { get; set; }
    }
}
