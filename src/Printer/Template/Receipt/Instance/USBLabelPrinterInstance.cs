/*
 * Drives a USB label printer with the Tspl language type. CreateHardWare turns the model's VID,
 * PID, SNO, label size and direction into a label device config and builds the device.
 * DoPrintAsync streams a prepared byte buffer through that device. FollowStatus scans attached USB
 * devices to track whether the printer is plugged in. PrinterBase must have been built by
 * CreateHardWare before DoPrintAsync runs, since printing uses it directly, and both FollowStatus
 * and DoPrintAsync write the shared Printer.Online flag.
 */
using Printer.HardwareDevice.Device.Printer;
using Printer.HardwareDevice.Factory;
using Printer.HardwareDevice.Helper;
using Printer.HardwareDevice.Interface;
using Printer.HardwareDevice.Paramter;
using Printer.HardwareDevice.Paramter.Connect;
using Printer.Model;
using Printer.Model.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Printer.Template.Receipt.Instance
{
    public class USBLabelPrinterInstance : PrinterInstanceBase
    {
        private const int ByteWidth = 8;

        public USBLabelPrinterInstance(PrinterBaseModel printer) : base(printer)
        {
        }

        protected override async Task<bool> CreateHardWare()
        {//标签打印

            // VID, PID, SNO, label size and direction are read from a USBReceiptPrinter model; any
            // other model type returns false and builds nothing.
            if (Printer is USBReceiptPrinter usbReceiptPrinter)
            {
                IChannelFactory factory = new ChannelFactory();
                DeviceFactory deviceFactory = new DeviceFactory(factory);
                // Writing LabelInfo = { ... } without new sets LanguageType on the LabelInfo
                // object the UsbConnect already holds, rather than replacing it. The casts below
                // fill further fields of that same object.
                DeviceConfig deviceConfig = new DeviceConfig
                {
                    DeviceType = global::HardwareDevice.Enums.HardwareType.LabelPrinter,
                    ConnectionConfig = new UsbConnect()
                    {
                        LabelInfo =
                        {
                            LanguageType = global::HardwareDevice.Enums.LanguageType.Tspl
                        },
                        Vid = usbReceiptPrinter.VID,
                        Pid = usbReceiptPrinter.PID,
                        Sno = usbReceiptPrinter.SNO,
                    },
                    ConnectionType = global::HardwareDevice.Enums.ConnectionType.Usb,
                };
                (int, int) reat = CreateReat(usbReceiptPrinter.LabelWidth);
                // CreateReat returns (width, height). For Paper50_40, width is 50 and height is
                // 40, and the same width goes into both PaperWidth and Width.
                int width = reat.Item1;
                int height = reat.Item2;
                ((UsbConnect)deviceConfig.ConnectionConfig).LabelInfo.PaperWidth = width;
                ((UsbConnect)deviceConfig.ConnectionConfig).LabelInfo.PrintDirectionNew = (global::HardwareDevice.Enums.PrintDirectionNew)usbReceiptPrinter.Direction;

                ((UsbConnect)deviceConfig.ConnectionConfig).LabelInfo.PaperMedia = global::HardwareDevice.Enums.LabelPaperMedia.Gap;
                ((UsbConnect)deviceConfig.ConnectionConfig).LabelInfo.RowSpace = 3.0m;
                ((UsbConnect)deviceConfig.ConnectionConfig).LabelInfo.ColumnSpace = 0;
                ((UsbConnect)deviceConfig.ConnectionConfig).LabelInfo.Width = width;
                ((UsbConnect)deviceConfig.ConnectionConfig).LabelInfo.Height = height;
                ((UsbConnect)deviceConfig.ConnectionConfig).LabelInfo.MarkOffset = 0;
                // No connection is attempted here: true is returned once the device object exists,
                // and DoPrintAsync calls Init before each print.
                PrinterBase = (PrinterBase)deviceFactory.CreateDevice(deviceConfig);

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Maps a LabelWidth value to a (width, height) pair. Any value without its own case,
        /// including enum members added later, falls back to (40, 30), the same result as
        /// Paper40_30.
        /// </summary>
        public (int, int) CreateReat(Model.Enums.LabelWidth labelWidth)
        {
            switch (labelWidth)
            {
                case Model.Enums.LabelWidth.Paper40_30:
                    return (40, 30);

                case Model.Enums.LabelWidth.Paper50_30:
                    return (50, 30);

                case Model.Enums.LabelWidth.Paper50_40:
                    return (50, 40);

                case Model.Enums.LabelWidth.Paper40_50:
                    return (40, 50);

                case Model.Enums.LabelWidth.Paper40_60:
                    return (40, 60);

                case Model.Enums.LabelWidth.Paper30_50:
                    return (30, 50);

                case Model.Enums.LabelWidth.Paper40_40:
                    return (40, 40);

                case Model.Enums.LabelWidth.Paper60_40:
                    return (60, 40);

                default:
                    return (40, 30);
            }
        }

        /// <summary>
        /// USB 标签打印机状态检测（USB 热插拔支持）
        /// </summary>
        /// <returns>状态是否发生变化（true 表示发生变化）</returns>
        public override async Task<bool> FollowStatus()
        {
            // 记录原始状态
            bool originalStatus = Printer.Online;

            // 使用 USB 打印机检测（包含断线检测）
            var info = FindHardwareDevice.FindPrinterAsync(1, true);

            // 默认设置为离线
            Printer.Online = false;

            // 检查是否存在 USB 打印机
            if (info.ContainsKey(global::HardwareDevice.Enums.ConnectionType.Usb))
            {
                // Each entry is a device identifier string. The printer counts as present when one
                // entry contains both VID_ followed by the model's VID and PID_ followed by its
                // PID.
                var usbDevices = info[global::HardwareDevice.Enums.ConnectionType.Usb] as List<string>;
                // 遍历所有 USB 设备，查找匹配的打印机
                foreach (var device in usbDevices)
                {
                    // Online was reset to false before this scan, so it stays false unless a match
                    // is found. Example: VID 1234 and PID 5678 match an entry holding VID_1234 and
                    // PID_5678, and the loop stops at the first match.
                    if (Printer is USBReceiptPrinter usbPrinter &&
                        device.Contains($"VID_{usbPrinter.VID}") &&
                        device.Contains($"PID_{usbPrinter.PID}"))
                    {
                        Printer.Online = true;
                        break;
                    }
                }
            }

            // 返回状态是否发生变化
            if (originalStatus == Printer.Online)
            {
                return false; // 状态没变化
            }
            else
            {
                return true;  // 状态有变化
            }
        }

        /// <summary>
        /// USB 标签打印机打印方法
        /// </summary>
        public override async Task<bool> DoPrintAsync(List<byte> data)
        {
            // Each print runs Init, InitCmd and Start before sending and End after it, all on the
            // PrinterBase built by CreateHardWare.
            bool result = false;
            await PrinterBase.Init();
            PrinterBase.InitCmd();

            //打印
            PrinterBase.Start();

            byte[] bytes = data.ToArray();

            result = await PrinterBase.SendAsync(bytes, bytes.Length);
            // A failed send returns false at once, skipping End and leaving Printer.Online as it
            // was.
            if (result == false)
            {
                return false;
            }

            // Online is refreshed from the connection state only after a successful send.
            PrinterBase.End();

            // 更新在线状态
            Printer.Online = this.PrinterBase.IsConnected;

            return result;
        }
    }
}
