using Cashier.Core.Interface;
using Cashier.Model.Login;

namespace Cashier.Core.Login
{
    /// <summary>
    /// 二维码登录服务，实现 ILogin 接口
    /// </summary>
    public partial class QRCodeLoginService : ILogin
    {
        /// <summary>
        /// This login way holds no credentials of its own, so it never starts.
        /// </summary>
        public bool CanStartLogin()
        {
            return false;
        }

        public Task<LoginResult> AttemptLoginAsync()
        {
            throw new NotSupportedException("此登录方式不可用");
        }
    }
}
