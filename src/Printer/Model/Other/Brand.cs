/*
 * Bindable brand entry for selection lists: each setter stores a new value only when it differs
 * and then raises PropertyChanged with that property's name, so bound views refresh once per real
 * change. Name differs in what it stores: the assigned text goes through
 * LocalizationHelper.GetString and the getter returns the translated result.
 */
namespace Printer.Model.Other
{
    using System;
    using System.Windows;
    using Shared.Language.Helper;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    public class Brand : INotifyPropertyChanged
    {
        private string name;
        private bool isChecked;
        private long brandId;
        private long brandModelId;
        private string brandModelName;

        /// <summary>
        /// The field: target puts NonSerialized on the event's hidden backing field, so subscribed
        /// handlers are left out when a formatter that honours the attribute serializes the object.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get => this.name;
            set
            {
                if (!string.Equals(name, value, StringComparison.Ordinal))
                {
                    // Stores the localized text, not the raw value, so reading Name back can
                    // differ from what was assigned.
                    this.name = LocalizationHelper.GetString(value);
                    OnPropertyChanged(nameof(this.Name));
                }
            }
        }

        public bool IsChecked
        {
            get => this.isChecked;
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    OnPropertyChanged(nameof(this.IsChecked));
                }
            }
        }

        public long BrandId
        {
            get => this.brandId;
            set
            {
                if (brandId != value)
                {
                    brandId = value;
                    OnPropertyChanged(nameof(this.BrandId));
                }
            }
        }

        /// <summary>
        /// Lower-case property backed by brandModelId; the event is raised as "modelId", so
        /// bindings must use that exact spelling.
        /// </summary>
        public long modelId
        {
            get => this.brandModelId;
            set
            {
                if (brandModelId != value)
                {
                    brandModelId = value;
                    OnPropertyChanged(nameof(this.modelId));
                }
            }
        }

        public string modelName
        {
            get => this.brandModelName;
            set
            {
                if (!string.Equals(brandModelName, value, StringComparison.Ordinal))
                {
                    this.brandModelName = value;
                    OnPropertyChanged(nameof(this.modelName));
                }
            }
        }

        /// <summary>
        /// The null-conditional invoke makes raising a no-op while nothing is subscribed.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
