/*
 * The payload of CombineEvent, holding a price as text, a net weight, a total price and an int
 * Type.
 */
namespace Cashier.Core.Model
{
    public class CombineData
    {
        public string Price { get; set; }
        public decimal NetWeight { get; set; }
        public decimal TotalPrice { get; set; }
        public int Type { get; set; }
    }
}
