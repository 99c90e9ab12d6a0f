/*
 * Models a network receipt printer with Type 2, which PrintConnectType turns into 4 unless
 * ConnectionType is 3 or 5.
 */
using System;
using Printer.Model.Enums;
using Strings = Shared.Language.Strings.Strings;

namespace Printer.Model;
    
public class NetWorkReceiptPrinter : ReceiptPrinterBase
{
    /// <summary>
    /// Without an IP, Description gets the localized network label and Ip stays null.
    /// </summary>
    public NetWorkReceiptPrinter()
    {
        Type = 2;
        Description = Strings.网络打印机;
    }
    public NetWorkReceiptPrinter(string ip)
    {
        Type = 2;
        Description = "ip - " + ip;
        Ip = ip; 
    }

    private string ip;

    public string Ip
    {
        get => ip;
        set{
            if(string.Equals(ip,value)) return;
            ip=value;
            OnPropertyChanged();
        }
    }
}
