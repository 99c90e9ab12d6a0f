/*
 * Provides a modal confirmation dialog: a WPF window exposes its caption, button texts and image
 * as dependency properties, which its XAML binds to through a DataContext set to itself. A static
 * helper fills those properties, shows the window modally and turns the outcome into a bool.
 */
using System.Windows;
using System.Windows.Media;

namespace ServiceMark.Main.Window
{
    public partial class SmMessageBoxWindow : System.Windows.Window
    {
        /// <summary>
        /// 确定Content
        /// </summary>
        public static readonly DependencyProperty IMBOkContentProperty =
            DependencyProperty.Register("IMBOkContent", typeof(string), typeof(SmMessageBoxWindow), new PropertyMetadata("确定"));
        public string IMBOkContent
        {
            get { return (string)GetValue(IMBOkContentProperty); }
            set { SetValue(IMBOkContentProperty, value); }
        }

        /// <summary>
        /// 取消Content
        /// </summary>
        public static readonly DependencyProperty IMBCancelContentProperty =
            DependencyProperty.Register("IMBCancelContent", typeof(string), typeof(SmMessageBoxWindow), new PropertyMetadata("取消"));

        public string IMBCancelContent
        {
            get { return (string)GetValue(IMBCancelContentProperty); }
            set { SetValue(IMBCancelContentProperty, value); }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public static readonly DependencyProperty IMBCaptionProperty =
            DependencyProperty.Register("IMBCaption", typeof(string), typeof(SmMessageBoxWindow), new PropertyMetadata("提示"));

        public string IMBCaption
        {
            get { return (string)GetValue(IMBCaptionProperty); }
            set { SetValue(IMBCaptionProperty, value); }
        }

        /// <summary>
        /// Registered without default metadata, so the image is null unless a caller supplies one.
        /// </summary>
        public static readonly DependencyProperty IMBImageSourceProperty =
            DependencyProperty.Register("IMBImageSource", typeof(ImageSource), typeof(SmMessageBoxWindow));

        public ImageSource IMBImageSource
        {
            get { return (ImageSource)GetValue(IMBImageSourceProperty); }
            set { SetValue(IMBImageSourceProperty, value); }
        }

        /// <summary>
        /// Records which handler ran: true after OK, false after cancel, null after the close
        /// button.
        /// </summary>
        public bool? DResult
        {
            get; set;
        }

        public SmMessageBoxWindow()
        {
            InitializeComponent();
            // Pointing DataContext at the window itself lets the XAML bind directly to the IMB
            // properties.
            this.DataContext = this;
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            DResult = null;
            // Closing without assigning DialogResult means Show's == true check treats this as not
            // confirmed.
            this.Close();
        }

        private void OKClick(object sender, RoutedEventArgs e)
        {
            DResult = true;
            // On a window shown with ShowDialog, assigning DialogResult closes it and becomes
            // ShowDialog's return value.
            DialogResult = true;
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            DResult = false;
            DialogResult = false;
        }
    }

    public static class SmMesssageBox
    {
        /// <summary>
        /// Blocks until the dialog closes and returns true only after OK, so cancel and the close
        /// button both give false; null text arguments replace the default texts too.
        /// </summary>
        public static bool Show(string caption, string okcontent, string cancelcontent, ImageSource imagesource = null)
        {
            SmMessageBoxWindow model = new SmMessageBoxWindow()
            {
                IMBCaption = caption,
                IMBOkContent = okcontent,
                IMBCancelContent = cancelcontent,
                IMBImageSource = imagesource
            };
            return model.ShowDialog() == true;
        }
    }
}
