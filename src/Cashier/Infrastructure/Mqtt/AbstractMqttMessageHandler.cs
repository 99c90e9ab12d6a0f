using Newtonsoft.Json;

namespace Cashier.Infrastructure.Mqtt
{
    /// <summary>
    /// Reads the message content as JSON of type T and hands it to HandleBusiness.
    /// </summary>
    public abstract class AbstractMqttMessageHandler<T> : IMqttMessageHandler
    {
        public void Handle(MqttMessage message)
        {
            HandleBusiness(JsonConvert.DeserializeObject<T>(message.Content));
        }

        public abstract void HandleBusiness(T messageObject);
    }
}
