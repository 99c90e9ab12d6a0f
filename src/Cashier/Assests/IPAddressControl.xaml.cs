/*
 * A user control for typing an IP address into four text boxes, ip1 to ip4, that moves keyboard
 * focus forward as each box fills. Focus lands on ip1 when the control loads. Each of the first
 * three boxes passes focus on once its text passes two characters. The control also exposes the
 * IPAddress (string array) and IpAddress4 dependency properties, plus CornerRadius and BdBrush as
 * field-backed properties that raise PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cashier.Assests
{
    /// <summary>
    /// IPAddressControl.xaml 的交互逻辑
    /// </summary>
    public partial class IPAddressControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The new string[4] default is created once, at registration, so every instance that never
        /// sets IPAddress shares that same array as its default. The registered callback does
        /// nothing.
        /// </summary>
        public static readonly DependencyProperty IPAddressProperty = DependencyProperty.Register(
            "IPAddress", 
            typeof(string[]),
            typeof(IPAddressControl),
            new PropertyMetadata(new string[4], PropertyCallBack)
            );
        public static readonly DependencyProperty IpAddress4Property = DependencyProperty.Register(
            "IpAddress4",
            typeof(string),
            typeof(IPAddressControl),
            new PropertyMetadata("")
            );

        public string[] IPAddress
        {
            get { return (string[])GetValue(IPAddressProperty); }
            set
            {
                // Equals on arrays compares references, not contents, so assigning a new array
                // holding the same four strings still sets the value and notifies.
                if(Equals(IPAddress, value)) { return; }
                SetValue(IPAddressProperty, value);
                OnPropertyChanged(nameof(IPAddress));
            }
        }
        private static void PropertyCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

        }


        public string IpAddress4
        {
            get { return (string)GetValue(IpAddress4Property); }
            set
            {
                if (string.Equals(IpAddress4, value, StringComparison.Ordinal)) { return; }
                SetValue(IpAddress4Property, value);
                OnPropertyChanged(nameof(IpAddress4));
            }
        }

        /// <summary>
        /// Defaults to a radius of 4 on every corner.
        /// </summary>
        private CornerRadius _cornerRadius= new CornerRadius(4);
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
        private Brush _bdBrush;
        public Brush BdBrush
        {
            get { return _bdBrush; }
            set
            {
                if (Equals(_bdBrush, value)) { return; }
                _bdBrush = value;
                OnPropertyChanged(nameof(BdBrush));
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="IPAddressControl"/> class.
        /// </summary>
        public IPAddressControl()
        {
            this.InitializeComponent();
            this.Loaded += IPAddressControl_Loaded;
        }

        /// <summary>
        /// This runs on every Loaded event, so focus returns to ip1 whenever the control is loaded
        /// again.
        /// </summary>
        private void IPAddressControl_Loaded(object sender, RoutedEventArgs e)
        {
            ip1.Focus();
        }

        private void ip1_TextChanged(object sender, TextChangedEventArgs e)
        {
            // A length above two means three characters. For example, typing "192" into ip1 moves
            // focus to ip2, while shorter text keeps focus in ip1.
            if (ip1.Text.Length > 2)
            { 
                ip2.Focus();
            }
            else
            { 
                ip1.Focus();
            }
        }

        private void ip2_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Uses the same three-character rule as ip1 but has no else branch, so shortening the
            // text here leaves focus where it is.
            if (ip2.Text.Length > 2)
            {
                ip3.Focus();
            }
        }

        private void ip3_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (ip3.Text.Length > 2)
            {
                ip4.Focus();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
