/*
 * Connects a receipt printer through its installed driver. CreateHardWare builds a driver-based
 * device config from the model's DriverName, creates the device and returns the result of
 * connecting. FollowStatus marks the printer online and then hands over to the base status check.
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
    public class BuiltPrinterInstance : PrinterInstanceBase
    {
        public BuiltPrinterInstance(PrinterBaseModel printer) : base(printer)
        {
        }

        protected override async Task<bool> CreateHardWare()
        {
            // The DriverName is read from a BuiltReceiptPrinter model; any other model type
            // returns false without creating a device.
            if (Printer is BuiltReceiptPrinter built)
            {
                IChannelFactory factory = new ChannelFactory();
                DeviceFactory deviceFactory = new DeviceFactory(factory);

                DeviceConfig deviceConfig = new DeviceConfig
                {
                    DeviceType = global::HardwareDevice.Enums.HardwareType.ReceiptPrinter,
                    ConnectionConfig = new DriveConnect
                    {
                        DeviceName = built.DriverName
                    },
                    ConnectionType = global::HardwareDevice.Enums.ConnectionType.Drive
                };
                // The explicit cast throws InvalidCastException if the factory returns anything
                // other than a PrinterBase.
                PrinterBase = (PrinterBase)deviceFactory.CreateDevice(deviceConfig);

                return await PrinterBase.ConnectAsync();
            }
            return false;
        }

        public override Task<bool> FollowStatus()
        {
            // Online is set to true before the base check runs, and the returned value comes from
            // the base implementation.
            Printer.Online = true;
            return base.FollowStatus();
        }
    }
}
