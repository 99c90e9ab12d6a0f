/*
 * TotalPrice is 1 and UnitPrice is 2, so Discount implicitly takes 3.
 */
namespace HardwareDevice.Common.Enums
{
    public enum PriceType
    {
        TotalPrice = 1,
        UnitPrice = 2,
        Discount
    }
}
