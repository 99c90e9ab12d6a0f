/*
 * Exception that carries a HardwareErrorCode. Constructors without a code chain to the (message,
 * inner) one, which sets ErrorCode to UnSupport. Constructors with a code store it, taking the
 * message either from the caller or from the code's GetDesc text.
 */
using HardwareDevice.Extens;
using HardwareDevice.Common.Enums;
using System;

namespace HardwareDevice.Common.Exceptions
{
    public class HardWareException : Exception
    {
        public HardwareErrorCode ErrorCode { get; set; }

        // 1. 空参（必须实现）
        public HardWareException() : this(null, null) { }

        // 2. 单 message
        public HardWareException(string message) : this(message, null) { }

        // 3. message + innerException（核心构造函数）
        public HardWareException(string message, Exception innerException)
            : base(message, innerException)
        {
            // 可选：初始化默认值（如果业务需要标识异常来源）
            this.ErrorCode = HardwareErrorCode.UnSupport;
        }

        // 4. 单 errorCode（补充）
        public HardWareException(HardwareErrorCode errorCode) : this(errorCode, (Exception)null) { }

        // 5. errorCode + message（补充）
        public HardWareException(HardwareErrorCode errorCode, string message) : this(errorCode, message, null) { }
        /// <summary>
        /// The message comes from errorCode.GetDesc(). The code-only constructor casts null to
        /// Exception so that it binds here and not to the (code, string) overload.
        /// </summary>
        public HardWareException(HardwareErrorCode errorCode, Exception innerException)
            : base(errorCode.GetDesc(), innerException)
        {
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// The caller's message is used as given; ErrorCode is set directly rather than defaulting
        /// to UnSupport.
        /// </summary>
        public HardWareException(HardwareErrorCode errorCode, string message, Exception innerException)
            : base(message, innerException)
        {
            this.ErrorCode = errorCode;
        }
    }
}
