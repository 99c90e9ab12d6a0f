/*
 * Title bar control for windows that exposes title, corner radius, logo and close-button
 * visibility as dependency properties. Clicking its close button closes the containing window
 * unless the DataContext declares a CloseWindowCommand property.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Cashier.UI.Controls
{
    public partial class WindowTitleBar : UserControl
    {
        /// <summary>
        /// Registered without metadata, so Title defaults to null; CornerRadius below is registered
        /// the same way and defaults to zero on every side.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(WindowTitleBar));

        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(WindowTitleBar));

        public static readonly DependencyProperty ShowLogoProperty =
            DependencyProperty.Register("ShowLogo", typeof(bool), typeof(WindowTitleBar), new PropertyMetadata(false));

        /// <summary>
        /// Registered under the name ShowCloser, which matches the CLR wrapper below, so bindings
        /// and styles must use ShowCloser even though the field is named IsCloseable.
        /// </summary>
        public static readonly DependencyProperty IsCloseableProperty =
            DependencyProperty.Register("ShowCloser", typeof(bool), typeof(WindowTitleBar), new PropertyMetadata(true));

        public WindowTitleBar()
        {
            InitializeComponent();
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public bool ShowLogo
        {
            get { return (bool)GetValue(ShowLogoProperty); }
            set { SetValue(ShowLogoProperty, value); }
        }

        public bool ShowCloser
        {
            get { return (bool)GetValue(IsCloseableProperty); }
            set { SetValue(IsCloseableProperty, value); }
        }

        /// <summary>
        /// Reflection checks only that a public CloseWindowCommand property exists, not its value,
        /// so even a null command makes this handler return without closing. Window.GetWindow
        /// yields null when the control is not hosted in a window, and then nothing happens.
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext != null && this.DataContext.GetType().GetProperty("CloseWindowCommand") != null)
            {
                return;
            }

            var window = Window.GetWindow(this);

            if (window != null)
            {
                window.Close();
            }
        }
    }
}
