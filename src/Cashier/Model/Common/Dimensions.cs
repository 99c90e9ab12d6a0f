/*
 * String keys for grouping dimensions; each const equals its own name through nameof, e.g. Brand
 * is "Brand".
 */
namespace Cashier.Model.Common;

public static class Dimensions
{
    public const string Category = nameof(Category);

    public const string Brand = nameof(Brand);

    public const string Supplier = nameof(Supplier);
}
