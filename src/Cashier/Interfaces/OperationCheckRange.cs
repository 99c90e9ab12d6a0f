namespace Cashier.Interfaces;

/// <summary>
/// IOperationCheck.ActivetionCheck 的 opType 取值
/// </summary>
public static class OperationCheckRange
{
    /// <summary>
    /// 所有业务：线上线下都校验，未激活时不允许关掉激活界面（同 opType 0）
    /// </summary>
    public const int All = 0;
}
