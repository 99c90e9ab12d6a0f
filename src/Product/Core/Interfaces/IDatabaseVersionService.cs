/*
 * Contract with a single parameterless PrepareDb call that returns nothing.
 */
namespace Product.Core.Interfaces
{
    public interface IDatabaseVersionService
    {
        void PrepareDb();
    }
}
