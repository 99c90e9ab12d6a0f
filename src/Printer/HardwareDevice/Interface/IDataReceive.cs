/*
 * Exposes a DataReceived event that carries DeviceDataReceivedEventArgs.
 */
using Printer.HardwareDevice.Paramter;
using System;

namespace Printer.HardwareDevice.Interface
{
    public interface IDataReceive
    {
        event EventHandler<DeviceDataReceivedEventArgs> DataReceived;
    }
}
