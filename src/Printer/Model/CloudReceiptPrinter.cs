/*
 * Models a cloud printer identified by a serial in CloudSn, with an optional PrintKey. Its Type is
 * 3 and Connet is never set.
 */
namespace Printer.Model;

public class CloudReceiptPrinter : ReceiptPrinterBase
{
    private string cloudSn;
    private string printKey;

    public CloudReceiptPrinter(string cloudSn)
    {
        Type = 3;
        // Description is a fixed prefix followed by the serial, so a null serial gives just the
        // prefix.
        Description = "SN号" + cloudSn;
        CloudSn = cloudSn;
    }

    public string CloudSn
    {
        get => cloudSn;
        set
        {
            if (string.Equals(cloudSn, value)) return;
            cloudSn = value;
            OnPropertyChanged();
        }
    }

    public string PrintKey
    {
        get => printKey;
        set
        {
            if (string.Equals(printKey, value)) return;
            printKey = value;
            OnPropertyChanged();
        }
    }
}
