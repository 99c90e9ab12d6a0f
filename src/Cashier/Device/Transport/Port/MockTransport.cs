/*
 * Transport that touches no device. Opening always succeeds, every SendData overload logs the
 * payload at Info level and returns true, and Close and Custom only log. It never raises
 * OnDataReceived, and it keeps the inherited zero byte count and the ReadAll that throws.
 */
using NLog;
using System;
using System.Text;

namespace Cashier.Device.Transport.Port
{
    public class MockTransport : AbstractPort
    {
        private static readonly Logger s_logger = LogManager.GetCurrentClassLogger();

        protected override void CloseInternal()
        {
            s_logger.Info("<MockPort> port close");
        }

        public override void Custom(Action<object> operation)
        {
            s_logger.Info("<MockPort> call Custom");
        }

        protected override bool OpenInternal(Peripheral.PeripheralType peripheralType = Peripheral.PeripheralType.None, Model.PortParam? portParam = null)
        {
            s_logger.Info("<MockPort> port open");
            return true;
        }

        public override bool SendData(byte[] data)
        {
            // Byte payloads are decoded with DataEncoding only to build the log line.
            s_logger.Info("<MockPort> send data: " + DataEncoding.GetString(data));
            return true;
        }

        public override bool SendData(string data)
        {
            s_logger.Info("<MockPort> send data: " + data);
            return true;
        }

        public override bool SendData(string data, Encoding encoding)
        {
            s_logger.Info("<MockPort> send data: " + data);
            return true;
        }
    }
}
