/*
 * Exception that passes only a message string to its base Exception.
 */
namespace Cashier.Common.Http.Excep
{
    public class NotFoundException : Exception
    {
        public NotFoundException(string message) : base(message)
        {
        }
    }
}
