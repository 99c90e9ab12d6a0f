/*
 * Wraps the store takeaway configuration response. Its ActualData builds a StoreTakeWayConfig from
 * the inherited Data via ToDynamicObject on first read with Data present and caches it.
 * StoreTakeWayConfig holds three int settings.
 */
using Cashier.Common.Http;
using CsvHelper.Configuration.Attributes;
using Newtonsoft.Json;
using Order.Infrastructure.Attr;
using System.Text.Json;

namespace Order.Core.Models.TakeOrder.Response
{
    public partial class StoreTakeWayConfigResp : ApiResponse
    {
        private StoreTakeWayConfig _actualData;
        public StoreTakeWayConfig ActualData { get {
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<StoreTakeWayConfig>();
                }
                return _actualData;
            } set => _actualData = value; }
    }
    public class StoreTakeWayConfig
    {
        public int compSwitch { get; set; }
        public int orderCompTime { get; set; }
        public int receiveType { get; set; }
    }
}
