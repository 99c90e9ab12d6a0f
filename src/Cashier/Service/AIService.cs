/*
 * Fetches the AI chat QR code address by POSTing the serialized OEM-code query to
 * chat/getQrcodeUrl under the API base, returning the response Data on success and null otherwise.
 */
using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Share;
using Cashier.Infrastructure.Http;
using Cashier.Infrastructure.Http.Request;
using Cashier.Service.Interface;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Cashier.Service
{
    public class AIService : BaseService, IAIService
    {
        /// <summary>
        /// 获取二维码
        /// </summary>
        /// <returns></returns>
        public async Task<string> GetAICode()
        {
            // The Authorization header carries the raw login token from Global.UserInfo, with no
            // scheme prefix added here.
            var header = new Dictionary<string, string>
            {
                { "Authorization", Global.UserInfo.loginToken },
                { "Language", Global.Language }
            };
            var url = UrlHelper.CreateUrl(Consts.Api, "chat/getQrcodeUrl");
            var qrcodeUrlQuery = new QueryQrcodeUrl<string>(ApplicationConfig.OemCodeString);
            var result = await HttpClientRequest.RequestAsync<SaasResponseBase<string>>(System.Net.Http.HttpMethod.Post, url, JsonConvert.SerializeObject(qrcodeUrlQuery), header);
            if (result.Success)
            {
                return result.Data;
            }
            return null;
        }
    }
}
