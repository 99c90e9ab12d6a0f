/*
 * Seven row formats numbered by position; None holds zero, so it is the default.
 */
namespace Printer.Template.Enums;

public enum RowFormat
{
   None,
   Line,
   Column,
   Grid,
   Barcode,
   QRCode,
   Bitmap
}
