/*
 * Exposes the inherited Data payload as a BindStrategyResp, converted with ToDynamicObject on
 * first read and cached; a null result leaves the cache empty so the next read converts again.
 */
namespace Printer.Model.Http.Printer.Response
{
    using Cashier.Common.Http;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// AddDeviceResp
    /// </summary>
    public class AddDeviceResp : ApiResponse
    {
        private BindStrategyResp _actualData;

        public BindStrategyResp ActualData
        {
            get
            {
                return this._actualData ??= this.Data?.ToDynamicObject<BindStrategyResp>();
            }

            set => this._actualData = value;
        }
    }
}
