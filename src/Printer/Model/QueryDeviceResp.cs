/*
 * Holds the JSON result of a printer model query, and every field, including paper width and
 * connection type, is read as a string.
 */
namespace Printer.Model;

using Newtonsoft.Json;

/// <summary>
/// 查询打印机model返回参数
/// </summary>
public class QueryDeviceResp
{
    
    /// <summary>
    /// 打印机属性
    /// </summary>
    [JsonProperty("modelName")]
    public string ModelName { get; set; }

    /// <summary>
    /// 品牌
    /// </summary>
    [JsonProperty("brandName")]
    public string BrandName { get; set; }

    /// <summary>
    /// 宽度
    /// </summary>
    [JsonProperty("paperWidth")]
    public string PaperWidth { get; set; }
    
    /// <summary>
    /// The connection type and sub-type are strings here, not ints as in QueryModelResp.
    /// </summary>
    [JsonProperty("connectionType")]
    public string ConnectionType { get; set; }
    [JsonProperty("deviceSubType")]
    public string DeviceSubType { get; set; }
}
