/*
 * Weight unit labels as string constants, from kilogram and jin down to 500 g and 50 g units.
 */
namespace Cashier.Infrastructure.Global
{
    public static class WeightUnits
    {
        public const string Kilo = "kg";
        public const string Jin = "斤";
        public const string ShiJin = "市斤";
        public const string Unit500g = "500g";
        public const string Unit50g = "50g";
    }
}
