namespace Cashier.Common.Model;

/// <summary>
/// 最后一次登录信息，以 JSON 保存在本地配置 "LastLoginInfo" 中
/// </summary>
public class LoginResultModel
{
}
