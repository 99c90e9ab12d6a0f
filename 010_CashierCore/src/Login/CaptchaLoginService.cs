using Cashier.Core.Interface;
using Cashier.Model.Login;

namespace Cashier.Core.Login
{
    /// <summary>
    /// 验证码登录服务，实现 ILogin 接口
    /// </summary>
    public partial class CaptchaLoginService : ILogin
    {
    }
}
