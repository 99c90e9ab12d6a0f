/*
 * Builds and tears down the OrderEntity aggregate of order header, extension info, and flow,
 * discount and product lists. InitOrder hands back a new entity with every part allocated, and
 * CloseOrder empties an existing one in place.
 */
using System.Collections.Generic;
using Order.Core.Models.OrderEntitys;

namespace Order.Core.Extensions
{
    public static class OrderEntityExtensions
    {
        /// <summary>
        /// The argument is replaced, not filled, so callers must keep the returned entity; calling
        /// it on a null reference works because it is an extension method.
        /// </summary>
        public static OrderEntity InitOrder(this OrderEntity order)
        {
            order = new OrderEntity();
            order.OrderInfo = new SymeDorOrder();
            order.OrderExtInfo = new SymeDorOrderExt();
            order.OrderFlows = new List<SymeDorOrderFlow>();
            order.OrderDiscounts = new List<SymeDorOrderDiscount>();
            order.OrderProducts = new List<SymeDorOrderDetail>();
            return order;
        }


        /// <summary>
        /// Gives the header and ext info fresh objects and clears whichever lists exist, then
        /// returns null in every case, including null input.
        /// </summary>
        public static OrderEntity CloseOrder(this OrderEntity order)
        {
            if (order == null)
            {
                return null;
            }
            order.OrderInfo = new SymeDorOrder();
            order.OrderExtInfo = new SymeDorOrderExt();
            order.OrderFlows?.Clear();
            order.OrderProducts?.Clear();
            order.OrderDiscounts?.Clear(); return null;
        }
    }
}
