/*
 * Holds a success flag and an error message for the outcome of an operation, and is built through
 * static factory methods. Every failure factory funnels into Failed(string). The exception
 * overload takes its message from ExceptionHandler.GetFriendlyMessage.
 */
using Cashier.Infrastructure.ExceptionHandling;
using System;

namespace Cashier.Infrastructure.Invocation
{
    /// <summary>
    /// 用于业务层操作结果的返回
    /// </summary>
    public class BoolResult
    {
        /// <summary>
        /// 获取或设置是否操作成功
        /// </summary>
        public bool Success { set; get; }
        /// <summary>
        /// 获取或设置错误提示消息
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// 创建成功的操作结果
        /// </summary>
        /// <returns></returns>
        public static BoolResult SuccessResult()
        {
            // A success result leaves ErrorMessage null.
            return new BoolResult
            {
                Success = true
            };
        }

        /// <summary>
        /// 创建一个失败的操作结果
        /// </summary>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public static BoolResult Failed(string errorMessage)
        {
            return new BoolResult
            {
                Success = false,
                ErrorMessage = errorMessage
            };
        }

        /// <summary>
        /// A failure with a fixed generic message, for callers that have no specific text to give.
        /// </summary>
        public static BoolResult FailedDefault()
        {
            return Failed("错误");
        }

        /// <summary>
        /// 创建一个失败的操作结果
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static BoolResult Failed(Exception ex)
        {
            return Failed(ExceptionHandler.GetFriendlyMessage(ex));
        }
    }
}
