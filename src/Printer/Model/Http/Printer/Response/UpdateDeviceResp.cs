/*
 * Exposes the inherited Data payload as an UpdateDeviceStallModel, converted on first read and
 * cached; a null conversion leaves the cache empty so the next read tries again, and the setter
 * overrides it.
 */
namespace Printer.Model.Http.Printer.Response
{
    using Cashier.Common.Http;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// UpdateDeviceResp
    /// </summary>
    public class UpdateDeviceResp : ApiResponse
    {
        private UpdateDeviceStallModel _actualData;

        public UpdateDeviceStallModel ActualData
        {
            get
            {
                return this._actualData ??= this.Data?.ToDynamicObject<UpdateDeviceStallModel>();
            }

            set => this._actualData = value;
        }
    }
}
