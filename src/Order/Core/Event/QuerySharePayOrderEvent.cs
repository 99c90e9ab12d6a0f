/*
 * Prism pub-sub event that passes a ToOffLineOrderListModel to subscribers querying share-pay
 * orders.
 */
using Cashier.Common.Model;
using Prism.Events;

namespace Order.Core.Event
{
    public class QuerySharePayOrderEvent : PubSubEvent<ToOffLineOrderListModel>
    {
    }
}
