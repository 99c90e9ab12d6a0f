/*
 * ServiceException whose code ends as PayApiFailed in both constructors: the base chain first
 * assigns SystemError, and this constructor then overwrites it.
 */
using Cashier.Common.Extens;
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using uPLibrary.Networking.M2Mqtt.Exceptions;

namespace Cashier.Infrastructure.ExceptionHandling
{
    [Serializable]
    public class PayApiFailedExceptiion : ServiceException
    {
        public PayApiFailedExceptiion()
            : this(null)
        {
        }

        public PayApiFailedExceptiion(string message)
            : base(message)
        {
            this.ErrorCode = ErrorCode.PayApiFailed;
        }
    }
}
