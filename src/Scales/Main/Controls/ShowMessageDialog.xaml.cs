/*
 * A confirm or cancel message window with a main title, a subtitle and two button texts, sized in
 * its constructor to the main window's current actual size. BorderWidth and BorderHeight are
 * separate size properties, defaulting to 680 by 254. Confirm sets DialogResult and DResult to
 * true, and Cancel sets both to false. Esc closes the window without setting either. The close
 * button either just closes the window or, when IsCloseEqYes is on, sets DialogResult to true.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Scales.Main.Controls
{
    /// <summary>
    /// ShowMessageDialog.xaml 的交互逻辑
    /// </summary>
    public partial class ShowMessageDialog : Window
    {
        public static readonly DependencyProperty BorderHeightProperty =
            DependencyProperty.Register(
                nameof(BorderHeight),
                typeof(double),
                typeof(ShowMessageDialog),
                new PropertyMetadata(254.0)
                );

        public static readonly DependencyProperty BorderWidthProperty =
            DependencyProperty.Register(
                nameof(BorderWidth),
                typeof(double),
                typeof(ShowMessageDialog),
                new PropertyMetadata(680.0)
                );

        public static readonly DependencyProperty MainTitleProperty =
            DependencyProperty.Register(
                nameof(MainTitle),
                typeof(string),
                typeof(ShowMessageDialog),
                new PropertyMetadata("提示")
                );

        public static readonly DependencyProperty SubTitleProperty =
            DependencyProperty.Register(
                nameof(SubTitle),
                typeof(string),
                typeof(ShowMessageDialog),
                new PropertyMetadata("")
                );

        public static readonly DependencyProperty CancelTextProperty =
            DependencyProperty.Register(
                nameof(CancelText),
                typeof(string),
                typeof(ShowMessageDialog),
                new PropertyMetadata("取消")
                );
        public static readonly DependencyProperty ConfirmTextProperty =
            DependencyProperty.Register(
                nameof(ConfirmText),
                typeof(string),
                typeof(ShowMessageDialog),
                new PropertyMetadata("确定")
                );  

        public ShowMessageDialog()
        {
            InitializeComponent();

            // Application.Current.MainWindow must exist. Its size is read only once, so later
            // resizes of the main window are not followed.
            Width = Application.Current.MainWindow.ActualWidth;
            Height = Application.Current.MainWindow.ActualHeight;
        }

        public double BorderHeight
        {
            get { return (double)GetValue(BorderHeightProperty); }
            set { SetValue(BorderHeightProperty, value); }
        }
        public double BorderWidth
        {
            get { return (double)GetValue(BorderWidthProperty); }
            set { SetValue(BorderWidthProperty, value); }
        }
        public string MainTitle
        {
            get { return (string)GetValue(MainTitleProperty); }
            set { SetValue(MainTitleProperty, value); }
        }
        public string SubTitle
        {
            get { return (string)GetValue(SubTitleProperty); }
            set { SetValue(SubTitleProperty, value); }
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
        /// <summary>
        /// Mirrors DialogResult for Confirm and Cancel only. It stays null after Esc and after the
        /// close button, including the IsCloseEqYes path.
        /// </summary>
        public bool? DResult { get; set; }
        /// <summary>
        /// When true, the close button sets DialogResult to true, the same result that Confirm
        /// gives.
        /// </summary>
        public bool IsCloseEqYes { get; set; }
        private void Confirm_Click(object sender, RoutedEventArgs e)
        {
            DResult = true;
            // Assigning DialogResult closes the window and is valid only when the window was
            // opened with ShowDialog.
            DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DResult = false;
            DialogResult = false;
        }
        private void win_KeyDown(object sender, KeyEventArgs e)
        {
            // 检查是否按下了Esc键
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (IsCloseEqYes)
            {
                // Setting DialogResult closes the window by itself, so no Close call is needed on
                // this path.
                this.DialogResult = true;
            }
            else
            {
                Close();
            }
        }
    }
}
