/*
 * Models a parallel-port receipt printer with Type 1 and ConnetType.LPT, which PrintConnectType
 * maps to 2. LPT holds the port name.
 */
using System;
using Printer.Model.Enums;
using Strings = Shared.Language.Strings.Strings;

namespace Printer.Model;
    
public class LPTReceiptPrinter: ReceiptPrinterBase
{
    public LPTReceiptPrinter(string lpt)
    {
        Type = 1;
        Connet = ConnetType.LPT;
        Description = Strings.USB打印机;
        LPT = lpt;
    }
    private string lpt;

    public string LPT
    {
        get => lpt;
        set{
            if(string.Equals(lpt,value)) return;
            lpt=value;
            OnPropertyChanged();
        }
    }
}
