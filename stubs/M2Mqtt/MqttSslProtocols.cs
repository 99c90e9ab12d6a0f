// Stand-in for M2Mqtt (uPLibrary.Networking.M2Mqtt): only the members this program calls.
namespace uPLibrary.Networking.M2Mqtt
{
    /// <summary>TLS version for a secure connection.</summary>
    public enum MqttSslProtocols
    {
        None,
        TLSv1_2
    }
}
