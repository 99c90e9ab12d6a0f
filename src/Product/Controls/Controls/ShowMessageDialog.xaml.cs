/*
 * A modal confirm-or-cancel window whose title, message lines, button texts, brushes and
 * visibilities are dependency properties for the XAML to bind to. The constructor sizes the window
 * to the main window's current rendered size, then gives the confirm button background and the
 * second tip line's foreground a brush. Confirm_Click and Cancel_Click record the choice in
 * DResult and in DialogResult, which ends a ShowDialog call and becomes its return value. Escape
 * and btnClose_Click close the window without setting either value, so DResult keeps whatever it
 * held before, which is null if it was never set.
 */
using Shared.Language.Strings;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Product.Controls.Controls
{
    /// <summary>
    /// ShowMessageDialog.xaml 的交互逻辑
    /// </summary>
    public partial class ShowMessageDialog : Window
    {
        #region 依赖属性
		/// <summary>
		/// Each default below is in effect until a caller sets the property, as TagSelected.ShowTip
		/// does for the title, tip lines and confirm text.
		/// </summary>
		public static readonly DependencyProperty CustomTitleProperty =
            DependencyProperty.Register("CustomTitle", typeof(string), typeof(ShowMessageDialog),
                new PropertyMetadata("提示"));

        public static readonly DependencyProperty CustomTextProperty =
            DependencyProperty.Register("CustomText", typeof(string), typeof(ShowMessageDialog),
                new PropertyMetadata(""));

		/// <summary>
		/// The localized default is read once, when the static field is registered, so a later
		/// change of UI language does not change it.
		/// </summary>
		public static readonly DependencyProperty CancelTextProperty =
            DependencyProperty.Register("CancelText", typeof(string), typeof(ShowMessageDialog),
                new PropertyMetadata(Strings.Common_Cancel));

        public static readonly DependencyProperty ConfirmTextProperty =
            DependencyProperty.Register("ConfirmText", typeof(string), typeof(ShowMessageDialog),
                new PropertyMetadata("确定"));

        /// <summary>
        /// Hidden, unlike Collapsed, still reserves layout space for the element bound to this
        /// value.
        /// </summary>
        public static readonly DependencyProperty CloseVisibilityProperty =
            DependencyProperty.Register("CloseVisibility", typeof(Visibility), typeof(ShowMessageDialog),
                new PropertyMetadata(Visibility.Hidden));

        /// <summary>
        /// There is no metadata default here, because the constructor sets a local value through
        /// InitializeDefaultBrushes, and a caller setting it after construction overrides that.
        /// </summary>
        public static readonly DependencyProperty ConfirmButtonBackgroundProperty =
            DependencyProperty.Register("ConfirmButtonBackground", typeof(Brush), typeof(ShowMessageDialog));


        public static readonly DependencyProperty TipText1Property =
            DependencyProperty.Register("TipText1", typeof(string), typeof(ShowMessageDialog),
                new PropertyMetadata(""));

        public static readonly DependencyProperty TipText2Property =
            DependencyProperty.Register("TipText2", typeof(string), typeof(ShowMessageDialog),
                new PropertyMetadata(""));

        public static readonly DependencyProperty TipText3Property =
            DependencyProperty.Register("TipText3", typeof(string), typeof(ShowMessageDialog),
                new PropertyMetadata(""));

        /// <summary>
        /// Defaults to Hidden, so the third tip line shows only when a caller sets Visible, as
        /// ShowTip does.
        /// </summary>
        public static readonly DependencyProperty TipTxt3TextVisVisibilityProperty =
            DependencyProperty.Register("TipTxt3TextVisVisibility", typeof(Visibility), typeof(ShowMessageDialog),
                new PropertyMetadata(Visibility.Hidden));

        public static readonly DependencyProperty TipText2ForegroundProperty =
            DependencyProperty.Register("TipText2Foreground", typeof(Brush), typeof(ShowMessageDialog));

        public static readonly DependencyProperty SpVisibilityProperty =
            DependencyProperty.Register("SpVisibility", typeof(Visibility), typeof(ShowMessageDialog),
                new PropertyMetadata(Visibility.Visible));

        #endregion

        public ShowMessageDialog()
        {
            InitializeComponent();
            // The size is copied once from Application.Current.MainWindow, so that main window
            // must already exist. ActualWidth and ActualHeight are 0 before it has been laid out,
            // and a later resize of the main window does not resize this dialog.
            this.Width = Application.Current.MainWindow.ActualWidth;
            this.Height = Application.Current.MainWindow.ActualHeight;
            InitializeDefaultBrushes();
        }


        private void InitializeDefaultBrushes()
        {
            // TryFindResource returns null when the key is not found, and the "as" cast also
            // yields null when the resource is not a Brush. Either case takes the fallback branch.
            var brush = this.TryFindResource("LsMainBrush") as Brush;
            if (brush != null)
            {
                // One brush instance is shared by both properties.
                SetValue(ConfirmButtonBackgroundProperty, brush);
                SetValue(TipText2ForegroundProperty, brush);
            }
            else
            {
                // This fallback color applies only when no usable "LsMainBrush" resource is found.
                var defaultBrush = new SolidColorBrush(Color.FromRgb(243, 59, 4));
                SetValue(ConfirmButtonBackgroundProperty, defaultBrush);
                SetValue(TipText2ForegroundProperty, defaultBrush);
            }
        }

        #region 属性

        public string CustomTitle
        {
            get { return (string)GetValue(CustomTitleProperty); }
            set { SetValue(CustomTitleProperty, value); }
        }

        public string CustomText
        {
            get { return (string)GetValue(CustomTextProperty); }
            set { SetValue(CustomTextProperty, value); }
        }

        public string CancelText
        {
            get { return (string)GetValue(CancelTextProperty); }
            set { SetValue(CancelTextProperty, value); }
        }

        public string ConfirmText
        {
            get { return (string)GetValue(ConfirmTextProperty); }
            set { SetValue(ConfirmTextProperty, value); }
        }

        public Visibility CloseVisibility
        {
            get { return (Visibility)GetValue(CloseVisibilityProperty); }
            set { SetValue(CloseVisibilityProperty, value); }
        }

        public Brush ConfirmButtonBackground
        {
            get { return (Brush)GetValue(ConfirmButtonBackgroundProperty); }
            set { SetValue(ConfirmButtonBackgroundProperty, value); }
        }


        public string TipText1
        {
            get { return (string)GetValue(TipText1Property); }
            set { SetValue(TipText1Property, value); }
        }

        public string TipText2
        {
            get { return (string)GetValue(TipText2Property); }
            set { SetValue(TipText2Property, value); }
        }

        public string TipText3
        {
            get { return (string)GetValue(TipText3Property); }
            set { SetValue(TipText3Property, value); }
        }

        public Visibility TipTxt3TextVisVisibility
        {
            get { return (Visibility)GetValue(TipTxt3TextVisVisibilityProperty); }
            set { SetValue(TipTxt3TextVisVisibilityProperty, value); }
        }

        public Brush TipText2Foreground
        {
            get { return (Brush)GetValue(TipText2ForegroundProperty); }
            set { SetValue(TipText2ForegroundProperty, value); }
        }

        public Visibility SpVisibility
        {
            get { return (Visibility)GetValue(SpVisibilityProperty); }
            set { SetValue(SpVisibilityProperty, value); }
        }

        /// <summary>
        /// A plain CLR copy of the outcome that can still be read after the window has closed.
        /// </summary>
        public bool? DResult { get; set; }

        #endregion

        #region 自定义事件

        private void Confirm_Click(object sender, RoutedEventArgs e)
        {
            DResult = true;
            // On a window opened with ShowDialog, setting DialogResult closes it and makes
            // ShowDialog return true. On a window opened with Show, WPF throws
            // InvalidOperationException instead.
            base.DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DResult = false;
            base.DialogResult = false;
        }


        /// <summary>
        /// Escape closes the window without touching DResult or DialogResult.
        /// </summary>
        private void win_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        #endregion

        #region 窗口控制按钮

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion


    }
}
