namespace Cashier.Infrastructure.Enums
{
    /// <summary>
    /// 入网校验的业务类型，即 IOperationCheck.AccessCheck 的 opType（1 商户入网，2 会员入网）
    /// </summary>
    public static class EnumBusinessRightType
    {
        /// <summary>
        /// 会员业务
        /// </summary>
        public const int CMPT = 2;
    }
}
