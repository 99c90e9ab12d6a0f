// Stand-in for M2Mqtt (uPLibrary.Networking.M2Mqtt.Messages): only the members this program calls.
namespace uPLibrary.Networking.M2Mqtt.Messages
{
    public abstract class MqttMsgBase
    {
        public const byte QOS_LEVEL_AT_LEAST_ONCE = 0x01;
    }
}
