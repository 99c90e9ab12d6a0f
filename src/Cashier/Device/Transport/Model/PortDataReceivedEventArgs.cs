/*
 * Carries one received payload both as raw bytes and as decoded text.
 */
using System;

namespace Cashier.Device.Transport.Model
{
    public class PortDataReceivedEventArgs : EventArgs
    {
        public byte[] Data { get; set; } = null!;

        public string DataString { get; set; } = null!;
    }
}
