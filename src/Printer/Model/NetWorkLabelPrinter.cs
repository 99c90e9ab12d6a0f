/*
 * Label printer model that stores an Ip string and notifies listeners through OnPropertyChanged
 * only when the assigned value actually changes.
 */
using Printer.Main.Utils;

namespace Printer.Model
{
    public class NetWorkLabelPrinter : LabelPrinterBase
    {
        private string _ip;
        public string Ip
        {
            get => _ip;
            set
            {
                if (string.Equals(_ip, value)) return;
                _ip = value;
                OnPropertyChanged(nameof(Ip));
            }
        }
    }
}
