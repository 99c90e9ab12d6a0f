/*
 * Lets whoever handles order completion close its view, with no arguments.
 */
namespace Cashier.Interfaces
{
    public interface IOrderCompletionManager
    {
        void CloseView();
    }
}
