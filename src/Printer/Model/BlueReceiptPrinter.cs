/*
 * Models a Bluetooth receipt printer with Type 4, a display name in Description, a serial in
 * BluetoothSn and a bindable IsRemembered flag.
 */
using System;

namespace Printer.Model;   

public class BlueReceiptPrinter: ReceiptPrinterBase
{

    private bool _IsRemembered;
    /// <summary>
    /// Connet is never set here, so it keeps its enum default. With Type 4, PrintConnectType gives
    /// 6 unless ConnectionType is 3 or 5.
    /// </summary>
    public BlueReceiptPrinter(string name, string sno) {
        Type = 4;
        Description=name;
        BluetoothSn = sno;
    }

    public bool IsRemembered
    {
        get => _IsRemembered;
        set
        {
            if (_IsRemembered == value) return;
            _IsRemembered = value;
            OnPropertyChanged();
        }
    }
    
    private string bluetoothSn;
    public string BluetoothSn
    {
        get => bluetoothSn;
        set
        {
            if (string.Equals(bluetoothSn, value)) return;
            bluetoothSn = value;
            OnPropertyChanged();
        }
    }
}
