/*
 * Label printer instance for GenericReceiptPrinter models. CreateHardWare asks the device factory
 * for a LabelPrinter device over a WindowConnect connection named after the model's driver, then
 * connects it. There are two print paths. HandleWindowPrintAsync reconnects the existing device,
 * applies the page size, runs the init sequence and prints an image given as a string.
 * DoPrintAsync sends a raw byte buffer with no initialisation first. Both paths end with End and
 * copy the connection state into Online, and CreateReat maps paper enums to size pairs.
 */
using HardwareDevice.Device;
using HardwareDevice.Device.printer;
using HardwareDevice.Device.printer.Label;
using HardwareDevice.Enums;
using Printer.HardwareDevice.Device.Printer;
using Printer.HardwareDevice.Factory;
using Printer.HardwareDevice.Interface;
using Printer.HardwareDevice.Paramter;
using Printer.HardwareDevice.Paramter.Connect;
using Printer.Model;
using Printer.Model.Enums;
using Printer.Template.Receipt;
using Printer.Template.Receipt.Template;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Printer.Main.Template.Receipt.Instance
{
    public class GenericLabelPrinterInstance : PrinterInstanceBase
    {
        public GenericLabelPrinterInstance(PrinterBaseModel printer) : base(printer)
        { }

        protected override async Task<bool> CreateHardWare()
        {
            // Only a GenericReceiptPrinter model gets a device; any other model returns false.
            if (Printer is GenericReceiptPrinter genericPrinter)
            {
                DeviceFactory deviceFactory = new DeviceFactory(new ChannelFactory());
                DeviceConfig deviceConfig = new DeviceConfig();
                deviceConfig.DeviceType = HardwareType.LabelPrinter;
                WindowConnect windowConnect = new WindowConnect();
                windowConnect.DeviceName = genericPrinter.DriverName;
                deviceConfig.ConnectionConfig = windowConnect;
                deviceConfig.ConnectionType = ConnectionType.Generic;
                PrinterBase = (global::Printer.HardwareDevice.Device.Printer.PrinterBase)deviceFactory.CreateDevice(deviceConfig);
                return await PrinterBase!.ConnectAsync();
            }
            return false;
        }

        /// <summary>
        /// Maps the paper enum to a (width, height) pair; for example, Paper40_60 gives (40, 60),
        /// and anything not listed gives (40, 30).
        /// </summary>
        public (int, int) CreateReat(LabelWidth labelWidth)
        {

            switch (labelWidth)
            {
                case LabelWidth.Paper40_30:
                    return (40, 30);

                case LabelWidth.Paper50_30:
                    return (50, 30);

                case LabelWidth.Paper50_40:
                    return (50, 40);

                case LabelWidth.Paper40_50:
                    return (40, 50);

                case LabelWidth.Paper40_60:
                    return (40, 60);

                case LabelWidth.Paper30_50:
                    return (30, 50);

                case LabelWidth.Paper40_40:
                    return (40, 40);

                case LabelWidth.Paper60_40:
                    return (60, 40);

                default:
                    return (40, 30);
            }
        }

        public override Task<bool> FollowStatus()
        {
            this.Printer.Online = true;
            return base.FollowStatus();
        }

        protected override async Task<bool> HandleWindowPrintAsync(string bitmap, int paperWidth, int paperHeight)
        {
            try
            {
                // Any model that is not a GenericReceiptPrinter is rejected before the device is
                // touched; the rejection is logged and returns false.
                if (!(Printer is GenericReceiptPrinter))
                {
                    _logger.Error("打印机类型不是通用驱动");
                    return false;
                }
                var result = false;
                // If PrinterBase is not a GenericLabelPrinter, the whole block is skipped and
                // false is returned without a log entry.
                if (PrinterBase is global::HardwareDevice.Device.printer.Label.GenericLabelPrinter lablePrinter)
                {
                    // Reconnects the existing device when it is not connected. The return value is
                    // decided by PrintImage, not by this call.
                    await PrinterBase.ConnectAsync();
                    // The caller's paper width and height are applied to the device before the
                    // init sequence and the image print.
                    lablePrinter.SetSize(paperWidth, paperHeight);

                    //初始化过程不能写到connect中，因为需要复位完成才能下发后续打印任务，若写到connect中
                    //会导致打印开始时间过晚，而提前发送了打印指令
                    await lablePrinter.Init();
                    lablePrinter.InitCmd();
                    lablePrinter.Start();
                    result = await lablePrinter.PrintImage(bitmap);
                    // A failed image print returns early, which skips End and leaves Online
                    // unchanged.
                    if (!result)
                    {
                        return false;
                    }
                    lablePrinter.End();
                    this.Printer.Online = PrinterBase.IsConnected;
                }
                return result;
            }
            catch (Exception ex)
            {
                // Exceptions from connecting, initialising or printing are logged and turned into
                // false instead of propagating.
                _logger.Error(ex, "云打印执行失败");
                return false;
            }
        }

        public override async Task<bool> DoPrintAsync(List<byte> data)
        {
            var result = false;
            // Unlike HandleWindowPrintAsync, this path runs no Init, InitCmd or Start; the buffer
            // goes to the device as it is, and End follows only a successful send.
            byte[] buffer = data.ToArray();
            result = await this.PrinterBase.SendAsync(buffer, buffer.Length);
            if (!result)
            {
                return false;
            }
            this.PrinterBase.End();
            this.Printer.Online = PrinterBase.IsConnected;
            return result;
        }

    }
}
