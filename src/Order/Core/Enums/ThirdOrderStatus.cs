/*
 * Status codes for third-party orders: 1 to 4 run from taking the order through store-out to
 * delivery, and 5 is cancel.
 */
namespace Order.Core.Enums
{
    public enum ThirdOrderStatus
    {
        Take = 1,
        StoreOut=2,
        DeliveryStart = 3,
        DeliveryComplete = 4,
        Cancel = 5,
    }
}
