/*
 * Models a driver-based local printer with Type 1 and ConnetType.Generic.
 */
using System;
using Printer.Model.Enums;
using Strings = Shared.Language.Strings.Strings;

namespace Printer.Model;
    
public class GenericReceiptPrinter: ReceiptPrinterBase
{
    public GenericReceiptPrinter(string driverName)
    {
        Type = 1;
        // Generic has no arm in PrintConnectType's switch, so it falls to the default arm and
        // yields 0, the same as USB.
        Connet = ConnetType.Generic;
        DriverName = driverName;
        Description = Strings.USB打印机;
    }
    private string driverName;
    public string DriverName
    {
        get => driverName;
        set{
            if(string.Equals(driverName,value)) return;
            driverName=value;
            OnPropertyChanged();
        }
    }
}
