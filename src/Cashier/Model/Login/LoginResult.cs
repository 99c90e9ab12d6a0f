namespace Cashier.Model.Login;

/// <summary>
/// 登录结果
/// </summary>
public class LoginResult
{
}
