/*
 * Holds two counts: the total number of orders and the total number of food items.
 */
namespace Order.Core.Models.TakeOrder
{
    public partial class CallNumberTotalOrderAndFood
    {
        public int TotalOrderNum { get; set; }

        public int TotalFoodNum { get; set; }
    }
}
