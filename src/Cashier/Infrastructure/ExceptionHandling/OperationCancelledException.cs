/*
 * Exception signalling a cancelled operation with a MiveDorErrorCode; every constructor chains to
 * the two-argument one, and the parameterless form uses OperationCancel.
 */
using Cashier.Common.Extens;
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using uPLibrary.Networking.M2Mqtt.Exceptions;

namespace Cashier.Infrastructure.ExceptionHandling
{
    /// <summary>
    /// It derives from Exception rather than ServiceException, so ExceptionHandler.Handle logs it
    /// at error level.
    /// </summary>
    public class OperationCancelledException : Exception
    {
        // errorCode 必须是有多语言配置的
        public MiveDorErrorCode ErrorCode { get; set; }

        /// <summary>
        /// The message is the code's description.
        /// </summary>
        public OperationCancelledException(MiveDorErrorCode errorCode, Exception innerException) : base(errorCode.GetDescription(), innerException)
        {
            this.ErrorCode = errorCode;
        }

        public OperationCancelledException(MiveDorErrorCode errorCode) : this(errorCode, null)
        {
        }

        public OperationCancelledException() : this(MiveDorErrorCode.OperationCancel)
        {
        }
    }
}
