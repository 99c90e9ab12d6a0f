/*
 * A flat result with an error code and message; Success is true only when the code equals
 * ErrorCode.Success.
 */
using Cashier.Infrastructure.ExceptionHandling;

namespace Cashier.Model.Common
{
    /// <summary>
    /// 通用返回结果,和系统统一的接口返回平行
    /// </summary>
    public class FlatApiResult
    {
        public virtual bool Success => ErrorCode == ErrorCode.Success;
        public ErrorCode ErrorCode { get; set; }

        public string ErrorMessage { get; set; }
    }
}
