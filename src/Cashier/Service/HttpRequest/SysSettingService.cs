/*
 * Reads store settings and permissions from the server. GetAmountOfImprest and GetStoreConfig call
 * the same store config endpoint with the login token as Authorization header. The first blocks on
 * the task and reduces the reply to whether openCashboxControl is 1; the second returns the whole
 * reply. GetBasicPermission posts a signed parameter set to the goods service and parses the reply
 * into BasePermissionModel.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Model;
using Cashier.Common.Model.Setting;
using Cashier.Common.Share;
using Cashier.Infrastructure.Http;
using Cashier.Infrastructure.Http.Request;
using Newtonsoft.Json;
using Cashier.Service.Interface;
using Cashier.Common.Extens;

namespace Cashier.Service.HttpRequest
{
    public class SysSettingService : BaseService, ISysSettingService
    {
        /// <summary>
        /// 获取钱箱开关 
        /// </summary>
        /// <returns></returns>
        public bool GetAmountOfImprest()
        {
            var dic = new Dictionary<string, string>
            {
                {"Authorization", Global.UserInfo.loginToken}
            };
            var api = UrlHelper.CreateUrl(Consts.Api, "store/getStoreConfig/");
            var serTask = HttpClientRequest.RequestAsync<SaasResponseBase<ServerSetting>>(HttpMethod.Get, api, "",
                dic);
            // .Result blocks the calling thread until the reply arrives, and a failure in the task
            // surfaces as an AggregateException.
            var ser = serTask.Result;
            // Returns false for a null reply, an unsuccessful reply, missing data or any
            // openCashboxControl value other than 1.
            if (ser != null && ser.Success && ser.Data != null && ser.Data.openCashboxControl == 1)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// 门店获取配置
        /// </summary>
        /// <returns></returns>
        public async Task<SaasResponseBase<ServerSetting>> GetStoreConfig()
        {
            var dic = new Dictionary<string, string>
            {
                {"Authorization", Global.UserInfo.loginToken}
            };
            var api = UrlHelper.CreateUrl(Consts.Api, "store/getStoreConfig/");
            return await HttpClientRequest.RequestAsync<SaasResponseBase<ServerSetting>>(HttpMethod.Get, api, "",
                dic);
        }

        /// <summary>
        /// 获取基本权限
        /// </summary>
        /// <returns></returns>
        public async Task<BasePermissionModel> GetBasicPermission()
        {
            var dirs = new Dictionary<string, string>
            {
                {"api_ver", "131"},
                {"sign_type", "4"},
                {"pos_no", PosInfo.PosNo},
                {"trace_no", Guid.NewGuid().ToString("N")},
                {"user_id", Global.UserInfo.userId.ToString()},
            };
            // Signed with PosInfo.PosToken, whereas the N7 pay calls sign with PosInfo.Token.
            dirs.Add("key_sign", KeySign(dirs, PosInfo.PosToken));
            var data = JsonConvert.SerializeObject(dirs);
            var dic = new Dictionary<string, string>
            {
                {"Authorization", Global.UserInfo.loginToken}
            };
            var api = UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/base/config/getBasicPermission");
            var str = await MiveDorHttpClient.SendAsync(HttpMethod.Post, api, JsonConvert.SerializeObject(dirs), dic, "");
            // The raw reply is parsed straight into BasePermissionModel, with no success wrapper
            // checked first.
            return str.GetObject<BasePermissionModel>();
        }
    }
}
