/*
 * Keys the member pages use to put values into navigation parameters and to read them back.
 * Callers must use exactly these spellings.
 */
namespace Member.Main.Extensions
{
    /// <summary>
    /// 会员页面的导航参数名（与调用方传入的键一致）
    /// </summary>
    public static class MemberNavigationParam
    {
        public const string Record = "Record";
        public const string ManualType = "ManualType";
        public const string SuccessEvent = "SuccessEvent";
        public const string MemberDetail = "MemberDetail";
        public const string ReceivableMoney = "ReceivableMoney";
        public const string Action = "Action";
    }
}
