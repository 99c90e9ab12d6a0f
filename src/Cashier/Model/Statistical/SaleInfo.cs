/*
 * Report settings: the current date, this-week and last-week date ranges, order column, report and
 * sales types, and a store id.
 */
using Newtonsoft.Json;

namespace Cashier.Model.Statistical;

public class SaleInfo
{
    [JsonProperty("currentDate")]
    public string CurrentDate { get; set; }

    [JsonProperty("lastWeekEndDate")]
    public string LastWeekEndDate { get; set; }

    [JsonProperty("lastWeekStartDate")]
    public string LastWeekStartDate { get; set; }

    [JsonProperty("orderColumn")]
    public string OrderColumn { get; set; }

    [JsonProperty("reportType")]
    public string ReportType { get; set; }

    [JsonProperty("salesType")]
    public string SalesType { get; set; }

    /// <summary>
    /// StoreId is nullable with no NullValueHandling, so by default Newtonsoft.Json writes it as
    /// null when unset.
    /// </summary>
    [JsonProperty("storeId")]
    public long? StoreId { get; set; }

    [JsonProperty("weekEndDate")]
    public string WeekEndDate { get; set; }

    [JsonProperty("weekStartDate")]
    public string WeekStartDate { get; set; }
}
