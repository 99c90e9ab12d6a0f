/*
 * Code-behind for a WPF user control: it loads its XAML and exposes one bindable image property,
 * PayMethodIcon.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Cashier.Main.ViewModels
{
    public partial class PaySuccessPrompt : UserControl
    {
        public PaySuccessPrompt()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Registered without metadata, so the icon is null until a binding or a caller sets it.
        /// </summary>
        public static readonly DependencyProperty PayMethodIconProperty = DependencyProperty.Register("PayMethodIcon", typeof(ImageSource), typeof(PaySuccessPrompt));
        public ImageSource PayMethodIcon
        {
            get { return (ImageSource)GetValue(PayMethodIconProperty); }
            set { SetValue(PayMethodIconProperty, value); }
        }
    }
}
