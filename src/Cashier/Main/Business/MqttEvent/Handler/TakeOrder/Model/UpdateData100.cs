/*
 * Wraps an IotTakeOrderEventGet model in an order message, keeping the base order number, raw data
 * and message time.
 */
namespace Cashier.Main.Business.MqttEvent.Handler.TakeOrder.Model;

public class UpdateData100 : OrderMessage
{
    /// <summary>
    /// Get-only, so it is set only in the constructor and cannot be replaced afterwards.
    /// </summary>
    public global::Order.Core.Models.TakeOrder.IotTakeOrderEventGet Model {get; }
    public UpdateData100(string orderNo, string data, global::Order.Core.Models.TakeOrder.IotTakeOrderEventGet model, string messageTime, int messageType) : base(orderNo, data, messageTime, messageType)
    {
        Model = model;
        // Always 100, replacing whatever messageType the caller passed in.
        MessageType = 100;
    }
}
