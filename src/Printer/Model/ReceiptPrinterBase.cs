/*
 * Adds receipt paper settings to the shared printer model: a line count defaulting to 4, a width
 * defaulting to 58 mm, and a cut way left at its enum default.
 */
using Printer.Model.Enums;

namespace Printer.Model;

public class ReceiptPrinterBase : PrinterBaseModel
{
    /// <summary>
    /// Every receipt printer subclass starts from these defaults unless its constructor or a caller
    /// changes them.
    /// </summary>
    private int paperLines = 4;
    private PaperWidth paperWidth = PaperWidth.Width58mm;
    private CutWay cutWay;


    public int PaperLines
    {
        get => paperLines;
        set
        {
            if (paperLines == value) return;
            paperLines = value;
            OnPropertyChanged();
        }
    }

    public PaperWidth PaperWidth
    {
        get => paperWidth;
        set
        {
            if (paperWidth == value) return;
            paperWidth = value;
            OnPropertyChanged();
        }
    }

    public CutWay CutWay
    {
        get => cutWay;
        set
        {
            if (cutWay == value) return;
            cutWay = value;
            OnPropertyChanged();
        }
    }
}
