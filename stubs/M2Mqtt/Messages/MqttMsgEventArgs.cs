// Stand-in for M2Mqtt (uPLibrary.Networking.M2Mqtt.Messages): only the members this program calls.
namespace uPLibrary.Networking.M2Mqtt.Messages
{
    /// <summary>A received PUBLISH message.</summary>
    public class MqttMsgPublishEventArgs : EventArgs
    {
        /// <summary>
        /// Unlike M2Mqtt's, this constructor takes no dupFlag and there is no DupFlag property.
        /// </summary>
        public MqttMsgPublishEventArgs(string topic, byte[] message, byte qosLevel, bool retain)
        {
            Topic = topic;
            Message = message;
            QosLevel = qosLevel;
            Retain = retain;
        }

        public string Topic { get; }
        public byte[] Message { get; }
        public byte QosLevel { get; }
        public bool Retain { get; }
    }

    /// <summary>The broker's SUBACK.</summary>
    public class MqttMsgSubscribedEventArgs : EventArgs
    {
        /// <summary>
        /// M2Mqtt also takes grantedQosLevels here.
        /// </summary>
        public MqttMsgSubscribedEventArgs(ushort messageId)
        {
            MessageId = messageId;
        }

        public ushort MessageId { get; }
    }

    /// <summary>The broker's UNSUBACK.</summary>
    public class MqttMsgUnsubscribedEventArgs : EventArgs
    {
        public MqttMsgUnsubscribedEventArgs(ushort messageId)
        {
            MessageId = messageId;
        }

        public ushort MessageId { get; }
    }
}
