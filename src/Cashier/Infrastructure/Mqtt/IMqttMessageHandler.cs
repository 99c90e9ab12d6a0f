/*
 * A single contract for handlers that each take one received MqttMessage.
 */
namespace Cashier.Infrastructure.Mqtt
{
    /// <summary>
    /// 处理一个主题的mqtt消息
    /// </summary>
    public interface IMqttMessageHandler
    {
        void Handle(MqttMessage message);
    }
}
