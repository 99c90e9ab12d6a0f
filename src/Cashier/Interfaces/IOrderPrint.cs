/*
 * Prints an existing order again, found by its numeric id.
 */
namespace Cashier.Interfaces
{
    public interface IOrderPrint
    {
        void AgainPrint(long Id);
    }
}
