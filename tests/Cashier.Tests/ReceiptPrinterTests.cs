using Cashier.Common.Global;
using Cashier.Common.Model;
using HardwareDevice.Enums;
using Printer.HardwareDevice.Device.Printer;
using Printer.HardwareDevice.Factory;
using Printer.HardwareDevice.Paramter;
using Printer.HardwareDevice.Paramter.Connect;
using Printer.Core.Models;
using Printer.Main.PrintTemplateBusiness;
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
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();

            PrinterOn(listener).Print(new List<RowTemplate> { new TicketBase().BuildSingleCenter("演示门店") });

            // The half cut (GS V 66 0) ends the receipt; the channel's status queries and heartbeat come before it.
            var cut = new byte[] { 0x1D, 0x56, 0x42, 0x00 };
            var received = Receive(listener, cut);
            var name = received.AsSpan().IndexOf(Encoding.GetEncoding("GB18030").GetBytes("演示门店"));
            Assert.True(name >= 0 && received.AsSpan().IndexOf(cut) > name);
        }

        [Fact]
        public void ARevokedRefundRequestPrintsAsRevoked()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();

            PrinterOn(listener).Print(new TakeOutPrintAssembly().GetRefundRequestTemplate(new PrintRefundRequestInfo { IsRevoke = true, TakeNo = "8", OrderNo = "T1001" }));

            var received = Receive(listener, new byte[] { 0x1D, 0x56, 0x42, 0x00 });
            var gb = Encoding.GetEncoding("GB18030");
            Assert.True(received.AsSpan().IndexOf(gb.GetBytes("退款申请已撤销")) >= 0);
            Assert.True(received.AsSpan().IndexOf(gb.GetBytes("申请退款")) < 0);
        }

        /// <summary>PrinterVisualService with one network receipt printer, whose device connects to the listener's port.</summary>
        internal static PrinterVisualService PrinterOn(TcpListener listener)
        {
            // As the App registers it at start (App.xaml.cs), for the printer's GB18030.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            // NetWordPrinterInstance builds this device for the printer's IP at port 9100; here the listener's port stands for it.
            var printer = new NetWorkReceiptPrinter("127.0.0.1") { CutWay = CutWay.Hemisection };
            var instance = new PrinterInstanceBase(printer);
            var device = new DeviceFactory(new ChannelFactory()).CreateDevice(new DeviceConfig
            {
                DeviceType = HardwareType.ReceiptPrinter,
                ConnectionConfig = new NetWorkConnect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port),
                ConnectionType = ConnectionType.Network
            });
            typeof(PrinterInstanceBase).GetProperty("PrinterBase", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(instance, device);

            // The constructor starts a Windows USB listener whose thread ends the process on Linux: the fields printing uses are set here.
            var visual = (PrinterVisualService)RuntimeHelpers.GetUninitializedObject(typeof(PrinterVisualService));
            typeof(PrinterVisualService).GetField("Devices", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(visual, new List<PrinterInstanceBase> { instance });
            typeof(PrinterVisualService).GetField("printContentParse", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(visual, new PrintContentParse());
            return visual;
        }

        /// <summary>The bytes the printer sends to the listener, until the given ones arrive or 20 s pass (the heartbeat keeps coming).</summary>
        internal static byte[] Receive(TcpListener listener, byte[] until)
        {
            var accept = listener.AcceptTcpClientAsync();
            Assert.True(accept.Wait(20000));
            using var client = accept.Result;
            client.ReceiveTimeout = 20000;
            var end = DateTime.Now.AddSeconds(20);
            var received = new List<byte>();
            var buffer = new byte[4096];
            int read;
            while (received.ToArray().AsSpan().IndexOf(until) < 0 && DateTime.Now < end && (read = client.GetStream().Read(buffer)) > 0)
            {
                received.AddRange(buffer.Take(read));
            }
            listener.Stop();
            return received.ToArray();
        }
    }

    /// <summary>The receipt's header block alone, for the order it is given.</summary>
    [Collection("Databases")]
    public class ReceiptHeaderTests
    {
        [Fact]
        public void TheHeaderShowsTheGivenOrdersNumber()
        {
            UserInfo user = Global.UserInfo;
            try
            {
                Global.UserInfo = new UserInfo { user_info = new LoginCgOldData { storeName = "演示门店" } };
                var rows = new PrintAssembly().GetOrderTemplate(new PrintOrderDetail { OrderNo = "S1001", CashierName = "ann" });
                Assert.Contains(rows, r => r.Content as string == "单号:S1001");
            }
            finally
            {
                Global.UserInfo = user;
            }
        }
    }
}
