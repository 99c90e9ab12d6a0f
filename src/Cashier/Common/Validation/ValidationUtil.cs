using Cashier.Common.ExceptionHandling;

namespace Cashier.Common.Validation
{
    /// <summary>
    /// 参数校验：不满足时抛出带提示文字的 ValidationException
    /// </summary>
    public static class ValidationUtil
    {
        public static void RequireNotNull(object value, string message)
        {
            if (value == null)
            {
                throw new ValidationException(message);
            }
        }

        public static void RequireNotEmpty(string value, string message)
        {
            // Null and "" both fail, but a whitespace-only string passes.
            if (string.IsNullOrEmpty(value))
            {
                throw new ValidationException(message);
            }
        }
    }
}
