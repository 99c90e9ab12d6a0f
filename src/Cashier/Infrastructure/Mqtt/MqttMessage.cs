/*
 * Holds one received MQTT message: its topic, decoded text, quality-of-service level and retain
 * flag.
 */
namespace Cashier.Infrastructure.Mqtt
{
    /// <summary>
    /// 收到的一条mqtt消息，Content为UTF-8解码后的负载
    /// </summary>
    public class MqttMessage
    {
        public string Topic { get; set; }

        public string Content { get; set; }

        public int QosLevel { get; set; }

        public bool Retain { get; set; }
    }
}
