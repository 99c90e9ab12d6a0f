/*
 * Label printer instance for BuiltReceiptPrinter models. CreateHardWare asks the device factory
 * for a device over a DriveConnect connection named after the model's driver, then connects it.
 * DoPrintAsync runs the full Init, InitCmd, Start sequence before every job, sends the raw command
 * buffer and closes with End. CreateReat turns a label paper enum into a width and height pair,
 * and FollowStatus marks the printer online before the base status logic runs.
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
using Printer.Main.Template.Receipt;
using Printer.Main.Template.Receipt.Template;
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
    public class BuiltLabelPrinterInstance : PrinterInstanceBase
    {
        public BuiltLabelPrinterInstance(PrinterBaseModel printer) : base(printer)
        { }

        protected override async Task<bool> CreateHardWare()
        {
            // Only a BuiltReceiptPrinter model gets a device; any other model returns false
            // without touching PrinterBase.
            if (Printer is BuiltReceiptPrinter builtPrinter)
            {
                DeviceFactory deviceFactory = new DeviceFactory(new ChannelFactory());
                DeviceConfig deviceConfig = new DeviceConfig();
                deviceConfig.DeviceType = HardwareType.ReceiptPrinter;
                DriveConnect driveConnect = new DriveConnect();
                driveConnect.DeviceName = builtPrinter.DriverName;
                deviceConfig.ConnectionConfig = driveConnect;
                deviceConfig.ConnectionType = ConnectionType.Drive;
                PrinterBase = (global::Printer.HardwareDevice.Device.Printer.PrinterBase)deviceFactory.CreateDevice(deviceConfig);
                return await PrinterBase!.ConnectAsync();
            }
            return false;
        }

        /// <summary>
        /// Maps the paper enum to a (width, height) pair; for example, Paper50_40 gives (50, 40),
        /// and any value not listed falls back to (40, 30).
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
            // Online is forced to true before the base status logic runs, whatever the device
            // reports at that moment.
            this.Printer.Online = true;
            return base.FollowStatus();
        }

        public override async Task<bool> DoPrintAsync(List<byte> data)
        {
            var result = false;

            //初始化过程不能写到connect中，因为需要复位完成才能下发后续打印任务，若写到connect中
            //会导致打印开始时间过晚，而提前发送了打印指令
            await this.PrinterBase.Init();
            this.PrinterBase.InitCmd();
            this.PrinterBase.Start();


            byte[] buffer = data.ToArray();
            result = await this.PrinterBase.SendAsync(buffer, buffer.Length);
            // A failed send returns at once, so End is never issued and Online keeps its previous
            // value.
            if (!result)
            {
                return false;
            }
            this.PrinterBase.End();
            // Online copies the connection state after the job, so a connection that dropped
            // during printing shows as offline.
            this.Printer.Online = PrinterBase.IsConnected;
            return result;
        }
    }
}
