/*
 * Six members numbered 0 to 5, with None as the zero default.
 */
namespace Printer.Template.Enums;

public enum DataType
{
    None,
    Simple,
    List,
    Bitmap,
    Text,
    BarCode
}
