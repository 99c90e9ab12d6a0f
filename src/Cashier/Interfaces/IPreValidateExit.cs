/*
 * Answers with a bool whether exiting may go ahead.
 */
namespace Cashier.Interfaces
{
    public interface IPreValidateExit
    {
        bool ValidateExit();
    }
}
