/*
 * Application exception carrying an ErrorCode, which ExceptionHandler treats as an expected
 * failure and logs as a warning. Constructors without a code set SystemError. Those given a code
 * but no message take the message from the code's description.
 */
using Cashier.Common.Extens;
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using uPLibrary.Networking.M2Mqtt.Exceptions;

namespace Cashier.Infrastructure.ExceptionHandling
{
    [Serializable]
    public class ServiceException : Exception
    {
        public ErrorCode ErrorCode { get; set; }

        public ServiceException() : this(null)
        {
        }

        public ServiceException(string message) : this(message, null)
        {
        }

        public ServiceException(string message, Exception innerException)
            : base(message, innerException)
        {
            this.ErrorCode = ErrorCode.SystemError;
        }

        /// <summary>
        /// The cast to Exception selects the (ErrorCode, Exception) overload, so the message comes
        /// from the description rather than from a null string.
        /// </summary>
        public ServiceException(ErrorCode errorCode) : this(errorCode, (Exception)null)
        {
        }

        public ServiceException(ErrorCode errorCode, string message) : this(errorCode, message, null)
        {
        }

        public ServiceException(ErrorCode errorCode, Exception innerException) : base(errorCode.GetDescription(), innerException)
        {
            this.ErrorCode = errorCode;
        }

        public ServiceException(ErrorCode errorCode, string message, Exception innerException)
            : base(message, innerException)
        {
            this.ErrorCode = errorCode;
        }
    }
}
