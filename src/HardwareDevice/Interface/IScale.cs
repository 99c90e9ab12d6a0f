/*
 * Electronic weighing scale reached over a serial port. It can tare and zero, deliver weight
 * through an event or an awaited call, and open a cash box.
 */
using HardwareDevice.EleScale.DataTransfer;
using Printer.HardwareDevice.Paramter.Connect;
using System;
using System.Threading.Tasks;

namespace HardwareDevice.Interface
{
    public interface IScale
    {
        bool IsConnected { get; }

        Task<bool> ConnectAsync(SerialPortConnect config);

        void Close();

        void Tare();

        void Zero();

        event EventHandler<ScaleWeightData> OnWeightReceived;

        Task<ScaleWeightData> GetWeightAsync();

        void OpenCashBox();
    }
}
