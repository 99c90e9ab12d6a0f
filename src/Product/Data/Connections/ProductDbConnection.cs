/*
 * Declares an internal class in the connections namespace that has no members.
 */
namespace Product.Data.Connections
{
    internal class ProductDbConnection
    {
    }
}
