using Newtonsoft.Json;

namespace Printer.Model.Http.Printer.Request
{
    /// <summary>
    /// Request body describing one printer device. Every member is nullable, so a partly filled
    /// device can be built and unset members stay null.
    /// </summary>
    public class PrinterEquipment
    {
        /// <summary>
        /// 设备标识
        /// </summary>
        [JsonProperty("deviceId")]
        public long? DeviceId { get; set; }

        /// <summary>
        /// 打印机编号
        /// </summary>
        [JsonProperty("printerNo")]
        public string? PrinterNo { get; set; }

        /// <summary>
        /// 打印机key
        /// </summary>
        [JsonProperty("printerKey")]
        public string? PrinterKey { get; set; }

        /// <summary>
        /// 打印机品牌
        /// HANHAO:汉皓,YIEL:易联
        /// </summary>
        [JsonProperty("printerBrandEnum")]
        public string? PrinterBrandEnum { get; set; }

        /// <summary>
        /// 打印机型号
        /// "FBT-365UIV","LVS2""58IV","FP-58,"58FV",AIR-E7(无线)
        /// </summary>
        [JsonProperty("printModel")]
        public string? PrintModel { get; set; }

        /// <summary>
        /// 设备名称
        /// </summary>
        [JsonProperty("deviceName")]
        public string? DeviceName { get; set; }

        /// <summary>
        /// 产品key
        /// </summary>
        [JsonProperty("productKey")]
        public string? ProductKey { get; set; }

        /// <summary>
        /// 终端号
        /// </summary>
        [JsonProperty("terminalNo")]
        public string? TerminalNo { get; set; }
    }
}
