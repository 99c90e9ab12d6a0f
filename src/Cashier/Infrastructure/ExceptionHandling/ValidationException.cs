/*
 * ServiceException subtype for validation failures; all three constructors leave ErrorCode at
 * SystemError, and Handle logs it as a warning.
 */
using System;

namespace Cashier.Infrastructure.ExceptionHandling
{
    [Serializable]
    public class ValidationException : ServiceException
    {
        public ValidationException()
        {
        }

        public ValidationException(string message)
            : base(message)
        {
        }

        public ValidationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
