namespace Printer.Model.Http.Printer.Request
{
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;

    /// <summary>
    /// 打印请求
    /// </summary>
    public class PrintDataReq
    {
        /// <summary>
        /// Gets or sets 打印广播
        /// </summary>
        [JsonProperty("printBroadcast")]
        public PrintBroadcast PrintBroadcast { get; set; } = new PrintBroadcast();

        /// <summary>
        /// Gets or sets 打印机设备
        /// </summary>
        [JsonProperty("printerEquipment")]
        public PrinterEquipment PrinterEquipment { get; set; } = new PrinterEquipment();
    }
}
