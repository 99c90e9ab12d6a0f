/*
 * Constant aliases for the TLS 1.1 and TLS 1.2 SecurityProtocolType values; that enum is a flags
 * type, so both can be OR-ed together.
 */
using System.Net;
using Cashier.Common.Enums;
using Cashier.Infrastructure.Http.RequestEnums;

namespace Cashier.Infrastructure.Http
{
    public static class HttpConstants
    {
        /// <summary>
        /// tls1.1的加密协议
        /// </summary>
        public const SecurityProtocolType Tlsv11 = SecurityProtocolType.Tls11;

        /// <summary>
        /// tls1.2的加密协议
        /// </summary>
        public const SecurityProtocolType Tlsv12 = SecurityProtocolType.Tls12;
    }
}
