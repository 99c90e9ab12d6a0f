using Cashier.Common.Model;
using Cashier.Infrastructure.Http.Request;
using Cashier.Infrastructure.Model;
using Cashier.Infrastructure.Model.Login;
using Cashier.Model.RequestParam.Login;

namespace Cashier.Service.Interface
{
    /// <summary>
    /// 登录接口
    /// </summary>
    public interface ILoginService : IService
    {
        /// <summary>
        /// 获取实名认证的验证码--登录准备
        /// </summary>
        /// <param name="login">登录的参数</param>
        /// <returns></returns>
        Task<SaasResponseBase<UserInfo>> Login(LoginRequest login);

        /// <summary>
        /// /账号登录和验证身份--登录确认接口
        /// </summary>
        /// <param name="login">登录确认的参数</param>
        /// <param name="headers">请求的头部</param>
        /// <returns></returns>
        Task<SaasResponseBase<LoginConfirmResultData>> LoginConfirm(LoginConfirmRequest login, Dictionary<string, string> headers);

        /// <summary>
        /// 退出登录
        /// </summary>
        /// <param name="headers">请求的头部</param>
        /// <returns></returns>
        Task<SaasResponseBase> LoginOut(Dictionary<string, string> headers);

        /// <summary>
        /// 发送短信验证码
        /// </summary>
        /// <param name="request">查询条件</param>
        /// <returns></returns>
        Task<SaasResponseBase> LoginSendSmsCode(LoginSendSmsCodeRequest request);

        /// <summary>
        /// 获取身份验证码
        /// </summary>
        /// <param name="request">查询条件</param>
        /// <returns></returns>
        Task<SaasResponseBase<LoginResetpwdAuthCodeData>> LoginResetpwdAuthCode(LoginResetpwdAuthCodeRequest request);

        /// <summary>
        /// 重置密码
        /// </summary>
        /// <param name="request">查询条件</param>
        /// <returns></returns>
        Task<SaasResponseBase> LoginResetpwd(LoginResetpwdRequest request);

        /// <summary>
        /// 刷新jwt（收银机核心用java接口）
        /// </summary>
        /// <returns></returns>
        Task<SaasResponseBase<string>> LoginRefreshJwt(Dictionary<string, string> headers);

        /// <summary>
        /// 刷新jwt（前端vue用dotnet接口）
        /// </summary>
        /// <param name="headers"></param>
        /// <returns></returns>
        Task<SaasResponseBase<string>> RefreshFcJwt(Dictionary<string, string> headers);

        /// <summary>
        /// 收银机获取认证列表
        /// </summary>
        /// <returns></returns>
        Task<SaasResponseBase<LoginFindAuthListData>> LoginFindAuthList(Dictionary<string, string> headers);

        /// <summary>
        /// 收银机获取权限列表
        /// </summary>
        /// <returns></returns>
        Task<SaasResponseBase<PermissionListData>> GetPermissionList(Dictionary<string, string> headers);

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="request">查询条件</param>
        /// <returns></returns>
        Task<SaasResponseBase> LoginUpdatepwd(LoginUpdatepwdRequest request, Dictionary<string, string> headers);

        /// <summary>
        /// 访问账号查询
        /// </summary>
        /// <returns></returns>
        Task<SaasProductResponseBase<MerchantAccessResultData>> MerchantAccessQuery(MerchantAccessRequest request = null);
        /// <summary>
        /// 发送短信验证码
        /// </summary>
        /// <param name="Id">短信id</param>
        /// <returns></returns>
        Task<SaasProductResponseBase> SendSMS(string Id);
        /// <summary>
        /// 绑定商户
        /// </summary>
        /// <param name="merchant"></param>
        /// <returns></returns>
        Task<SaasProductResponseBase<string>> BindMerchant(BindingMerchant merchant);
    }
}
