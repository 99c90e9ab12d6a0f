/*
 * Event data for bytes received from a device: the source object, the raw byte array and the time
 * of receipt, all set by the constructor.
 */
using System;

namespace Printer.HardwareDevice.Paramter
{
    public class DeviceDataReceivedEventArgs : EventArgs
    {
        public DeviceDataReceivedEventArgs(object sender, byte[] data, DateTime dateTime)
        {
            this.Sender = sender;
            this.Data = data;
            this.ReceivedTime = dateTime;
        }

        public object Sender { get; set; }

        public byte[] Data { get; set; }

        public DateTime ReceivedTime { get; set; }
    }
}
