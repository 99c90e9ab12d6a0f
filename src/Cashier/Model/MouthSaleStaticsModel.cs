/*
 * Plain row of monthly sales figures: a string date with decimal totals for amount, quantity and
 * price.
 */
namespace Cashier.Model
{
    public class MouthSaleStaticsModel
    {
        public string Date { get; set; }

        //总额
        public decimal Amount { get; set; }
        //总数量
        public decimal Quantity { get; set; }
        //总利润
        public decimal Price { get; set; }
    }
}
