/*
 * Base for take-order messages, carrying an order number, a raw data string and a message time
 * that are fixed at construction; only MessageType stays settable afterwards.
 */
namespace Cashier.Main.Business.MqttEvent.Handler.TakeOrder.Model;

public abstract class OrderMessage
{
    public string OrderNo { get; }
    public string Data { get; }
    public string MessageTime { get; }
    public int MessageType { get; set; }


    protected OrderMessage(string orderNo, string data, string messageTime, int messageType)
    {
        OrderNo = orderNo;
        Data = data;
        MessageTime = messageTime;
        MessageType = messageType;
    }
}
