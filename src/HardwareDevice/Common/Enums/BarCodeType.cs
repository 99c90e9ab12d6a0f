/*
 * Barcode layout identifiers; the first four have explicit values 1 to 4.
 */
namespace HardwareDevice.Common.Enums
{
    public enum BarCodeType
    {
        EAN18_WEIGHT_PRICE = 1,
        EAN18_PRICE_WEIGHT = 2,
        EAN13_WEIGHT = 3,
        EAN13_PRICE = 4,
        /// <summary>
        /// Takes 5 implicitly, and WEIGHT_PRODUCT_CODE takes 6.
        /// </summary>
        BarCode20,
        WEIGHT_PRODUCT_CODE
    }
}
