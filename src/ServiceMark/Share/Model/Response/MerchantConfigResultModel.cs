/*
 * Wraps the merchant-config API response and converts Data into a MerchantConfigResp on first read
 * of ActualData, caching it unless Data is still null.
 */
using Cashier.Common.Http;
using Cashier.Common.Model;
using System.Collections.Generic;

namespace ServiceMark.Share.Model.Response
{
    public class MerchantConfigResultModel : ApiResponse
    {
        MerchantConfigResp _actualData;

        public MerchantConfigResp ActualData
        {
            get
            {
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<MerchantConfigResp>();
                }
                return _actualData;
            }
            set => _actualData = value;
        }
    }

    public class MerchantConfigResp
    {
        /// <summary>
        /// FunctionCodeInfo is defined in Cashier.Common.Model, not in this module.
        /// </summary>
        public List<FunctionCodeInfo> FunctionCodeInfoList { get; set; }
    }
}
