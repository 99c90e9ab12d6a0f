namespace Cashier.Common.Enums
{
    /// <summary>
    /// IOperationCheck.AccessCheck 的 opType：1 商户入网，2 会员备案
    /// </summary>
    public static class ObjectBusinessId
    {
        /// <summary>
        /// 会员备案（打开会员入网页面）
        /// </summary>
        public const int 备案 = 2;
    }
}
