/*
 * Models a serial-port receipt printer with Type 1 and ConnetType.Com, so PrintConnectType yields
 * 1. COM holds the port name and RateBit the rate.
 */
using System;
using Printer.Model.Enums;
using Strings = Shared.Language.Strings.Strings;

namespace Printer.Model;
    
public class COMReceiptPrinter : ReceiptPrinterBase
{
    public COMReceiptPrinter(string com, int rateBit)
    {
        Type = 1;
        Connet = ConnetType.Com;
        Description = Strings.USB打印机;
        COM = com;
        RateBit = rateBit;
    }

    /// <summary>
    /// Leaves COM null and RateBit 0 until they are set. Description still gets the shared USB
    /// label.
    /// </summary>
    public COMReceiptPrinter()
    {
        Type = 1;
        Connet = ConnetType.Com;
        Description = Strings.USB打印机;
    }

    private string com;
    private int rateBit;

    public string COM
    {
        get => com;
        set
        {
            if (string.Equals(com, value)) return;
            com = value;
            OnPropertyChanged();
        }
    }

    public int RateBit
    {
        get => rateBit;
        set
        {
            if (rateBit == value) return;
            rateBit = value;
            OnPropertyChanged();
        }
    }
}
