/*
 * Holds barcode reading settings with defaults: identification "7", two decimals for amount,
 * weight, counted-goods weight and price, and BarCodeType left at the enum's zero value.
 */
using HardwareDevice.Common.Enums;

namespace Cashier.Model.Barcode
{
    public class BarCodeConfig
    {
       public string BarCodeIdentification { get; set; } = "7";

       public int BarCodeAmountAccuracy { get; set; } = 2;

       public int BarCodeWeightAccuracy { get; set; } = 2;

       public int CountGoodsBarCodeWeightAccuracy { get; set; } = 2;

       public int PriceAccuracy { get; set; } = 2;

       public BarCodeType BarCodeType { get; set; }
    }
}
