/*
 * Models a local printer reached through an installed driver, with Type 1 and ConnetType.Built,
 * which PrintConnectType maps to 3.
 */
using Printer.Model.Enums;
using Strings = Shared.Language.Strings.Strings;

namespace Printer.Model;

public class BuiltReceiptPrinter : ReceiptPrinterBase
{
    /// <summary>
    /// Description gets the shared localized USB label, not the driver name.
    /// </summary>
    public BuiltReceiptPrinter(string driverName)
    {
        Type = 1;
        Connet = ConnetType.Built;
        DriverName = driverName;
        Description = Strings.USB打印机;
    }

    private string driverName;

    public string DriverName
    {
        get => driverName;
        set
        {
            if (string.Equals(driverName, value)) return;
            driverName = value;
            OnPropertyChanged();
        }
    }
}
