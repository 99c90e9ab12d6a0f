/*
 * Base WPF window that adds dependency properties for title bar, logo, close button, corner
 * radius, content margin and mask, so styles and templates can bind to them. It also carries plain
 * properties for a result string and Escape handling. When their handlers run, Loaded calls Init
 * and KeyDown closes the window on Escape if EscExit allows it.
 */
using System.Windows;

namespace Cashier.Common.Toast
{
    /// <summary>
    /// Base window for the toast and loading windows.
    /// </summary>
    public class XWindow : Window
    {
        /// <summary>
        /// By default the title bar and close button are shown and the logo is hidden, until a
        /// window or style sets otherwise.
        /// </summary>
        public static readonly DependencyProperty ShowTitleBarProperty = DependencyProperty.Register("ShowTitleBar", typeof(bool), typeof(XWindow), new PropertyMetadata(true));
        public static readonly DependencyProperty ShowTitleLogoProperty = DependencyProperty.Register("ShowTitleLogo", typeof(bool), typeof(XWindow), new PropertyMetadata(false));
        public static readonly DependencyProperty ShowTitleCloserProperty = DependencyProperty.Register("ShowTitleCloser", typeof(bool), typeof(XWindow), new PropertyMetadata(true));
        /// <summary>
        /// These three registrations have no metadata, so they default to default(CornerRadius),
        /// default(Thickness) and false.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(XWindow));
        public static readonly DependencyProperty ContentContainerMarginProperty = DependencyProperty.Register("ContentContainerMargin", typeof(Thickness), typeof(XWindow));
        public static readonly DependencyProperty ShowMaskProperty = DependencyProperty.Register("ShowMask", typeof(bool), typeof(XWindow));

        /// <summary>
        /// WPF bindings, styles and animations set the dependency property directly and skip these
        /// CLR accessors, so any logic added to a setter would not run for them. A property-changed
        /// callback in the metadata would.
        /// </summary>
        public bool ShowTitleBar
        {
            get { return (bool)GetValue(ShowTitleBarProperty); }
            set
            {
                SetValue(ShowTitleBarProperty, value);
            }
        }
        public bool ShowTitleLogo
        {
            get { return (bool)GetValue(ShowTitleLogoProperty); }
            set { SetValue(ShowTitleLogoProperty, value); }
        }

        public bool ShowTitleCloser
        {
            get { return (bool)GetValue(ShowTitleCloserProperty); }
            set { SetValue(ShowTitleCloserProperty, value); }
        }

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public Thickness ContentContainerMargin
        {
            get { return (Thickness)GetValue(ContentContainerMarginProperty); }
            set { SetValue(ContentContainerMarginProperty, value); }
        }

        public bool ShowMask
        {
            get { return (bool)GetValue(ShowMaskProperty); }
            set { SetValue(ShowMaskProperty, value); }
        }

        /// <summary>
        /// This is a plain CLR property, not a dependency property, so it cannot be a binding
        /// target and raises no change notification.
        /// </summary>
        public string ShowResult { get; set; }

        private readonly bool _isEscRegistered;

        /// <summary>
        /// EscExit defaults to false, so Escape does nothing until it is set to true.
        /// </summary>
        public bool EscExit { get; set; }
        public bool AutoInitDataOnLoaded { get; set; }

        private void XWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void XWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.Init();
        }

        private void Init()
        {
        }

        private void XWindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Escape closes only when EscExit is true and _isEscRegistered is false. The key is
            // marked handled so it goes no further.
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                if (this.EscExit && !this._isEscRegistered)
                {
                    // Close raises Closing, and a handler there can cancel it. Handled is set
                    // after Close returns, whether or not the window actually closed.
                    this.Close();
                    e.Handled = true;
                }
            }
        }
    }
}
