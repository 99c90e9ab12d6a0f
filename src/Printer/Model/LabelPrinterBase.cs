/*
 * Shared base for the label printer models. It adds a LabelWidth setting to PrinterBaseModel, and
 * the setter skips equal values so OnPropertyChanged fires only on a real change.
 */
using Printer.Main.Utils;
using Printer.Model.Enums;
using System.Text.Json.Serialization;
using static Printer.Service.CloudPrinterService;

namespace Printer.Model
{
    public class LabelPrinterBase : PrinterBaseModel
    {
        private LabelWidth _labelWidth;
        public LabelWidth LabelWidth
        {
            get => _labelWidth;
            set
            {
                if (_labelWidth == value) return;
                _labelWidth = value;
                OnPropertyChanged(nameof(LabelWidth));
            }
        }
    }

}
