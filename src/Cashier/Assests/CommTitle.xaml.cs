/*
 * A user control that keeps Title and CornerRadius in private fields and announces changes through
 * INotifyPropertyChanged instead of dependency properties. Each setter returns early when the new
 * value equals the stored one, so bindings are notified only on a real change.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Assests
{
    /// <summary>
    /// CommTitle.xaml 的交互逻辑
    /// </summary>
    public partial class CommTitle : UserControl, INotifyPropertyChanged
    {
        private CornerRadius _cornerRadius;
        private string _title;

        public CornerRadius CornerRadius
        {
            get { return _cornerRadius; }
            set
            {
                if (_cornerRadius == value) { return; }
                _cornerRadius = value;
                OnPropertyChanged(nameof(CornerRadius));
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                // The ordinal comparison treats null and an empty string as different, so
                // switching between them still raises a notification.
                if (string.Equals(_title, value, StringComparison.Ordinal)) { return; }
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        public CommTitle()
        {
            InitializeComponent();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// This is virtual so a subclass can intercept every notification. The null-conditional
        /// invoke makes raising with no subscribers a no-op.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
