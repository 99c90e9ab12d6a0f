using Cashier.Model.Login;
using System.Threading.Tasks;

namespace Cashier.Core.Interface
{
    /// <summary>
    /// 登录接口
    /// </summary>
    public interface ILogin
    {
        /// <summary>
        /// 异步尝试进行登录
        /// </summary>
        /// <returns>登录结果</returns>
        Task<LoginResult> AttemptLoginAsync();

        /// <summary>
        /// 检查当前登录方式是否可用
        /// </summary>
        /// <returns>如果登录可用返回 true，否则返回 false</returns>
        bool CanStartLogin();
    }
}
