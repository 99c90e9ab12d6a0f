/*
 * Picks a communication channel from the runtime type of a connection configuration and passes the
 * typed configuration to that channel's constructor.
 */
using System;
using Printer.HardwareDevice.Device.Channel;
using Printer.HardwareDevice.Interface;
using Printer.HardwareDevice.Paramter.Connect;

namespace Printer.HardwareDevice.Factory
{
    public class ChannelFactory : IChannelFactory
    {
        public ICommunicationChannel CreateChannel(ConnectionConfiguration config)
        {
            // The cases are tested in order, so a subclass of an earlier type would get that
            // earlier channel. A null config matches no case, reaches default, and then throws
            // when GetType is called on it.
            switch (config)
            {
                case DriveConnect driver:
                    return new DriveChannel(driver);
                case UsbConnect usb:
                    return new UsbChannel(usb);
                case NetWorkConnect networkConfig:
                    return new NetWorkChannel(networkConfig);
                case SerialPortConnect serialPortConfig:
                    return new SerialPortChannel(serialPortConfig);
                case LptConnect lpt:
                    return new LPTChannel(lpt);
                case WindowConnect window:
                    return new WindowChannel(window);
                default:
                    throw new NotSupportedException("不支持的连接类型: " + config.GetType().Name);
            }
        }
    }
}
