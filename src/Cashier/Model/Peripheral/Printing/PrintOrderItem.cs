/*
 * Holds one printed order line, with quantity, price and amount all kept as strings.
 */
namespace Cashier.Model.Peripheral.Printing
{
    public class PrintOrderItem
    {
        public string PName { get; set; }
        public string Quantity { get; set; }
        public string Price { get; set; }
        public string Amount { get; set; }
        public string PmSign { get; set; }
    }
}
