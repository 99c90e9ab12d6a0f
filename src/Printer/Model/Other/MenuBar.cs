/*
 * Bindable menu entry holding a position, a caption and a checked flag; each setter writes and
 * raises PropertyChanged only when the new value differs, so re-assigning the current value
 * notifies nothing.
 */
namespace Printer.Model.Other
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    public class MenuBar : INotifyPropertyChanged
    {
        /// <summary>
        /// Applies NonSerialized to the event's backing field so handlers are excluded when a
        /// formatter serializes the object.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private int index;
        private string name;
        private bool check;

        public int Index
        {
            get => this.index;
            set
            {
                if (index != value)
                {
                    index = value;
                    OnPropertyChanged(nameof(this.Index));
                }
            }
        }

        public string Name
        {
            get => this.name;
            set
            {
                // Ordinal comparison: "File" and "file" count as different and raise; null to
                // empty string also raises.
                if (!string.Equals(name, value, StringComparison.Ordinal))
                {
                    this.name = value;
                    OnPropertyChanged(nameof(this.Name));
                }
            }
        }

        public bool Check
        {
            get => this.check;
            set
            {
                if (check != value)
                {
                    check = value;
                    OnPropertyChanged(nameof(this.Check));
                }
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
