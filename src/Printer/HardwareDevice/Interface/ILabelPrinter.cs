/*
 * Label drawing hooks: set up with paper width and data, bracket each label with begin and end,
 * and draw text, barcodes and bitmaps at x, y positions.
 */
namespace Printer.HardwareDevice.Interface
{
    public interface ILabelPrinter
    {
        void InitDevice<T>(int paperWidth, T printData);

        void OnEachLabelBegin<T>(T label);

        void OnEachLabelEnd<T>(T label);

        void PrintText<T>(T item, int x, int y, int offsetDotsX);

        void PrintBarcode<T>(T item, int x, int y);

        void PrintBitmap<T>(T item, int x, int y);
    }
}
