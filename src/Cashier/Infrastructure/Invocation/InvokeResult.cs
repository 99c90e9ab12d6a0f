/*
 * A generic operation result holding an ErrorCode, a message and data; Success is computed from
 * the code rather than stored. ObjectResult is the object-typed form that InvocationHelper hands
 * to completion callbacks. It redeclares Ok and Failed so they return ObjectResult rather than the
 * base type.
 */
using Cashier.Infrastructure.ExceptionHandling;

namespace Cashier.Infrastructure.Invocation
{
    public class InvokeResult<T>
    {
        /// <summary>
        /// 获取是否操作成功
        /// </summary>
        public bool Success
        {
            get
            {
                // Success is true only for ErrorCode.Success, so changing ErrorCode is the only
                // way to change it.
                return this.ErrorCode == ErrorCode.Success;
            }
        }
        /// <summary>
        /// 获取或设置返回结果码
        /// </summary>
        public ErrorCode ErrorCode { get; set; } = ErrorCode.SystemError;

        /// <summary>
        /// 获取或设置错误提示消息
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// 返回结果泛型对象
        /// </summary>
        public T Data { get; set; }

        public void SetSuccess()
        {
            this.ErrorCode = ErrorCode.Success;
        }
        public void SetCommonError()
        {
            this.ErrorCode = ErrorCode.SystemError;
        }

        /// <summary>
        /// 创建一个成功状态的操作结果
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static InvokeResult<T> Ok(T data)
        {
            var status = new InvokeResult<T>
            {
                ErrorCode = ErrorCode.Success,
                Data = data,
            };
            return status;
        }

        /// <summary>
        /// 创建一个失败的操作结果
        /// </summary>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public static InvokeResult<T> Failed(string errorMessage)
        {
            var status = new InvokeResult<T>
            {
                ErrorCode = ErrorCode.SystemError,
                ErrorMessage = errorMessage,
            };
            return status;
        }

        /// <summary>
        /// 创建一个结果为指定错误码和消息的调用状态
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public static InvokeResult<T> FromCodeMessage(ErrorCode errorCode, string errorMessage = null)
        {
            // A null or empty message falls back to the code's description from GetDescription.
            // For example, FromCodeMessage(ErrorCode.Success) carries the description of Success
            // as its message.
            var status = new InvokeResult<T>
            {
                ErrorCode = errorCode,
                ErrorMessage = errorMessage.IsNotNullAndEmpty() ? errorMessage : errorCode.GetDescription(),
            };
            return status;
        }

        /// <summary>
        /// Maps true to Success and false to SystemError, with the same message fallback as
        /// FromCodeMessage.
        /// </summary>
        public static InvokeResult<T> FromSuccessOrNot(bool success, string errorMessage = null)
        {
            return FromCodeMessage(success ? ErrorCode.Success : ErrorCode.SystemError, errorMessage);
        }
    }

    public class ObjectResult : InvokeResult<object>
    {
        /// <summary>
        /// 创建一个成功状态的操作结果
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public new static ObjectResult Ok(object data = null)
        {
            // The new modifier hides the base factory, so ObjectResult.Ok returns an ObjectResult.
            // data defaults to null for results that carry no payload.
            var status = new ObjectResult
            {
                ErrorCode = ErrorCode.Success,
                Data = data,
            };
            return status;
        }

        /// <summary>
        /// 创建一个失败的操作结果
        /// </summary>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public new static ObjectResult Failed(string errorMessage)
        {
            var status = new ObjectResult
            {
                ErrorCode = ErrorCode.SystemError,
                ErrorMessage = errorMessage,
            };
            return status;
        }
    }
}
