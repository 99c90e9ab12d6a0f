/*
 * Single parameterless hook that adds an offline order and returns nothing.
 */
namespace Cashier.Interfaces
{
    public interface IOfflineOrder
    {
        void AddOfflineOrder();
    }
}
