/*
 * Builds a hardware device from a DeviceConfig in two steps. First the injected channel factory
 * turns the connection settings into a channel. Then the device type and the connection type pick
 * which printer class wraps that channel. Receipt printers fall back to the USB class for
 * connection types that have no case, while label printers throw for them. Both paths reject a
 * None connection type with NotSupportedException.
 */
using System;
using HardwareDevice.Enums;
using Printer.HardwareDevice.Device.Printer.Label;
using Printer.HardwareDevice.Device.Printer.Receipt;
using Printer.HardwareDevice.Interface;
using Printer.HardwareDevice.Paramter;
using Printer.HardwareDevice.Paramter.Connect;

namespace Printer.HardwareDevice.Factory
{
    /// <summary>
    /// 硬件设备工厂类 - 创建指定的硬件抽象设备对象
    /// </summary>
    public class DeviceFactory : IDeviceFactory
    {
        private readonly IChannelFactory _channelFactory;

        public DeviceFactory(IChannelFactory channelFactory)
        {
            _channelFactory = channelFactory;
        }

        public IHardwareDevice CreateDevice(DeviceConfig config)
        {
            // This check runs before any channel is built, so a missing device type fails without
            // touching the connection settings.
            if (config.DeviceType == HardwareType.None)
            {
                throw new NotSupportedException("设备类型不能为空，请检查配置。");
            }

            // The channel is built from ConnectionConfig before the type switch, so an unsupported
            // configuration throws from the channel factory even when the device type is valid.
            // The printer class is chosen from ConnectionType, not from the kind of channel that
            // was built.
            var channel = _channelFactory.CreateChannel(config.ConnectionConfig);
            switch (config.DeviceType)
            {
                case HardwareType.ReceiptPrinter:
                    return CreateReceiptPrinterDevice(config, channel);
                case HardwareType.LabelPrinter:
                    return CreateLabelPrinterDevice(config, channel);
                // Any device type other than None and the two named ones gets a receipt printer.
                default: // 默认当做收银打印机处理
                    return CreateReceiptPrinterDevice(config, channel);
            }
        }

        private IHardwareDevice CreateReceiptPrinterDevice(DeviceConfig config, ICommunicationChannel channel)
        {
            if (config.ConnectionType == ConnectionType.None)
            {
                throw new NotSupportedException("连接类型不能为空，请检查配置。");
            }

            switch (config.ConnectionType)
            {
                case ConnectionType.Usb:
                    return new UsbPrinter(channel);
                case ConnectionType.Drive:
                    return new DrivePrinter(channel);
                case ConnectionType.Bluetooth:
                    return new BluetoothPrinter(channel);
                case ConnectionType.Network:
                    return new NetWorkPrinter(channel);
                case ConnectionType.LPT:
                    return new LptPrinter(channel);
                case ConnectionType.SerialPort:
                    return new SerialPortPrinter(channel);
                case ConnectionType.Generic:
                    return new GenericPrinter(channel);
                // Connection types without a case get a USB printer, built on whatever channel was
                // created.
                default: // 默认使用USB方式
                    return new UsbPrinter(channel);
            }
        }

        private IHardwareDevice CreateLabelPrinterDevice(DeviceConfig config, ICommunicationChannel channel)
        {
            if (config.ConnectionType == ConnectionType.None)
            {
                throw new NotSupportedException("连接类型不能为空，请检查配置。");
            }
            switch (config.ConnectionType)
            {
                case ConnectionType.Drive:
                    return new DriverLabelPrint(channel);
                case ConnectionType.Usb:
                    return new UsbLabelPrint(channel);
                 case ConnectionType.Bluetooth:
                    return new LabelBluetoothPrinter(channel);
                case ConnectionType.Generic:
                    // The global:: prefix stops HardwareDevice from resolving to the enclosing
                    // Printer.HardwareDevice namespace.
                    return new global::HardwareDevice.Device.printer.Label.GenericLabelPrinter(channel);
                // Label printers accept only Drive, Usb, Bluetooth and Generic; any other
                // connection type throws instead of falling back.
                default:
                    throw new NotSupportedException($"不支持的连接类型: {config.ConnectionType}");
            }
        }
    }
}
