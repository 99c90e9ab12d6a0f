/*
 * Requests terminal activation from the business server. It builds a JSON body from the logged-in
 * merchant, the POS number and the given code, posts it to the device code apply path, and maps
 * the reply to a DeviceActiveResultModel.
 */
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Share;
using Shared.Model.Response;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Cashier.Common.Extens;
using System.Threading.Tasks;


namespace Cashier.Service.ServerApi
{
    public class UserApi
    {
        /// <summary>
        /// 终端激活
        /// </summary>
        /// <param name="activationCode"></param>
        /// <returns></returns>
        public async Task<DeviceActiveResultModel> TerminalActivateAsync(string activationCode)
        {
            // type 0 marks this request as an activation. posNo is null when UserInfo has no
            // user_info.
            var body = new Dictionary<string, object>
            {
                { "merchantNo",Global.UserInfo.merchantNo},
                { "posNo", Global.UserInfo.user_info?.posNo},
                {"activationCode", activationCode },
                {"type",0},//激活
            };
            // The terminalNo key is added only when a terminal number is known. A null or empty
            // value leaves it out of the body.
            if(!string.IsNullOrEmpty(Global.UserInfo.terminalNo))
            {
                body.Add("terminalNo", Global.UserInfo.terminalNo);
            }
            var finalUrl = UrlHelper.CreateUrl(ApplicationConfig.BusinessAddress, "/device/code/apply");
            var content =await MiveDorHttpClient.SendAsync(HttpMethod.Post, finalUrl, body.ToJsonNullIgnore());
            return content.ToObject<DeviceActiveResultModel>();
        }
    }
}
