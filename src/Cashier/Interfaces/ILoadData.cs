/*
 * Single parameterless hook for loading data in advance, with no result.
 */
namespace Cashier.Interfaces
{
    public interface ILoadData
    {
        void PreLoadData();
    }
}
