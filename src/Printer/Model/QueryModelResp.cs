/*
 * Holds the JSON result of a lookup by brand and model id, carrying the device's identity,
 * connection, paper and label settings. Several C# names differ from their JSON keys.
 */
namespace Printer.Model;

using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// 根据barnd_id model_id查询打印机model返回参数
/// </summary>
public class QueryModelResp
    {
        [JsonProperty("deviceIp")]
        public string DeviceIp { get; set; }

        [JsonProperty("modelId")]
        public long ModelId { get; set; }

        /// <summary>
        /// Read from deviceModelName, not modelName as in QueryDeviceResp, and BrandName likewise
        /// comes from deviceBrandName.
        /// </summary>
        [JsonProperty("deviceModelName")]
        public string ModelName { get; set; }

        [JsonProperty("paperCutType")]
        public int PaperCutType { get; set; }

        /// <summary>
        /// Paper length and width arrive together as one string, and nothing here splits it.
        /// </summary>
        [JsonProperty("paperLenWid")]
        public string PaperLenWid { get; set; }

        [JsonProperty("labelDirection")]
        public int LabelDirection { get; set; }

        /// <summary>
        /// DeviceId is numeric while Id below is a string, and they come from separate keys.
        /// </summary>
        [JsonProperty("deviceId")]
        public long DeviceId { get; set; }

        [JsonProperty("deviceName")]
        public string DeviceName { get; set; }

        [JsonProperty("deviceSn")]
        public string DeviceSn { get; set; }

        [JsonProperty("connectionType")]
        public int ConnectionType { get; set; }

        /// <summary>
        /// It is declared as objects, so Newtonsoft fills it with JSON token objects rather than
        /// typed items.
        /// </summary>
        [JsonProperty("strategyList")]
        public List<object> StrategyList { get; set; }

        [JsonProperty("deviceSubType")]
        public int DeviceSubType { get; set; }

        [JsonProperty("paperLinesNum")]
        public int PaperLinesNum { get; set; }

        [JsonProperty("usbDeviceId")]
        public string UsbDeviceId { get; set; }

        [JsonProperty("deviceBrandName")]
        public string BrandName { get; set; }

        [JsonProperty("deviceModel")]
        public int DeviceModel { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// 打印机宽度
        /// </summary>
        [JsonProperty("devicePrintWidth")]
        public int PaperWidth { get; set; }

        /// <summary>
        /// 蓝牙名称
        /// </summary>
        [JsonProperty("bluetoothName")]
        public string BluetoothName { get; set; }

        /// <summary>
        /// Defaults to 1 when the key is absent, matching PrinterBaseModel's ConnectStatus default.
        /// </summary>
        [JsonProperty("connectionStatus")]
        public int ConnectionStatus { get; set; } = 1;
    }
