/*
 * Models a USB receipt printer by vendor id, product id and serial, with Type 1 and ConnetType.U,
 * which PrintConnectType turns into 0.
 */
using System;
using Printer.Model.Enums;
using Strings = Shared.Language.Strings.Strings;

namespace Printer.Model;

public class USBReceiptPrinter : ReceiptPrinterBase
{
    /// <summary>
    /// Leaves VID, PID and SNO null.
    /// </summary>
    public USBReceiptPrinter()
    {
        Connet = ConnetType.U;
        Type = 1;
        Description = Strings.USB打印机;
    }

    /// <summary>
    /// Takes the same three values, in the same order, as the tuple that
    /// UsbPrinterHelper.GetUsbPrinter returns, and a failed match there yields three nulls.
    /// </summary>
    public USBReceiptPrinter(string vid, string pid, string sno)
    {
        VID = vid;
        PID = pid;
        SNO = sno;
        Connet = ConnetType.U;
        Type = 1;
        Description = Strings.USB打印机;
    }

    private string vid;
    private string pid;
    private string sno;
       

    public string VID
    {
        get => vid;
        set
        {
            if (string.Equals(vid, value)) return;
            vid = value;
            OnPropertyChanged();
        }
    }

    public string PID
    {
        get => pid;
        set
        {
            if (string.Equals(pid, value)) return;
            pid = value;
            OnPropertyChanged();
        }
    }

    public string SNO
    {
        get => sno;
        set
        {
            if (string.Equals(sno, value)) return;
            sno = value;
            OnPropertyChanged();
        }
    }
}
