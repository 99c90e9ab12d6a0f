using Cashier.Common.ExceptionHandling;
using System;

namespace Cashier.Common.Validation
{
    /// <summary>
    /// Guards for arguments and business rules: each throws a ValidationException with the given
    /// message when its condition fails. A message factory is called only then.
    /// </summary>
    public static class Assert
    {
        public static void True(bool condition, string message)
        {
            if (!condition) throw new ValidationException(message);
        }

        public static void True(bool condition, Func<string> message)
        {
            if (!condition) throw new ValidationException(message());
        }

        public static void NotNull(object value, string message) => True(value != null, message);

        /// <summary>
        /// Checks only when throwIfNull is true; otherwise a null value passes.
        /// </summary>
        public static void NotNull(bool throwIfNull, object value, Func<string> message)
        {
            if (throwIfNull) True(value != null, message);
        }

        public static void NotNullAndEmpty(string value, string message) => True(!string.IsNullOrEmpty(value), message);

        public static void NotNullAndEmpty(string value, Func<string> message) => True(!string.IsNullOrEmpty(value), message);

        public static void GreaterThanZero(decimal value, string message) => True(value > 0, message);
    }
}
