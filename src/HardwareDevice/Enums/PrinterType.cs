/*
 * Printer categories: label printers first (0), then receipt and document printers.
 */
namespace HardwareDevice.Enums
{
    public enum PrinterType
    {
        LabelPrinter,
        ReceiptPrinter,
        DocumentPrinter
    }
}
