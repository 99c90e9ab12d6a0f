/*
 * Pricing result pairing a product spec and its category with original price, computed price,
 * discount, the pricing type that produced it and a promotion date text.
 */
using Cashier.Model.Enums;

namespace Cashier.Model.Product
{
    public class PricedProduct
    {
        public long ItemId { get; set; }
        public long SpecId { get; set; }

        public long CategoryId { get; set; }

        public string CategoryPath { get; set; }


        public decimal OriginalPrice { get; set; }

        public decimal Price { get; set; }

        public decimal Discount { get; set; }

        public OutlinePriceType PricingType { get; set; }

        public string PromotionDateDescription { get; set; }
    }
}
