/*
 * Label printer model that adds a BlueName text. It raises a change notification only when an
 * ordinal comparison finds the new value differs.
 */
using System.Text.Json.Serialization;

namespace Printer.Model
{
    public class BlueLabelPrinter : LabelPrinterBase
    {
        private string _blueName;
        public string BlueName
        {
            get => _blueName;
            set
            {
                if (string.Equals(_blueName, value)) return;
                _blueName = value;
                OnPropertyChanged(nameof(BlueName));
            }
        }
    }
}
