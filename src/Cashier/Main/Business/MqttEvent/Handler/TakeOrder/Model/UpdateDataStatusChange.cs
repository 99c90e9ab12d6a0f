/*
 * Status-change message that pairs the base fields with an IotThirdOrderEventNotice model; unlike
 * the refund message, it keeps the messageType argument as given, so the caller chooses the type
 * code.
 */
using Order.Core.Models.TakeOrder;

namespace Cashier.Main.Business.MqttEvent.Handler.TakeOrder.Model;

public class UpdateDataStatusChange : OrderMessage
{
    public global::Order.Core.Models.TakeOrder.IotThirdOrderEventNotice Model {get; }
    public UpdateDataStatusChange(string orderNo, string data, global::Order.Core.Models.TakeOrder.IotThirdOrderEventNotice model, string messageTime, int messageType) : base(orderNo, data, messageTime, messageType)
    {
        Model = model;
        MessageType = messageType;
    }
}
