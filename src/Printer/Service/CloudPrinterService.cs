/*
 * Sends receipt prints, label prints and test prints to a cloud printing backend over HTTP. Each
 * public method builds a payload and serializes it to a JSON string. It passes that string to
 * RequestBuilder.BuildRequest under the "data" key, which adds signed common parameters and
 * headers. The request is posted with MiveDorHttpClient, and the typed reply's Success flag
 * becomes the result. Backend rejections are shown as a toast with the server message, while
 * exceptions go back to the caller.
 */
using Printer.Model;
using Printer.Model.Http.Printer.Request;
using Printer.Model.Http.Printer.Response;
using System;
using System.Net.Http;
using Cashier.Common.Http;
using Cashier.Common.Share;
using Printer.Main.Models.Http.Printer.Request;
using Printer.Service.Abstract;
using Printer.Service.Http;
using RequestBuilder = Printer.Service.Http.RequestBuilder;
using System.Threading.Tasks;
using Cashier.Common.Config;
using Cashier.Common.Toast;
using System.Collections.Generic;
using System.Windows;
using Newtonsoft.Json;

namespace Printer.Service
{
    public class CloudPrinterService : AbstractService
    {
        public CloudPrinterService()
        {
        }

        /// <summary>
        /// 生成打印流水号（TradeNo）：使用 GUID 无横杠格式
        /// </summary>
        private string GeneratePrintTradeNo()
        {
            // Each call gives a new value of exactly 32 hex characters; in CloudPrinter it is sent
            // as PrintTradeNo and written to the log.
            return System.Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// 云打印小票
        /// </summary>
        public async Task<bool> CloudPrinter(CloudReceiptPrinter printerBase, string printContent, PrintOptions options = null)
        {
            try
            {
                // 校验
                if (printerBase == null || printerBase.Id == 0)
                {
                    // A missing printer, or one whose Id is still 0, is rejected before any
                    // network call with a toast and a false result.
                    Toast.Show("打印机信息不完整", MessageBoxImage.None);
                    return false;
                }

                var url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, "/open/print/orderPrint");
                var tradeNo = GeneratePrintTradeNo();
                // Null options fall back to a fresh PrintOptions, so PrintCopies becomes 1. Of the
                // options, only PrintModel, PrintCopies and SettleTime are read below.
                options = options ?? new PrintOptions();

                // A missing PrintModel becomes "PRINT" and a missing SettleTime becomes the local
                // current time on a 24-hour clock. The device is addressed by both its Id and its
                // CloudSn.
                var requestData = new PrintDataReq
                {
                    PrintBroadcast = new PrintBroadcast
                    {
                        PrintContent = printContent,
                        PrintModel = options.PrintModel ?? "PRINT",
                        PrintTradeNo = tradeNo,
                        PrintCopies = options.PrintCopies,
                        SettleTime = options.SettleTime ?? System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                    },
                    PrinterEquipment = new PrinterEquipment
                    {
                        DeviceId = printerBase.Id,
                        PrinterNo = printerBase.CloudSn
                    }
                };

                // The payload is serialized before it goes in, because BuildRequest casts a "data"
                // entry to string and sends it as is rather than serializing it again.
                var (data, headers) = RequestBuilder.BuildRequest(new Dictionary<string, object>
                {
                    { "data", requestData.ToJson() }
                });

                var result = await MiveDorHttpClient.SendAsync(
                    HttpMethod.Post,
                    url,
                    data,
                    headers);

                // The reply is read as a PrintResponse. Its Success flag decides between logging
                // the trade number and showing the server message.
                var response = result.GetObject<PrintResponse>();

                if (response.Success)
                {
                    _logger.Info($"云打印小票信息成功，流水号：{tradeNo} copy {options.PrintCopies} url {url}");
                }
                else
                {
                    Toast.Show(response.Message, MessageBoxImage.None);
                }

                return response.Success;
            }
            catch (System.Exception ex)
            {
                // Rethrowing leaves network and parsing failures for the caller to handle, and no
                // toast is shown for them.
                throw;
            }
        }


        /// <summary>
        /// 云打印标签
        /// </summary>
        public async Task<bool> CloudTagPrinter(CloudReceiptPrinter printerBase, List<string> printContent)
        {
            try
            {
                // 校验
                if (printerBase == null || printerBase.Id == 0)
                {
                    Toast.Show("打印机信息不完整", MessageBoxImage.None);
                    return false;
                }

                // Label jobs go to the orderTagPrint endpoint and, unlike receipts, take no
                // PrintOptions.
                var url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, "/open/print/orderTagPrint");
                var tradeNo = GeneratePrintTradeNo();

                var requestData = new PrintLabelDataReq
                {
                    printBroadcastList = new List<PrintBroadcastListItem>(),
                    printerEquipment = new PrinterEquipment
                    {
                        DeviceId = printerBase.Id,
                        PrinterNo = printerBase.CloudSn,
                    }
                };

                // Each content string becomes its own broadcast item with one copy and direction
                // 0, so three labels yield three items. An empty list still sends a request with
                // no items.
                foreach (string content in printContent)
                {
                    requestData.printBroadcastList.Add(new PrintBroadcastListItem { content = content, copies = 1, direction = 0 });
                }

                var (data, headers) = RequestBuilder.BuildRequest(new Dictionary<string, object>
                {
                    { "data", requestData.ToJson() }
                });

                var result = await MiveDorHttpClient.SendAsync(
                    HttpMethod.Post,
                    url,
                    data,
                    headers);

                var response = result.GetObject<PrintResponse>();

                if (response.Success)
                {
                    _logger.Info($"云打印标签信息成功，流水号：{tradeNo} url {url}");
                }
                else
                {
                    Toast.Show(response.Message, MessageBoxImage.None);
                }

                return response.Success;
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 测试云打印
        /// </summary>
        public async Task<bool> TestCloud(long id)
        {
            try
            {
                var url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, "/open/print/device/test");

                // The body holds only the device id. It is serialized to a JSON string before
                // BuildRequest, for the same string-cast reason as the print requests.
                var (data, headers) = RequestBuilder.BuildRequest(new Dictionary<string, object>
                {
                    { "data",new Dictionary<string,object>()
                    {
                        {"deviceId",id }
                    }.ToJson() }
                });

                var result = await MiveDorHttpClient.SendAsync(
                    HttpMethod.Post,
                     url,
                    data,
                    headers);
                // The test reply is read as AddDeviceResp. Success shows a confirmation toast and
                // returns true, while failure shows the server message and returns false.
                var response = result.GetObject<AddDeviceResp>();
                if (response.Success)
                {
                    Toast.Show("已下发测试打印", MessageBoxImage.None);
                    return true;
                }
                Toast.Show(response.Message, MessageBoxImage.None);
                return false;
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This service holds no fields, so there is nothing to clear and the task completes at
        /// once.
        /// </summary>
        public override Task ClearDB()
        {
            return Task.CompletedTask;
        }

    }

    /// <summary>
    /// Optional settings for CloudPrinter. A null PrintModel or SettleTime is replaced there by a
    /// default, and PrintCopies starts at 1 so one copy is printed unless it is set.
    /// </summary>
    public class PrintOptions
    {
        public string PrintModel { get; set; }
        public int? PrintType { get; set; }
        public string SettleTime { get; set; }
        public string BroadcastContent { get; set; }
        public int? Money { get; set; }
        public string PayType { get; set; }
        public string PayStatusEnum { get; set; }
        public string ExpressBroadcast { get; set; }
        public string PrinterKey { get; set; }
        public string PrinterBrandEnum { get; set; }
        public string DeviceName { get; set; }
        public string ProductKey { get; set; }
        public int PrintCopies { get; set; } = 1;
    }
}
