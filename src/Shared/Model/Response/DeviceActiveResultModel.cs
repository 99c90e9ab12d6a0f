/*
 * Exposes the response Data as a DeviceActiveResp, converting only when nothing is cached yet and
 * Data is non-null.
 */
using Newtonsoft.Json;
using Cashier.Common.Http;

namespace Shared.Model.Response
{
    public class DeviceActiveResultModel : ApiResponse
    {
        /// <summary>
        /// Once this is filled, later changes to Data are not seen until it is set back to null.
        /// </summary>
        private DeviceActiveResp _actualData;
        public new DeviceActiveResp ActualData
        {
            get
            {
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<DeviceActiveResp>();
                }

                return _actualData;
            }
            set
            {
                _actualData = value;
            }
        }
    }
}
