/*
 * Kinds of hardware handled; None is 0 and is the default.
 */
namespace HardwareDevice.Enums
{
    public enum HardwareType
    {
        None,
        ReceiptPrinter,
        LabelPrinter,
        BarCodeScale,
        WeighScale,
        CashBox
    }
}
