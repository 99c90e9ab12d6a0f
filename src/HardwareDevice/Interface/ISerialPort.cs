/*
 * Minimal serial port view: it raises DataReceived, reports the pending byte count, reads all
 * pending bytes and discards the output buffer.
 */
using Printer.HardwareDevice.Paramter;
using System;

namespace HardwareDevice.Interface
{
    public interface ISerialPort
    {
        event EventHandler<DeviceDataReceivedEventArgs> DataReceived;

        void DiscardOutBuffer();

        byte[] ReadAll();

        int BytesToRead { get; }
    }
}
