/*
 * Builds a parallel-port receipt printer device from an LPTReceiptPrinter model and connects it.
 * CreateHardWare passes the model's LPT name through a DeviceFactory and stores the device in
 * PrinterBase, while FollowStatus never checks the port.
 */
using Printer.HardwareDevice.Device.Printer;
using Printer.HardwareDevice.Factory;
using Printer.HardwareDevice.Interface;
using Printer.HardwareDevice.Paramter;
using Printer.HardwareDevice.Paramter.Connect;
using Printer.Model;
using System;
using System.Threading.Tasks;

namespace Printer.Template.Receipt.Instance
{
    public class LPTPrinterInstance : PrinterInstanceBase
    {
        public LPTPrinterInstance(PrinterBaseModel printer) : base(printer)
        {
        }

        protected override async Task<bool> CreateHardWare()
        {
            // Only an LPTReceiptPrinter gets a parallel-port device; other models return false.
            if (Printer is LPTReceiptPrinter lpt)
            {
                IChannelFactory factory = new ChannelFactory();
                DeviceFactory deviceFactory = new DeviceFactory(factory);

                // The LptConnect carries only the model's LPT value as its device name; no speed
                // or timeout settings are set here.
                DeviceConfig deviceConfig = new DeviceConfig
                {
                    DeviceType = global::HardwareDevice.Enums.HardwareType.ReceiptPrinter,
                    ConnectionConfig = new LptConnect
                    {
                        DeviceName = lpt.LPT,
                    },
                    ConnectionType = global::HardwareDevice.Enums.ConnectionType.LPT
                };
                // The cast throws InvalidCastException if the factory returns a device that is not
                // a PrinterBase, before any connect is tried.
                PrinterBase = (PrinterBase)deviceFactory.CreateDevice(deviceConfig);

                // Result is whether the port named by LPT connected.
                return await PrinterBase.ConnectAsync();
            }
            return false;
        }

        public override async Task<bool> FollowStatus()
        {
            // Parallel printers are never probed; online is always reported true.
            Printer.Online = true;
            // Returning true reports a status change on every call, unlike NetWordPrinterInstance,
            // which returns true only when Online actually changes.
            return await Task.FromResult(true);
        }
    }
}
