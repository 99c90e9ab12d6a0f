// Stand-in for M2Mqtt (uPLibrary.Networking.M2Mqtt.Exceptions): only the members this program calls.
namespace uPLibrary.Networking.M2Mqtt.Exceptions
{
    /// <summary>The broker could not be reached or the connection could not be set up.</summary>
    public class MqttConnectionException : Exception
    {
        public MqttConnectionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>Talking to the broker failed after the connection was made.</summary>
    public class MqttCommunicationException : Exception
    {
        public MqttCommunicationException(Exception e) : base(e.Message, e)
        {
        }
    }
}
