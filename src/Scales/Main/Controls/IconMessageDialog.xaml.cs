/*
 * Code-behind for a modal confirmation window sized to cover the main window, with bindable title,
 * subtitle, button texts and panel size. The confirm and cancel handlers record the choice both in
 * DResult and in DialogResult, and setting DialogResult closes a window opened through ShowDialog.
 * Escape and the close button end the dialog without touching DResult. IsCloseEqYes makes the
 * close button report true instead.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Scales.Main.Controls
{
    /// <summary>
    /// IconMessageDialog.xaml 的交互逻辑
    /// </summary>
    public partial class IconMessageDialog : Window
    {
        /// <summary>
        /// The main window's ActualWidth and ActualHeight are read once here, so the dialog matches
        /// only the size at construction. Later resizing is not followed, and before the main
        /// window has been laid out both values are 0.
        /// </summary>
        public IconMessageDialog()
        {
            InitializeComponent();
            Width = Application.Current.MainWindow.ActualWidth;
            Height = Application.Current.MainWindow.ActualHeight;

        }
        /// <summary>
        /// 窗体高度
        /// </summary>
        public static readonly DependencyProperty BorderHeightProperty =
            DependencyProperty.Register("BorderHeight",
                typeof(double),
                typeof(IconMessageDialog),
                new PropertyMetadata(254.0));

        public double BorderHeight
        {
            get => (double)GetValue(BorderHeightProperty);
            set => SetValue(BorderHeightProperty, value);
        }
        /// <summary>
        /// 窗体宽度
        /// </summary>
        public static readonly DependencyProperty BorderWidthProperty =
            DependencyProperty.Register("BorderWidth",
                typeof(double),
                typeof(IconMessageDialog),
                new PropertyMetadata(680.0));

        public double BorderWidth
        {
            get => (double)GetValue(BorderWidthProperty);
            set => SetValue(BorderWidthProperty, value);
        }
        public static readonly DependencyProperty MainTitleProperty =
            DependencyProperty.Register("MainTitle",
                typeof(string),
                typeof(IconMessageDialog),
                new PropertyMetadata("提示"));

        public string MainTitle
        {
            get => (string)GetValue(MainTitleProperty);
            set => SetValue(MainTitleProperty, value);
        }

        public static readonly DependencyProperty SubTitleProperty =
            DependencyProperty.Register("SubTitle",
                typeof(string),
                typeof(IconMessageDialog),
                new PropertyMetadata(""));

        public string SubTitle
        {
            get => (string)GetValue(SubTitleProperty);
            set => SetValue(SubTitleProperty, value);
        }

        public static readonly DependencyProperty CancelTextProperty =
            DependencyProperty.Register("CancelText",
                typeof(string),
                typeof(IconMessageDialog),
                new PropertyMetadata("取消"));

        public string CancelText
        {
            get => (string)GetValue(CancelTextProperty);
            set => SetValue(CancelTextProperty, value);
        }

        public static readonly DependencyProperty ConfirmTextProperty =
          DependencyProperty.Register("ConfirmText",
              typeof(string),
              typeof(IconMessageDialog),
              new PropertyMetadata("确定"));

        public string ConfirmText
        {
            get => (string)GetValue(ConfirmTextProperty);
            set => SetValue(ConfirmTextProperty, value);
        }

        /// <summary>
        /// Stays null unless Confirm or Cancel was clicked, so callers can tell an explicit choice
        /// from a dismissal with Escape or the close button.
        /// </summary>
        public bool? DResult { get; set; } = null;

        /// <summary>
        /// 当点击关闭按钮时给予true
        /// </summary>
        public bool IsCloseEqYes { get; set; } = false;

        private void Confirm_Click(object sender, RoutedEventArgs e)
        {
            DResult = true;
            // Setting DialogResult is only allowed on a window shown with ShowDialog. Otherwise
            // WPF throws InvalidOperationException.
            DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DResult = false;
            DialogResult = false;
        }
        private void win_KeyDown(object sender, KeyEventArgs e)
        {
            // Closing without a DialogResult makes ShowDialog return false, the same as Cancel, so
            // only DResult tells the two apart.
            if (e.Key == Key.Escape)
                Close();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // With IsCloseEqYes set, ShowDialog returns true, but DResult keeps whatever value it
            // already had.
            if (IsCloseEqYes)
            {
                DialogResult = true;
                return;
            }
            Close();
        }
    }
}
