/*
 * Connects a receipt printer over the network and tracks whether it can be reached by ping.
 * CreateHardWare builds a network device config from the model's Ip, creates the device and
 * connects. FollowStatus pings that address and updates Printer.Online, returning true only when
 * the online state has changed.
 */
using HardwareDevice.Enums;
using Printer.HardwareDevice.Device.Printer;
using Printer.HardwareDevice.Factory;
using Printer.HardwareDevice.Interface;
using Printer.HardwareDevice.Paramter;
using Printer.HardwareDevice.Paramter.Connect;
using Printer.Model;
using System;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace Printer.Template.Receipt.Instance
{
    public class NetWordPrinterInstance : PrinterInstanceBase
    {
        public NetWordPrinterInstance(PrinterBaseModel printer) : base(printer)
        {
        }

        protected override async Task<bool> CreateHardWare()
        {
            if (Printer is NetWorkReceiptPrinter net)
            {
                IChannelFactory factory = new ChannelFactory();
                DeviceFactory deviceFactory = new DeviceFactory(factory);

                DeviceConfig deviceConfig = new DeviceConfig
                {
                    DeviceType = global::HardwareDevice.Enums.HardwareType.ReceiptPrinter,
                    ConnectionConfig = new NetWorkConnect(net.Ip, 0),
                    ConnectionType = global::HardwareDevice.Enums.ConnectionType.Network
                };
                PrinterBase = (PrinterBase)deviceFactory.CreateDevice(deviceConfig);

                return await PrinterBase.ConnectAsync();
            }
            return false;
        }

        public override async Task<bool> FollowStatus()
        {
            if (Printer is NetWorkReceiptPrinter net)
            {
                // The ping is synchronous and can block for up to the 1000 ms timeout. Example:
                // Online is true and the ping fails, so Online becomes false and true is returned.
                // A second failed poll then returns false, because nothing changed.
                bool status = IsPrinterConnected(net.Ip);
                if (Printer.Online == status)
                {
                    return false;
                }
                else
                {
                    Printer.Online = status;
                    return true;
                }
            }
            return false;
        }

        private bool IsPrinterConnected(string printerIp)
        {
            Ping myPing = new Ping();
            try
            {
                PingReply reply = myPing.Send(printerIp, 1000);
                // Only IPStatus.Success counts as connected. Timeouts and every other reply status
                // return false, and a PingException is caught and also returns false.
                if ((int)reply.Status == (int)IPStatus.Success)
                {
                    return true;
                }
                return false;
            }
            catch (PingException ex)
            {
                return false;
            }
        }
    }
}
