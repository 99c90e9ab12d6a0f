using Cashier.Common.Enums.AttrEnums;
using Cashier.Infrastructure.Attr;
using Newtonsoft.Json;

namespace Cashier.Infrastructure.Http.Request
{
    /// <summary>
    /// 基础请求对象
    /// </summary>
    public class RequestBase
    {
        /// <summary>
        /// 商户号（全局编号）
        /// </summary>
        public string merchant_no { get; set; }

        /// <summary>
        /// 终端号（设备号）
        /// </summary>
        public string terminal_id { get; set; }

        /// <summary>
        /// 请求对应的接口地址
        /// </summary>
        [RequestCustom(AttrType.NoAdd)]
        public string Url { get; set; }
        /// <summary>
        /// Http请求的方式
        /// </summary>
        [RequestCustom(AttrType.NoAdd)]
        public RequestEnums.RequestType MethodName { get; set; }

    }
}
