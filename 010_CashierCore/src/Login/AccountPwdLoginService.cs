using Cashier.Core.Interface;
using Cashier.Model.Login;

namespace Cashier.Core.Login
{
    /// <summary>
    /// 账号密码登录服务，实现 ILogin 接口
    /// </summary>
    public partial class AccountPwdLoginService : ILogin
    {
    }
}
