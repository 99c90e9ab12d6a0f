using HardwareDevice.Enums;
using Printer.HardwareDevice.Device.Printer;
using Printer.HardwareDevice.Factory;
using Printer.HardwareDevice.Paramter;
using Printer.HardwareDevice.Paramter.Connect;
using Printer.Main.Service;
using Printer.Model;
using Printer.Model.Enums;
using Printer.Template.Receipt;
using Printer.Template.Receipt.Template;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>A receipt printed through PrinterVisualService reaches a network printer over TCP as ESC/POS bytes.</summary>
    public class ReceiptPrinterTests
    {
        [Fact]
        public void AReceiptReachesTheNetworkPrinter()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;

            // NetWordPrinterInstance builds this device for the printer's IP at port 9100; here the listener's port stands for it.
            var printer = new NetWorkReceiptPrinter("127.0.0.1") { CutWay = CutWay.Hemisection };
            var instance = new PrinterInstanceBase(printer);
            var device = new DeviceFactory(new ChannelFactory()).CreateDevice(new DeviceConfig
            {
                DeviceType = HardwareType.ReceiptPrinter,
                ConnectionConfig = new NetWorkConnect("127.0.0.1", port),
                ConnectionType = ConnectionType.Network
            });
            typeof(PrinterInstanceBase).GetProperty("PrinterBase", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(instance, device);

            // The constructor starts a Windows USB listener whose thread ends the process on Linux: the fields printing uses are set here.
            var visual = (PrinterVisualService)RuntimeHelpers.GetUninitializedObject(typeof(PrinterVisualService));
            typeof(PrinterVisualService).GetField("Devices", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(visual, new List<PrinterInstanceBase> { instance });
            typeof(PrinterVisualService).GetField("printContentParse", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(visual, new PrintContentParse());

            visual.Print(new List<RowTemplate> { new TicketBase().BuildSingleCenter("演示门店") });

            var accept = listener.AcceptTcpClientAsync();
            Assert.True(accept.Wait(20000));
            using var client = accept.Result;
            client.ReceiveTimeout = 20000;
            // The half cut (GS V 66 0) ends the receipt; the channel's status queries and heartbeat come before it.
            var cut = new byte[] { 0x1D, 0x56, 0x42, 0x00 };
            var received = new List<byte>();
            var buffer = new byte[4096];
            int read;
            while (received.ToArray().AsSpan().IndexOf(cut) < 0 && (read = client.GetStream().Read(buffer)) > 0)
            {
                received.AddRange(buffer.Take(read));
            }
            listener.Stop();

            var name = received.ToArray().AsSpan().IndexOf(Encoding.GetEncoding("GB18030").GetBytes("演示门店"));
            Assert.True(name >= 0 && received.ToArray().AsSpan().IndexOf(cut) > name);
        }
    }
}
