// Stand-in for M2Mqtt (uPLibrary.Networking.M2Mqtt): only the members this program calls; the work is handed on to MQTTnet.
using System.Buffers;
using System.Security.Authentication;
using MQTTnet;
using MQTTnet.Formatter;
using MQTTnet.Protocol;
using uPLibrary.Networking.M2Mqtt.Exceptions;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace uPLibrary.Networking.M2Mqtt
{
    /// <summary>
    /// MQTT 3.1.1 client with M2Mqtt's blocking API, run by an MQTTnet client underneath.
    /// </summary>
    public class MqttClient
    {
        // M2Mqtt's default wait for a broker answer (CONNACK, SUBACK).
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

        private readonly string _host;
        private readonly int _port;
        private readonly bool _secure;
        private readonly MqttSslProtocols _sslProtocol;
        private readonly IMqttClient _client;

        public delegate void MqttMsgPublishEventHandler(object sender, MqttMsgPublishEventArgs e);
        public delegate void MqttMsgSubscribedEventHandler(object sender, MqttMsgSubscribedEventArgs e);
        public delegate void MqttMsgUnsubscribedEventHandler(object sender, MqttMsgUnsubscribedEventArgs e);
        public delegate void ConnectionClosedEventHandler(object sender, EventArgs e);

        /// <summary>A PUBLISH arrived on a subscribed topic.</summary>
        public event MqttMsgPublishEventHandler MqttMsgPublishReceived;
        /// <summary>The broker acknowledged a SUBSCRIBE (SUBACK).</summary>
        public event MqttMsgSubscribedEventHandler MqttMsgSubscribed;
        /// <summary>The broker acknowledged an UNSUBSCRIBE. This client sends none, so it is never raised.</summary>
        public event MqttMsgUnsubscribedEventHandler MqttMsgUnsubscribed { add { } remove { } }
        /// <summary>A connection that had been made is gone (dropped or closed by Disconnect).</summary>
        public event ConnectionClosedEventHandler ConnectionClosed;

        public MqttClient(string brokerHostName, int brokerPort, bool secure, MqttSslProtocols sslProtocol)
        {
            _host = brokerHostName;
            _port = brokerPort;
            _secure = secure;
            _sslProtocol = sslProtocol;
            _client = new MqttClientFactory().CreateMqttClient();
            _client.ApplicationMessageReceivedAsync += OnMessageReceived;
            _client.DisconnectedAsync += OnDisconnected;
        }

        public bool IsConnected => _client.IsConnected;

        /// <summary>
        /// Connects and returns the CONNACK return code (0 = accepted). A broker that cannot be
        /// reached throws MqttConnectionException, as M2Mqtt does.
        /// </summary>
        public byte Connect(string clientId, string username, string password, bool cleanSession, ushort keepAlivePeriod)
        {
            var builder = new MqttClientOptionsBuilder()
                .WithTcpServer(_host, _port)
                .WithProtocolVersion(MqttProtocolVersion.V311)
                .WithClientId(clientId)
                .WithCredentials(username, password)
                .WithCleanSession(cleanSession)
                .WithKeepAlivePeriod(TimeSpan.FromSeconds(keepAlivePeriod))
                .WithTimeout(Timeout);
            if (_secure)
            {
                builder = builder.WithTlsOptions(tls => tls.UseTls(true).WithSslProtocols(ToSslProtocols(_sslProtocol)));
            }

            MqttClientConnectResult result;
            try
            {
                result = _client.ConnectAsync(builder.Build(), CancellationToken.None).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                throw new MqttConnectionException("Exception connecting to the broker", e);
            }
            return ToReturnCode(result.ResultCode);
        }

        /// <summary>
        /// Subscribes the topics, each at the QoS level of the same index, and returns the packet
        /// id; MqttMsgSubscribed is raised when the broker's SUBACK arrives.
        /// </summary>
        public ushort Subscribe(string[] topics, byte[] qosLevels)
        {
            if (topics == null || qosLevels == null || topics.Length == 0 || topics.Length != qosLevels.Length)
                throw new ArgumentException("topics and qosLevels must be non-empty and of the same length");

            var builder = new MqttClientFactory().CreateSubscribeOptionsBuilder();
            for (var i = 0; i < topics.Length; i++)
            {
                builder = builder.WithTopicFilter(topics[i], (MqttQualityOfServiceLevel)qosLevels[i]);
            }

            MqttClientSubscribeResult result;
            try
            {
                using var cts = new CancellationTokenSource(Timeout);
                result = _client.SubscribeAsync(builder.Build(), cts.Token).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                throw new MqttCommunicationException(e);
            }

            MqttMsgSubscribed?.Invoke(this, new MqttMsgSubscribedEventArgs(result.PacketIdentifier));
            return result.PacketIdentifier;
        }

        /// <summary>Sends DISCONNECT and closes the connection.</summary>
        public void Disconnect()
        {
            if (!_client.IsConnected) return;
            _client.DisconnectAsync(new MqttClientDisconnectOptions(), CancellationToken.None).GetAwaiter().GetResult();
        }

        private Task OnMessageReceived(MqttApplicationMessageReceivedEventArgs e)
        {
            var message = e.ApplicationMessage;
            MqttMsgPublishReceived?.Invoke(this, new MqttMsgPublishEventArgs(
                message.Topic, message.Payload.ToArray(), (byte)message.QualityOfServiceLevel, message.Retain));
            return Task.CompletedTask;
        }

        private Task OnDisconnected(MqttClientDisconnectedEventArgs e)
        {
            // MQTTnet also reports a failed connect attempt here; M2Mqtt only reports a closed connection.
            if (e.ClientWasConnected)
            {
                ConnectionClosed?.Invoke(this, EventArgs.Empty);
            }
            return Task.CompletedTask;
        }

        private static SslProtocols ToSslProtocols(MqttSslProtocols protocol) => protocol switch
        {
            MqttSslProtocols.TLSv1_2 => SslProtocols.Tls12,
            _ => SslProtocols.None // let the operating system choose
        };

        // CONNACK return codes of MQTT 3.1.1.
        private static byte ToReturnCode(MqttClientConnectResultCode code) => code switch
        {
            MqttClientConnectResultCode.Success => 0x00,
            MqttClientConnectResultCode.UnsupportedProtocolVersion => 0x01,
            MqttClientConnectResultCode.ClientIdentifierNotValid => 0x02,
            MqttClientConnectResultCode.ServerUnavailable => 0x03,
            MqttClientConnectResultCode.BadUserNameOrPassword => 0x04,
            MqttClientConnectResultCode.NotAuthorized => 0x05,
            _ => 0x03
        };
    }
}
