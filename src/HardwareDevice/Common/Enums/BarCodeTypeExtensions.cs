/*
 * Classifies barcode types by digit count. Each check compares against exactly two enum members,
 * so any other type, including members added later, yields false from both.
 */
namespace HardwareDevice.Common.Enums
{
    /// <summary>
    /// 条码类型的位数
    /// </summary>
    public static class BarCodeTypeExtensions
    {
        public static bool Is18Digit(this BarCodeType type)
        {
            return type == BarCodeType.EAN18_WEIGHT_PRICE || type == BarCodeType.EAN18_PRICE_WEIGHT;
        }

        public static bool Is13Digit(this BarCodeType type)
        {
            return type == BarCodeType.EAN13_WEIGHT || type == BarCodeType.EAN13_PRICE;
        }
    }
}
