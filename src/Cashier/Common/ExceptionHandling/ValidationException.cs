/*
 * An exception type for validation failures, with the three standard constructors that pass the
 * message and inner exception to Exception.
 */
namespace Cashier.Common.ExceptionHandling
{
    using System;

    /// <summary>
    /// Marked serializable but declares no serialization constructor. Only the base Exception state
    /// is involved.
    /// </summary>
    [Serializable]
    public class ValidationException : Exception
    {
        // Constructors
        public ValidationException()
        {
        }

        public ValidationException(string message) : base(message)
        {
        }

        public ValidationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
