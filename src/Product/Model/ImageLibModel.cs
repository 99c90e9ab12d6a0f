/*
 * Holds one image entry for Prism binding: a selection flag, Url and LocalUrl text, and an
 * AiPainting flag. Each setter returns early on an equal value and otherwise calls SetProperty to
 * raise the change.
 */
using System;
using Prism.Mvvm;

namespace Product.Model
{
    public class ImageLibModel : BindableBase
    {
        private bool isSelected;

        public bool IsSelected
        {
            get => isSelected;
            set
            {
                if (isSelected == value) return;
                SetProperty(ref isSelected, value);
            }
        }

        private string _url;

        public string Url
        {
            get => _url;
            set
            {
                // The comparison is ordinal, so "a.png" and "A.png" count as different and raise a
                // change. A null and an empty string also differ.
                if (string.Equals(_url, value, StringComparison.Ordinal)) return;
                SetProperty(ref _url, value);
            }
        }

        private bool _aiPainting;

        public bool AiPainting
        {
            get => _aiPainting;
            set
            {
                if (_aiPainting == value) return;
                this.SetProperty(ref _aiPainting, value);
            }
        }

        private string _localUrl;

        public string LocalUrl
        {
            get => _localUrl;
            set
            {
                if (string.Equals(_localUrl, value, StringComparison.Ordinal)) return;
                this.SetProperty(ref _localUrl, value);
            }
        }
    }
}
