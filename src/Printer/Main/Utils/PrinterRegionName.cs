/*
 * Holds one constant whose string value equals its own name, via nameof.
 */
namespace Printer.Main.Utils;

public static class PrinterRegionName
{
    public const string PrinterMainRegion = nameof(PrinterMainRegion);
}
