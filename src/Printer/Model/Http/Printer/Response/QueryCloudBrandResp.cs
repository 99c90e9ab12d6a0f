/*
 * Reads the inherited Data payload as a single DeviceSnoResp on first access and caches it; null
 * Data leaves the cache empty, so later reads try again, and the setter overrides it.
 */
namespace Printer.Model.Http.Printer.Response
{
    using Cashier.Common.Http;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// QueryCloudBrandResp
    /// </summary>
    public class QueryCloudBrandResp : ApiResponse
    {
        private DeviceSnoResp _actualData;

        public DeviceSnoResp ActualData
        {
            get
            {
                return this._actualData ??= this.Data?.ToDynamicObject<DeviceSnoResp>();
            }

            set => this._actualData = value;
        }
    }
}
