/*
 * Event data for a connection change: whether the device is now connected, plus a message.
 */
using System;

namespace Printer.HardwareDevice.Paramter
{
    public class ConnectionStatusChangedEventArgs : EventArgs
    {
        public ConnectionStatusChangedEventArgs(bool isConnected, string message)
        {
            this.IsConnected = isConnected;
            this.Message = message;
        }

        public bool IsConnected { get; set; }

        public string Message { get; set; }
    }
}
