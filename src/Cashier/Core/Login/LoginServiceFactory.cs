/*
 * Maps a LoginType to a new ILogin object, building a fresh instance on each call so callers share
 * nothing. The shown services all report false from CanStartLogin and throw from
 * AttemptLoginAsync.
 */
using Cashier.Core.Interface;
using Cashier.Model.Enums;

namespace Cashier.Core.Login
{
    /// <summary>
    /// 登录服务工厂类，用于创建不同类型的登录服务对象
    /// </summary>
    public class LoginServiceFactory
    {
        /// <summary>
        /// 根据登录类型创建相应的登录服务对象
        /// </summary>
        /// <param name="type">登录类型</param>
        /// <returns>相应类型的登录服务对象</returns>
        public static ILogin CreateLoginService(LoginType type)
        {
            // 根据不同的登录类型创建相应的登录服务对象
            switch (type)
            {
                case LoginType.AccountPwd:
                    return new AccountPwdLoginService(); // 账号密码登录服务
                case LoginType.QRCode:
                    return new QRCodeLoginService(); // 二维码登录服务
                case LoginType.Captcha:
                    return new CaptchaLoginService(); // 验证码登录服务
                // An integer cast such as (LoginType)99 also lands here, because C# enums accept
                // any value of their underlying type.
                default:
                    return new AccountPwdLoginService(); // 默认返回账号密码登录服务
            }
        }
    }
}
