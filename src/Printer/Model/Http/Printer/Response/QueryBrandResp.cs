/*
 * Exposes the inherited Data payload as a list of DeviceBrandResp, converted with ToDynamicObject
 * on first read and cached; while Data or the result is null each read retries, and the setter
 * replaces the cache.
 */
namespace Printer.Model.Http.Printer.Response
{
    using System.Collections.Generic;
    using Cashier.Common.Http;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// QueryBrandResp
    /// </summary>
    public class QueryBrandResp : ApiResponse
    {
        private List<DeviceBrandResp> _actualData;

        public List<DeviceBrandResp> ActualData
        {
            get
            {
                return this._actualData ??= this.Data?.ToDynamicObject<List<DeviceBrandResp>>();
            }

            set => this._actualData = value;
        }
    }
}
