namespace Cashier.Common.Model;

/// <summary>
/// 查询修改密码权限（/saas/findAuthList）返回数据
/// </summary>
public class LoginFindAuthListData
{
}
