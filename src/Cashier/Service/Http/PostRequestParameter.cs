using Cashier.Infrastructure.Http;
using System.Collections.Generic;

namespace Cashier.Service.Http
{
    /// <summary>
    /// 网络请求基础参数
    /// </summary>
    public class PostRequestParameter
    {
        /// <summary>
        /// 服务器地址
        /// </summary>
        public string ServiceAddress { get; set; }

        /// <summary>
        /// 请求地址
        /// </summary>
        public string ReqAddress { get; set; }

        /// <summary>
        /// 发送请求内容
        /// </summary>
        public string ReqEntity { get; set; }

        /// <summary>
        /// 发送请求类型
        /// </summary>
        public string ReqContentType { get; set; } = "application/json";

        /// <summary>
        /// 请求方式
        /// </summary>
        public string ReqMode { get; set; } = "POST";


        /// <summary>
        /// 是否权限认证
        /// </summary>
        public bool IsAuthorization { get; set; }

        /// <summary>
        /// 认证Header
        /// </summary>
        public string Header { get; set; } = "Authorization";

        /// <summary>
        /// 认证参数
        /// </summary>
        public string AuthorizationPar { get; set; }
        /// <summary>
        /// 返回请求完整地址
        /// </summary>
        public string GetUrl => HttpRequestUtilBase.BuildUrl(ServiceAddress, ReqAddress);
        /// <summary>
        /// Key/value form of the request data. This class never merges it with ReqEntity, and
        /// GetUrl uses only ServiceAddress and ReqAddress, so which body gets sent is decided by
        /// the code that sends the request.
        /// </summary>
        public Dictionary<string,object> DicEntity { get; set; }
    }
}
