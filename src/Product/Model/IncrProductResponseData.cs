/*
 * Response shape for an incremental data query: IncrProductResponseData extends the shared
 * ApiResponse and converts its Data into BaseDataIncrRes on the first read of ActualData, caching
 * the result. BaseDataIncrRes lists one FileTypeAndVersionAndRes per data type, giving the current
 * version, the latest version, the incremental file name and a result code.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Product.Model
{
    /// <summary>
    /// 增量的返回结果
    /// </summary>
    public class IncrProductResponseData : Cashier.Common.Http.ApiResponse
    {
        /// <summary>
        /// Cache for ActualData; it stays null while Data is null, so each read retries the
        /// conversion. Assigning ActualData replaces the cached value without writing back to Data,
        /// and because the property is declared with new it hides the base member only when
        /// accessed through this type.
        /// </summary>
        BaseDataIncrRes _actualData;
        /// <summary>
        /// 实际的类型
        /// </summary>
        public new BaseDataIncrRes ActualData { get => _actualData ?? (_actualData = Data?.ToDynamicObject<BaseDataIncrRes>()); set => _actualData = value; }
    }
    public class BaseDataIncrRes
    {
        /// <summary>
        /// 文件类型
        /// </summary>
        [JsonProperty("incrDataResult")]
        public List<FileTypeAndVersionAndRes> IncrDataResult { get; set; }
    }
    /// <summary>
    /// 文件类型和版本列表
    /// </summary>
    public class FileTypeAndVersionAndRes
    {
        /// <summary>
        /// 当前version:10
        /// </summary>
        [JsonProperty("currVersion")]
        public string CurrVersion { get; set; }
        /// <summary>
        /// 下载数据类型
        /// </summary>
        [JsonProperty("downloadDataType")]
        public string DownloadDataType { get; set; }
        /// <summary>
        /// 增量的数据表名.json
        /// </summary>
        [JsonProperty("incrFileName")]
        public string IncrFileName { get; set; }
        /// <summary>
        /// 后台最新的version
        /// </summary>
        [JsonProperty("latestVersion")]
        public string LatestVersion { get; set; }
        /// <summary>
        /// 结果码
        /// </summary>
        [JsonProperty("resultCode")]
        public string ResultCode { get; set; }
    }

}
