/*
 * Payload for OrderActionEvent: an order number, an optional status and which kind of action
 * occurred.
 */
using System;

namespace Order.Core.Enums
{
    public class OrderActionEventArgs
    {
        public string OrderNo { get; set; }
        public int? OrderStatus { get; set; }
        public OrderActionEnum Action { get; set; }
    }
}
