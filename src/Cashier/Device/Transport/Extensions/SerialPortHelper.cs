/*
 * Checks a port name against the names the system reports, ignoring case, so "com3" matches
 * "COM3". A name rejected by IsNotNullAndEmpty counts as absent.
 */
using System;
using System.IO.Ports;

namespace Cashier.Device.Transport.Extensions
{
    public static class SerialPortHelper
    {
        public static bool IsPortNameExists(string portName)
        {
            if (!portName.IsNotNullAndEmpty()) return false;
            return Array.Exists(SerialPort.GetPortNames(), o => string.Equals(o, portName, StringComparison.OrdinalIgnoreCase));
        }

        public static bool IsPortNameNotExists(string portName)
        {
            return !IsPortNameExists(portName);
        }
    }
}
