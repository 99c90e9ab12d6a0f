/*
 * Carries one print job's byte Data, PrintContent text, PrintFrequency and paper width and height,
 * with no behaviour.
 */
using System.Collections.Generic;

namespace Printer.Main.Models.Printer;

public class PrinterSendContext
{
    public List<byte> Data { get; set; }

    public string PrintContent { get; set; }

    public int PrintFrequency { get; set; }

    public int PaperWidth { get; set; }

    public int PaperHeight { get; set; }
}
