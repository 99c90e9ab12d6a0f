using Cashier.Common;
using Order.Main.Models.TakeOrder;
using System.Collections.Generic;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Take-out orders: an order card shows its item count and its status for how the order is fulfilled.</summary>
    public class TakeOrderTests
    {
        [Fact]
        public void RefundedLinesDropOutAndAWeighedLineCountsOnce()
        {
            var order = new TakeOrderItem
            {
                SubFoodItems = new List<TakeOrderFoodItem>
                {
                    new TakeOrderFoodItem { Quantity = "3" },
                    new TakeOrderFoodItem { Quantity = "0.75", IsWeigh = true },
                    new TakeOrderFoodItem { Quantity = "2", RefundStatus = 1 },
                }
            };
            // The count is 3, plus 1 for the weighed line whatever its 0.75 weight. The refunded
            // line is left out, giving 4.
            Assert.Equal(4, order.FoodNum);
        }

        [Fact]
        public void AReadyOrderShowsDeliveryOrSelfPickup()
        {
            // For a WaitSend order the text follows FoodType: 3 for delivery, 4 for self-pickup. A
            // null status gives an empty string.
            var order = new TakeOrderItem { OrderStatus = (int)OrderTakeStatus.WaitSend, FoodType = 3 };
            Assert.Equal("待配送", order.StatusDesc);
            order.FoodType = 4;
            Assert.Equal("待自提", order.StatusDesc);
            order.OrderStatus = null;
            Assert.Equal("", order.StatusDesc);
        }
    }
}
