/*
 * Internal label printer model that identifies a USB device by VID, PID and USBName strings. Each
 * setter compares with string.Equals, which is ordinal and case-sensitive. Assigning "1a2b" after
 * "1A2B" therefore still raises OnPropertyChanged, while repeating the same value, or null over
 * null, does nothing.
 */
using System.Text.Json.Serialization;

namespace Printer.Model
{
    internal class USBLabelPrinter : LabelPrinterBase
    {
        private string _vid;
        public string VID
        {
            get => _vid;
            set
            {
                if (string.Equals(_vid, value)) return;
                _vid = value;
                OnPropertyChanged(nameof(VID));
            }
        }
        private string _pid;
        public string PID
        {
            get => _pid;
            set
            {
                if (string.Equals(_pid, value)) return;
                _pid = value;
                OnPropertyChanged(nameof(PID));
            }
        }

        private string _usbName;
        public string USBName
        {
            get => _usbName;
            set
            {
                if (string.Equals(_usbName, value)) return;
                _usbName = value;
                OnPropertyChanged(nameof(USBName));
            }
        }
    }
}
