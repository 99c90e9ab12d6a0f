/*
 * Price kinds with two implicit values: Original = 0 and Promotion = 1.
 */
namespace Cashier.Model.Enums
{
    public enum OutlinePriceType
    {
        Original,
        Promotion,
    }
}
