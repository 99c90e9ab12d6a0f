/*
 * Extension methods that turn a bool into 1/0, or into the Chinese display words for
 * success/failure and yes/no.
 */
namespace Cashier.Common.Share
{
    public static class BoolExtensions
    {
        public static int ToBoolInt(this bool value)
        {
            return value ? 1 : 0;
        }

        public static string ToSuccessOrFailed(this bool value)
        {
            return value ? "成功" : "失败";
        }

        public static string ToYesNo(this bool value)
        {
            return value ? "是" : "否";
        }
    }
}
