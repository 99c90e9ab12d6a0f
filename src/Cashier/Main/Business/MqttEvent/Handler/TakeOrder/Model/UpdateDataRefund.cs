/*
 * Refund message that pairs the base fields with an IotThirdOrderEventRefund model; its
 * constructor ignores the messageType argument and always stores 107.
 */
using Order.Core.Models.TakeOrder;

namespace Cashier.Main.Business.MqttEvent.Handler.TakeOrder.Model;

public class UpdateDataRefund : OrderMessage
{
    public IotThirdOrderEventRefund Model {get; }
    public UpdateDataRefund(string orderNo, string data, IotThirdOrderEventRefund model, string messageTime, int messageType) : base(orderNo, data, messageTime, messageType)
    {
        Model = model;
        MessageType = 107;
    }
}
