/*
 * Connects a receipt printer over a serial port. CreateHardWare maps the COMReceiptPrinter model's
 * port name and baud rate into a serial-port device config, builds the device and returns the
 * result of connecting. FollowStatus does not query the port; it marks the printer online and
 * always reports true.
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
    public class COMPrinterInstance : PrinterInstanceBase
    {
        public COMPrinterInstance(PrinterBaseModel printer) : base(printer)
        {
        }

        protected override async Task<bool> CreateHardWare()
        {
            // Any model that is not a COMReceiptPrinter returns false, and no device is built.
            if (Printer is COMReceiptPrinter com)
            {
                IChannelFactory factory = new ChannelFactory();
                DeviceFactory deviceFactory = new DeviceFactory(factory);

                // RateBit goes through Convert.ToInt32, so a value that cannot be converted throws
                // out of this method before the device is created.
                DeviceConfig deviceConfig = new DeviceConfig
                {
                    DeviceType = global::HardwareDevice.Enums.HardwareType.ReceiptPrinter,
                    ConnectionConfig = new SerialPortConnect
                    {
                        PortName = com.COM,
                        BaudRate = Convert.ToInt32(com.RateBit),
                    },
                    ConnectionType = global::HardwareDevice.Enums.ConnectionType.SerialPort
                };
                PrinterBase = (PrinterBase)deviceFactory.CreateDevice(deviceConfig);

                return await PrinterBase.ConnectAsync();
            }
            return false;
        }

        public override async Task<bool> FollowStatus()
        {
            Printer.Online = true;
            return await Task.FromResult(true);
        }
    }
}
