/*
 * Wraps a device function status reply; ActualData lazily converts Data into
 * DeviceFunctionQueryStatusData, which holds a first-open flag and an integer configuration
 * status.
 */
using Cashier.Common.Http;
using Infrastructure.Enums;

namespace Order.Core.Models.TakeOrder.Response
{
    public class DeviceFunctionQueryStatusResp : ApiResponse
    {
        private DeviceFunctionQueryStatusData _actualData;

        public new DeviceFunctionQueryStatusData ActualData
        {
            get
            {
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<DeviceFunctionQueryStatusData>();
                }
                return _actualData;
            }
            set => _actualData = value;
        }
    }
    /// <summary>
    /// Both fields are non-nullable, so a payload without them gives false and 0.
    /// </summary>
    public class DeviceFunctionQueryStatusData
    {
        /// <summary>
        /// 首次打开
        /// </summary>
        public bool firstOpen { get; set; }

        /// <summary>
        /// 设备配置状态
        /// </summary>
        public int status { get; set; }
    }
}
