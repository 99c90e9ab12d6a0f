/*
 * Tests TakeOrderItem's derived item count and status text, and the refund request
 * TakeOrderRefundViewModel builds for a full refund. The refund test fills the view model by hand,
 * setting a private response field and calling its private methods by reflection. It swaps the
 * shared Global.UserInfo only for its own run.
 */
using Cashier.Common;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Order.Main.Models.Entities;
using Order.Main.Models.Http.Request;
using Order.Main.Models.Http.Response;
using Order.Main.ViewModels.TakeOrder;
using System.Reflection;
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
            // Worked count: 3 plain units plus the weighed 0.75 line, counted as one, gives 4. The
            // refunded line of 2 is left out.
            var order = new TakeOrderItem
            {
                SubFoodItems = new List<TakeOrderFoodItem>
                {
                    new TakeOrderFoodItem { Quantity = "3" },
                    new TakeOrderFoodItem { Quantity = "0.75", IsWeigh = true },
                    new TakeOrderFoodItem { Quantity = "2", RefundStatus = 1 },
                }
            };
            Assert.Equal(4, order.FoodNum);
        }

        [Fact]
        public void AReadyOrderShowsDeliveryOrSelfPickup()
        {
            // With the same ready status, FoodType 3 yields the delivery text and 4 the
            // self-pickup text. A null status yields an empty string.
            var order = new TakeOrderItem { OrderStatus = (int)OrderTakeStatus.WaitSend, FoodType = 3 };
            Assert.Equal("待配送", order.StatusDesc);
            order.FoodType = 4;
            Assert.Equal("待自提", order.StatusDesc);
            order.OrderStatus = null;
            Assert.Equal("", order.StatusDesc);
        }
    }

    /// <summary>Refunding a take-out order: the request the refund screen sends.</summary>
    [Collection("Databases")]
    public class TakeOrderRefundTests
    {
        [Fact]
        public void AFullRefundSendsTheOrdersPaidAmountAlike()
        {
            UserInfo user = Global.UserInfo;
            try
            {
                Global.UserInfo = new UserInfo { userId = "31" };
                var page = new TakeOrderRefundViewModel(null, null, null, null, null, null, null, null, null, null, null);
                const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
                // The paid amount and the refundable paid amount are both 30.00. This matches Amt,
                // the single checked line and the one money slider's maximum, so everything is
                // refunded.
                typeof(TakeOrderRefundViewModel).GetField("_refundInfoResp", Private).SetValue(page, new RefundInfoResp { PaidAmt = "30.00", CbRefundPaidAmt = "30.00" });
                page.Amt = 30.00m;
                page.DetailModels = new List<RefundTakeProductDetailModel> { new RefundTakeProductDetailModel { CbRefundPaidAmount = 30.00m, CbRefundQuantity = 1, ReturnNum = 1, IsChecked = true } };
                page.MoneyDrags = new List<MoneyDragModel> { new MoneyDragModel { MaxAmount = 30.00m } };
                // Runs the recalculation the screen does on a value change, before the request is
                // built from the view model's state.
                typeof(TakeOrderRefundViewModel).GetMethod("ValueChangedMethod", Private).Invoke(page, null);

                var request = (RefundRequest)typeof(TakeOrderRefundViewModel).GetMethod("BuildRequeset", Private).Invoke(page, null);
                Assert.Equal(request.RefundPaidAmt, request.OrderPaidAmt);
            }
            finally
            {
                Global.UserInfo = user;
            }
        }
    }
}
