/*
 * Maps a server error code into ErrorCode by prefixing "99", so 800 becomes 99800
 * (MemberBalanceNotEnough); a value not defined in ErrorCode gives SystemError.
 */
using System;

namespace Cashier.Infrastructure.ExceptionHandling
{
    public static class ServerApiCodes
    {
        private const string LocalCodePrefix = "99";

        public const int MemberBalanceNotEnough = 800;

        public static ErrorCode MapToLocal(int serverCode)
        {
            var localCode = (LocalCodePrefix + serverCode).ToIntEx();
            if (!Enum.IsDefined(typeof(ErrorCode), localCode))
            {
                return ErrorCode.SystemError;
            }

            return (ErrorCode)localCode;
        }
    }
}
