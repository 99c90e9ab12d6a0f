/*
 * Wraps a receipt printer reached over USB. CreateHardWare builds a device through the factory
 * from the printer's VID, PID and serial number and connects it. FollowStatus refreshes the Online
 * flag by scanning the USB devices found on the system. Both methods work on the inherited Printer
 * and PrinterBase members.
 */
using Printer.HardwareDevice.Device.Printer;
using Printer.HardwareDevice.Factory;
using Printer.HardwareDevice.Helper;
using Printer.HardwareDevice.Interface;
using Printer.HardwareDevice.Paramter;
using Printer.HardwareDevice.Paramter.Connect;
using Printer.Model;

namespace Printer.Template.Receipt.Instance
{
    /// <summary>
    /// USB打印机实例
    /// </summary>
    public class USBPrinterInstance : PrinterInstanceBase
    {

        public USBPrinterInstance(PrinterBaseModel printer) : base(printer)
        {

        }


        protected override async Task<bool> CreateHardWare()
        {

            // 创建USB打印机实例
            if (Printer is USBReceiptPrinter usbPrinter)
            {
                // Only a USBReceiptPrinter model builds a new device; for any other model
                // PrinterBase keeps its current value and is connected as it is.
                DeviceFactory factory = new(new ChannelFactory());
                var config = new DeviceConfig
                {
                    DeviceType = global::HardwareDevice.Enums.HardwareType.ReceiptPrinter,
                    ConnectionConfig = new UsbConnect
                    {
                        Vid = usbPrinter.VID,
                        Pid = usbPrinter.PID,
                        Sno = usbPrinter.SNO,
                    },
                    ConnectionType = global::HardwareDevice.Enums.ConnectionType.Usb,
                };
                // The factory result is cast to PrinterBase, so a device of another type throws
                // InvalidCastException here.
                PrinterBase = (PrinterBase)factory.CreateDevice(config);
            }
            return await PrinterBase.ConnectAsync();
        }

      

        public override async Task<bool> FollowStatus()
        {

            // The previous flag is kept so the return value can report whether the state changed.
            bool olred = Printer.Online;
            var list = FindHardwareDevice.FindPrinterAsync(1, true);

            // Online is cleared first and set again only when a USB entry contains VID_ plus the
            // VID, PID_ plus the PID and the serial number, all compared case-sensitively.
            Printer.Online = false;
            if(list.ContainsKey(global::HardwareDevice.Enums.ConnectionType.Usb))
            {
                foreach (var item in list[global::HardwareDevice.Enums.ConnectionType.Usb] as List<string>)
                {
                    if (Printer is USBReceiptPrinter usbPrinter && item.Contains("VID_" + usbPrinter.VID,StringComparison.Ordinal)
                        && item.Contains("PID_" + usbPrinter.PID, StringComparison.Ordinal)
                        && item.Contains(usbPrinter.SNO, StringComparison.Ordinal))
                    {
                        Printer.Online = true;
                        break;
                    }
                }
            }

            // Returns true only when Online flipped, in either direction, not when the printer is
            // online.
            if (olred == Printer.Online)
            {
                return false;
            }
            else
            {
                return true;
            }

        }
    }
}
