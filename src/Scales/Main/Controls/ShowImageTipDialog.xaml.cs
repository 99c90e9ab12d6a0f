/*
 * A window that shows an image with a title and a single dismiss button, sized in its constructor
 * to the main window's current actual size. The title, image size, image source and button text
 * are dependency properties with defaults. Esc, the close button and the cancel button all close
 * the window. Only the cancel button sets DialogResult and DResult, both to false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Scales.Main.Controls
{
    /// <summary>
    /// ShowImageTipDialog.xaml 的交互逻辑
    /// </summary>
    public partial class ShowImageTipDialog : Window
    {
        public static readonly DependencyProperty MainTitleProperty =
            DependencyProperty.Register(
                nameof(MainTitle),
                typeof(string),
                typeof(ShowImageTipDialog),
                new PropertyMetadata("提示")
                );

        /// <summary>
        /// The default image box is 632 wide by 311 high.
        /// </summary>
        public static readonly DependencyProperty ImgHeightProperty =
            DependencyProperty.Register(
                nameof(ImgHeight),
                typeof(double),
                typeof(ShowImageTipDialog),
                new PropertyMetadata(311.0)
                );
        public static readonly DependencyProperty ImgWidthProperty =
            DependencyProperty.Register(
                nameof(ImgWidth),
                typeof(double),
                typeof(ShowImageTipDialog),
                new PropertyMetadata(632.0)
                );
        /// <summary>
        /// No default is given, so the source stays null until set; it is a string, not an
        /// ImageSource.
        /// </summary>
        public static readonly DependencyProperty ImgSourceProperty =
            DependencyProperty.Register(
                nameof(ImgSource),
                typeof(string),
                typeof(ShowImageTipDialog),
                new PropertyMetadata()
                );

        public static readonly DependencyProperty CancelTextProperty =
            DependencyProperty.Register(
                nameof(CancelText),
                typeof(string),
                typeof(ShowImageTipDialog),
                new PropertyMetadata("我知道了")
                );

        public ShowImageTipDialog()
        {
            InitializeComponent();

            // Application.Current.MainWindow must exist. Its size is read once here, so later
            // resizes of the main window are not followed.
            Width = Application.Current.MainWindow.ActualWidth;
            Height = Application.Current.MainWindow.ActualHeight;
        }

        public string MainTitle
        {
            get { return (string)GetValue(MainTitleProperty); }
            set { SetValue(MainTitleProperty, value); }
        }

        public double ImgHeight
        {
            get { return (double)GetValue(ImgHeightProperty); }
            set { SetValue(ImgHeightProperty, value); }
        }
        public double ImgWidth
        {
            get { return (double)GetValue(ImgWidthProperty); }
            set { SetValue(ImgWidthProperty, value); }
        }
        public string ImgSource
        {
            get { return (string)GetValue(ImgSourceProperty); }
            set { SetValue(ImgSourceProperty, value); }
        }
        public string CancelText
        {
            get { return (string)GetValue(CancelTextProperty); }
            set { SetValue(CancelTextProperty, value); }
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
            Close();
        }
        /// <summary>
        /// Stays null when the window is closed with Esc or the close button.
        /// </summary>
        public bool? DResult { get; set; }
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DResult = false;
            // Assigning DialogResult closes the window and is valid only when the window was
            // opened with ShowDialog.
            DialogResult = false;
        }
    }
}
