/*
 * Holds one printable unit: its row format, text built up in a StringBuilder, a bitmap file path,
 * and alignment and font.
 */
using System.Text;
using Cashier.Common.Enums;

namespace Cashier.Common.Print
{
    public class PrintContent
    {
        public RowFormat Format { get; set; }
        public StringBuilder Content { get; set; }
        public string BitmapFile { get; set; }
        public AlignStyle AlignStyle { get; set; }
        public FontStyle FontStyle { get; set; }
    }
}
