/*
 * Lets a SerialPort instance be checked against the port names the system reports now; a null port
 * counts as not existing.
 */
using System.IO.Ports;

namespace Cashier.Device.Transport.Extensions
{
    public static class SerialPortExtensions
    {
        public static bool IsPortNameExists(this SerialPort serialPort)
        {
            if (serialPort == null) return false;

            return SerialPortHelper.IsPortNameExists(serialPort.PortName);
        }
    }
}
