/*
 * Builds the cashier's account requests and sends them to the login server: sign-in and its
 * confirmation, logout, token refresh, password reset and change, permission queries, merchant
 * access checks, verification texts and merchant binding. Each method fills its request with
 * shared values such as a fresh trace number, an API version and device details, serializes it to
 * JSON and sends it to a path under ApplicationConfig.ServerLoginAddress, returning the parsed
 * response. Login and LoginConfirm add an RSA keySign over their fields using the OEM public key,
 * BindMerchant adds an MD5 key_sign keyed with PosInfo.PosToken, and the other requests carry no
 * signature. Device data comes from Global.DeviceInfo and PosInfo, and session values come from
 * Global.UserInfo. GetPermissionList and SendSMS wrap their calls in a try block that logs any
 * exception and returns null.
 */
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Infrastructure.Http;
using Cashier.Infrastructure.Http.Request;
using Cashier.Infrastructure.Model;
using Cashier.Infrastructure.Model.Login;
using Cashier.Infrastructure.Security;
using Cashier.Model.RequestParam.Login;
using Cashier.Service.Interface;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cashier.Common.Http;
using Cashier.Common.Helper;
using Cashier.Infrastructure.Helper;
using Infrastructure.Enums;
using Order.Core.Extensions;

namespace Cashier.Service.HttpRequest
{
    /// <summary>
    /// 登录业务类
    /// </summary>
    public class LoginService : BaseService, ILoginService
    {
        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="loginRequest">登录请求数据</param>
        /// <returns>登录响应数据</returns>
        public async Task<SaasResponseBase<UserInfo>> Login(LoginRequest loginRequest)
        {
            // The API version comes from Consts.LoginVersion, whereas logout and the password
            // calls send a fixed "100". These assignments overwrite whatever the caller put in
            // these fields.
            loginRequest.apiVer = Consts.LoginVersion.ToString();
            // A new GUID in "N" format, 32 hex digits without hyphens, is generated for each call,
            // so no two requests share a trace number.
            loginRequest.traceNo = Guid.NewGuid().ToString("N");
            loginRequest.deviceMac = Global.DeviceInfo.DeviceId;
            loginRequest.deviceVersion = PosInfo.Version.ToString();
            loginRequest.deviceType = PosInfo.DeviceType.ToString();
            loginRequest.timestamp = DateTimeUtil.GetTimeStampMilliseconds();
            // deviceVersionName is filled only when an app channel is set. When the channel is
            // Invalid, the field keeps whatever value the caller passed.
            if (GlobalData.Instance.CurAppType != global::Infrastructure.Enums.AppChannelType.Invalid)
            {
                loginRequest.deviceVersionName = PosInfo.Version.ToString();
            }

            // Only the ShopQR channel sends an oemCode. For other channels the field is left as
            // the caller set it.
            if (GlobalData.Instance.CurAppType == global::Infrastructure.Enums.AppChannelType.ShopQR)
            {
                //如果有参数传入。这里就使用传进来的，防止相应串了
                if (string.IsNullOrWhiteSpace(Cashier.Common.OemParameters.OemCode))
                {
                    // OemParameters.OemCode is blank or whitespace here, so the configured default
                    // code is used instead.
                    loginRequest.oemCode = ApplicationConfig.OemCodeString;
                }
                else
                {
                    // A non-blank OemCode takes priority over the configured default. For example,
                    // if it holds a code passed at startup, that code is sent even when
                    // ApplicationConfig.OemCodeString differs.
                    loginRequest.oemCode = Cashier.Common.OemParameters.OemCode;
                }
            }
            var dic = ObjToDictionary(loginRequest);
            loginRequest.keySign = KeySignRsa(dic, Cashier.Common.OemParameters.Instance.GetPublicKey());
            // The whole request object, signature included, is posted as a JSON body without extra
            // headers.
            var response = await HttpClientRequest.RequestAsync<SaasResponseBase<UserInfo>>(System.Net.Http.HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.ServerLoginAddress, "/saas/login"), JsonConvert.SerializeObject(loginRequest));
            return response;
        }

        /// <summary>
        /// 登录确认
        /// </summary>
        /// <param name="loginConfirm">登录确认请求数据</param>
        /// <param name="headers">自定义头信息</param>
        /// <returns></returns>
        public async Task<SaasResponseBase<LoginConfirmResultData>> LoginConfirm(LoginConfirmRequest loginConfirm, Dictionary<string, string> headers = null)
        {
            // The fields are filled as in Login, with a fresh trace number and timestamp, but no
            // oemCode is set in this method.
            loginConfirm.apiVer = Consts.LoginVersion.ToString();
            loginConfirm.traceNo = Guid.NewGuid().ToString("N");
            loginConfirm.timestamp = DateTimeUtil.GetTimeStampMilliseconds();

            loginConfirm.deviceMac = Global.DeviceInfo.DeviceId;
            loginConfirm.deviceVersion = PosInfo.Version.ToString();
            loginConfirm.deviceType = PosInfo.DeviceType.ToString();
            if (GlobalData.Instance.CurAppType != global::Infrastructure.Enums.AppChannelType.Invalid)
            {
                loginConfirm.deviceVersionName = PosInfo.Version.ToString();
            }

            // The signing order matches Login: snapshot the filled fields, then set keySign, then
            // serialize.
            var dic = ObjToDictionary(loginConfirm);
            loginConfirm.keySign = KeySignRsa(dic, Cashier.Common.OemParameters.Instance.GetPublicKey());
            // headers defaults to null and is passed through unchanged, so callers can add session
            // headers to this request.
            var result = await HttpClientRequest.RequestAsync<SaasResponseBase<LoginConfirmResultData>>(System.Net.Http.HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.ServerLoginAddress, "/saas/loginConfirm"), JsonConvert.SerializeObject(loginConfirm), headers);
            return result;
        }

        /// <summary>
        /// 注销登录
        /// </summary>
        /// <param name="headers">header复合信息</param>
        public async Task<SaasResponseBase> LoginOut(Dictionary<string, string> headers)
        {
            //让我们把信息封装成json数据
            var logoutRequest = new LogoutRequest();
            // The logout body is built here rather than supplied by the caller, and it is sent
            // without a keySign.
            logoutRequest.apiVer = "100";
            logoutRequest.deviceType = PosInfo.DeviceType.ToString();
            logoutRequest.deviceMac = Global.DeviceInfo.DeviceId;
            logoutRequest.deviceVersion = PosInfo.Version.ToString();
            // The null-conditional chain yields a null storeId when there is no user or no
            // user_info, so logout can still be sent with no session loaded.
            logoutRequest.storeId = Global.UserInfo?.user_info?.storeId.ToString();
            // tenantId is taken from brandId on UserInfo, not from user_info.tenantId as in
            // BindMerchant.
            logoutRequest.tenantId = Global.UserInfo?.brandId;
            logoutRequest.requestIp = Global.DeviceInfo.Ip;
            logoutRequest.timestamp = DateTimeUtil.GetTimeStampMilliseconds();
            logoutRequest.traceNo = Guid.NewGuid().ToString("N");
            if (GlobalData.Instance.CurAppType != AppChannelType.Invalid)
            {
                logoutRequest.deviceVersionName = PosInfo.Version.ToString();
            }

            // Identity is expected to travel in the caller's headers, since the body holds only
            // device and store fields.
            var result = await HttpClientRequest.RequestAsync<SaasResponseBase>(System.Net.Http.HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.ServerLoginAddress, "/saas/logout"), JsonConvert.SerializeObject(logoutRequest), headers);
            return result;
        }

        /// <summary>
        /// 单点登录验证
        /// 成功：0 reLogin不为1
        /// 失败：1000 reLogin为1012&1013，需要重新登录 怀疑被顶号；
        /// 失败：2 请求校验失败 自动登录接口，先获取公钥验签；主动刷新接口，验签成功后，获取公钥，用新公钥验参；
        /// 失败：1008 reLogin为1008，小吃没有门店无法换取刷新token
        /// 失败：1006 reLogin为1000、1004、1005、3006表示token失效，需要进登录页；
        /// 失败：1014 token失效，门店被禁用无法换取刷新token
        /// </summary>
        /// <param name="headers"></param>
        /// <returns></returns>
        public async Task<SaasResponseBase<string>> LoginRefreshJwt(Dictionary<string, string> headers)
        {
            // The refresh sends a single query parameter, deviceType "2", instead of reading
            // PosInfo.DeviceType as the other calls do.
            var requestData = new Dictionary<string, string>
            {
                { "deviceType","2"}
            };
            var url = UrlHelper.CreateUrl(ApplicationConfig.ServerLoginAddress, "/saas/refreshJwt") + "?" + requestData.ToHttpKeyValueString(true);
            // The request is a GET with an empty body; the token to refresh is carried in the
            // caller's headers.
            var response = await HttpClientRequest.RequestAsync<SaasResponseBase<string>>(System.Net.Http.HttpMethod.Get, url, "", headers);
            if (response?.Code == "0")
            {
                // The token itself is never logged, only "***" or an empty string, which shows
                // whether an Authorization value was present.
                var lastToken = headers?["Authorization"];
                _logger.Info("刷新失败，当前token={0}", string.IsNullOrEmpty(lastToken) ? string.Empty : "***");
            }
            // The response is returned whatever its Code, so callers must read the codes listed in
            // the summary above to decide on re-login.
            return response;
        }
        /// <summary>
        /// Exchanges the user's fcToken, sent as the "token" query parameter, for a new value
        /// through MiveDorHttpClient instead of HttpClientRequest. The raw response is deserialized
        /// with GetObject.
        /// </summary>
        public async Task<SaasResponseBase<string>> RefreshFcJwt(Dictionary<string, string> headers)
        {
            // With no user signed in, fcToken is null and the query value is built from null.
            var requestData = new Dictionary<string, string>
            {
                { "token",Global.UserInfo?.fcToken}
            };
            var url = UrlHelper.CreateUrl(ApplicationConfig.ServerLoginAddress, "/saas/refreshFcJwt") + "?" + requestData.ToHttpKeyValueString(true);
            var response = await MiveDorHttpClient.SendAsync(System.Net.Http.HttpMethod.Get, url, "", headers);

            return response.GetObject<SaasResponseBase<string>>();
        }

        /// <summary>
        /// 重设密码
        /// </summary>
        /// <param name="request">请求信息</param>
        /// <returns>响应信息/</returns>
        public async Task<SaasResponseBase> LoginResetpwd(LoginResetpwdRequest request)
        {
            // The password reset calls share the same three values: apiVer "100", requestType "3"
            // and a fresh trace number. None of them sends device fields or a signature.
            request.apiVer = "100";
            request.requestType = "3";
            request.traceNo = Guid.NewGuid().ToString("N");

            // No headers are passed, so this reset request does not depend on an existing session.
            var result = await HttpClientRequest.RequestAsync<SaasResponseBase>(System.Net.Http.HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.ServerLoginAddress, "/saas/resetpwd"), JsonConvert.SerializeObject(request));
            return result;
        }

        /// <summary>
        /// 重设密码获取授权码
        /// </summary>
        /// <param name="request">请求信息</param>
        /// <returns>响应信息</returns>
        public async Task<SaasResponseBase<LoginResetpwdAuthCodeData>> LoginResetpwdAuthCode(LoginResetpwdAuthCodeRequest request)
        {
            request.apiVer = "100";
            request.requestType = "3";
            request.traceNo = Guid.NewGuid().ToString("N");

            // The returned data holds the authorization code requested for the reset flow.
            var result = await HttpClientRequest.RequestAsync<SaasResponseBase<LoginResetpwdAuthCodeData>>(System.Net.Http.HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.ServerLoginAddress, "/saas/getResetpwdAuthCode"), JsonConvert.SerializeObject(request));
            return result;
        }

        /// <summary>
        /// 重设密码发送验证码
        /// </summary>
        /// <param name="request">请求信息</param>
        /// <returns>响应信息</returns>
        public async Task<SaasResponseBase> LoginSendSmsCode(LoginSendSmsCodeRequest request)
        {
            request.apiVer = "100";
            request.requestType = "3";
            request.traceNo = Guid.NewGuid().ToString("N");

            // Like the other reset calls, this one sends the caller's request with only the shared
            // fields overwritten.
            var result = await HttpClientRequest.RequestAsync<SaasResponseBase>(System.Net.Http.HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.ServerLoginAddress, "/saas/sendSmsCode"), JsonConvert.SerializeObject(request));
            return result;
        }

        /// <summary>
        /// 查询修改密码权限
        /// </summary>
        /// <param name="headers">请求头</param>
        /// <returns>响应信息</returns>
        public async Task<SaasResponseBase<LoginFindAuthListData>> LoginFindAuthList(Dictionary<string, string> headers)
        {
            // This method creates its own request object, so callers supply only the session
            // headers.
            var request = new LoginResetFindAuthListRequest();
            request.apiVer = "100";
            request.requestType = "3";
            request.traceNo = Guid.NewGuid().ToString("N");

            var result = await HttpClientRequest.RequestAsync<SaasResponseBase<LoginFindAuthListData>>(System.Net.Http.HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.ServerLoginAddress, "/saas/findAuthList"), JsonConvert.SerializeObject(request), headers);
            return result;
        }
        /// <summary>
        /// 查询权限列表
        /// </summary>
        /// <param name="headers"></param>
        /// <returns></returns>
        public async Task<SaasResponseBase<PermissionListData>> GetPermissionList(Dictionary<string, string> headers)
        {
            // Any exception from the send or the deserialization is caught below, and the method
            // then returns null instead of throwing.
            try
            {
                var request = new LoginResetFindAuthListRequest();
                // This call uses API version "130", unlike the "100" used by the other requests of
                // the same type.
                request.apiVer = "130";
                request.requestType = "3";
                request.traceNo = Guid.NewGuid().ToString("N");

                var url = UrlHelper.CreateUrl(ApplicationConfig.ServerLoginAddress, "/saas/permissionList");
                var response = await MiveDorHttpClient.SendAsync(System.Net.Http.HttpMethod.Post, url, JsonConvert.SerializeObject(request), headers);

                return response.GetObject<SaasResponseBase<PermissionListData>>();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"【订单】收款方式列表异常");
                // Callers must check for null, which stands for any failure caught above.
                return null;
            }
        }

        /// <summary>
        ///  修改密码
        /// </summary>
        /// <param name="request">请求信息</param>
        /// <returns>响应信息</returns>
        public async Task<SaasResponseBase> LoginUpdatepwd(LoginUpdatepwdRequest request, Dictionary<string, string> headers)
        {
            // The headers carry the current session, since changing a password requires a
            // signed-in user.
            request.apiVer = "100";
            request.requestType = "3";
            request.traceNo = Guid.NewGuid().ToString("N");

            var result = await HttpClientRequest.RequestAsync<SaasResponseBase>(System.Net.Http.HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.ServerLoginAddress, "/saas/updatepwd"), JsonConvert.SerializeObject(request), headers);
            return result;
        }

        /// <summary>
        /// 权限快速校验
        /// </summary>
        /// <param name="request">请求信息</param>
        /// <returns>响应信息</returns>
        public async Task<SaasProductResponseBase<MerchantAccessResultData>> MerchantAccessQuery(MerchantAccessRequest request = null)
        {
            // The request is serialized with the ToJson extension and posted to the open merchant
            // access path without headers.
            var result = await HttpClientRequest.RequestAsync<SaasProductResponseBase<MerchantAccessResultData>>(System.Net.Http.HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.ServerLoginAddress, "/open/merchant/access"), request.ToJson());
            return result;
        }
        /// <summary>
        /// 发送短信
        /// </summary>
        /// <returns></returns>
        public async Task<SaasProductResponseBase> SendSMS(string Id)
        {
            try
            {
                // Id is appended as the last path segment, for example
                // "/open/merchant/sendVerifyCode/42" when Id is "42".
                var vUrl = UrlHelper.CreateUrl(ApplicationConfig.ServerLoginAddress, "/open/merchant/sendVerifyCode" + $"/{Id}");
                // The request is a GET with an empty body. The typed response is returned through
                // the non-generic SaasProductResponseBase result type.
                var result = await HttpClientRequest.RequestAsync<SaasProductResponseBase<MerchantAccessResultData>>(System.Net.Http.HttpMethod.Get, vUrl, string.Empty);
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "发送短信失败");
            }

            // Reached only after an exception is caught and logged, so null means the send failed.
            return null;
        }
        #region 绑定商家登录

        /// <summary>
        /// 绑定商家
        /// </summary>
        /// <param name="merchant">请求信息</param>
        /// <returns>响应信息</returns>
        public async Task<SaasProductResponseBase<string>> BindMerchant(BindingMerchant merchant)
        {
            // Global.UserInfo and its user_info are dereferenced without null checks, so a user
            // must be signed in before this method is called.
            merchant.StoreId = Global.UserInfo.user_info.storeId;
            merchant.TenantId =  Global.UserInfo.user_info.tenantId;

            var dic = new Dictionary<string,string>();
            // The body is a flat dictionary of snake_case keys, with the merchant object nested as
            // a JSON string under "data".
            dic.Add("api_ver", "100");
            dic.Add("data", merchant.ToJson());
            dic.Add("pos_no", Global.UserInfo.user_info.posNo);
            dic.Add("sign_type", "4");
            // terminal_no is filled with the tenant id copied onto the merchant just above.
            dic.Add("terminal_no", merchant.TenantId.ToString());
            dic.Add("trace_no", Guid.NewGuid().ToString("N"));
            dic.Add("user_id", Global.UserInfo.userId);
            // The MD5 signature is computed over the seven entries added so far, keyed with the
            // POS token. key_sign is added last, so it is not itself signed; any entry added after
            // this line would be sent unsigned.
            dic.Add("key_sign", Md5Util.Md5Encryption(dic, PosInfo.PosToken));
            // The dictionary, signature included, is serialized as one JSON object and posted as
            // the body.
            var param = JsonConvert.SerializeObject(dic);
            var result = await HttpClientRequest.RequestAsync<SaasProductResponseBase<string>>(System.Net.Http.HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.ServerLoginAddress, "/open/merchant/bind"), param);
            return result;
        }
        #endregion
    }
}
