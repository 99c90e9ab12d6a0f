/*
 * A confirmation window derived from XWindow. Its title, icon, button texts, confirm-button colour
 * and button corner radius are dependency properties with Chinese default texts. Confirm and
 * Cancel record the choice twice: in DResult and in DialogResult. Escape and the close button only
 * call Close and leave DResult null. A caller reading DResult can therefore tell an explicit
 * confirm or cancel apart from a plain dismissal.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Cashier.UI.Controls;

namespace Cashier.Client.Assests
{
    /// <summary>
    /// 切换语言弹窗
    /// </summary>
    public partial class SwitchLanguageDialogResult : XWindow
    {
        /// <summary>
        /// The default title is the Chinese word for a notice or prompt. Callers can override it
        /// per dialog.
        /// </summary>
        public static readonly DependencyProperty CustomTitleProperty =
        DependencyProperty.Register("CustomTitle", typeof(string), typeof(SwitchLanguageDialogResult),
            new PropertyMetadata("提示"));

        public static readonly DependencyProperty CustomIconProperty =
            DependencyProperty.Register("CustomIcon", typeof(ImageSource), typeof(SwitchLanguageDialogResult),
            new PropertyMetadata());

        /// <summary>
        /// new (Visibility.Collapsed) is a target-typed new that builds a PropertyMetadata with
        /// that default, so the icon stays hidden unless ShowIcon is set.
        /// </summary>
        public static readonly DependencyProperty ShowIconProperty =
            DependencyProperty.Register("ShowIcon", typeof(Visibility), typeof(SwitchLanguageDialogResult),
                new (Visibility.Collapsed));

        /// <summary>
        /// Empty by default. Nothing in this class fills it, so the caller must set the language
        /// name to show.
        /// </summary>
        public static readonly DependencyProperty TargetLanguageNameProperty =
            DependencyProperty.Register("TargetLanguageName", typeof(string), typeof(SwitchLanguageDialogResult),
                new (""));

        public static readonly DependencyProperty CancelTextProperty =
            DependencyProperty.Register("CancelText", typeof(string), typeof(SwitchLanguageDialogResult),
                new PropertyMetadata("取消"));

        /// <summary>
        /// The default label reads, in Chinese, "confirm the change and restart".
        /// </summary>
        public static readonly DependencyProperty ConfirmTextProperty =
            DependencyProperty.Register("ConfirmText", typeof(string), typeof(SwitchLanguageDialogResult),
                new PropertyMetadata("确定修改并重启"));

        public static readonly DependencyProperty CloseVisibilityProperty =
            DependencyProperty.Register("CloseVisibility", typeof(Visibility), typeof(SwitchLanguageDialogResult),
                new PropertyMetadata(Visibility.Visible));

        // 确认按钮相关属性
        private static SolidColorBrush ConfirmBtnBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#157CF6"));
        /// <summary>
        /// The default is the single static ConfirmBtnBrush, so every dialog that does not set
        /// ConfirmButtonBackground shares one brush object. Its colour string is parsed once, when
        /// the type initialises.
        /// </summary>
        public static readonly DependencyProperty ConfirmButtonBackgroundProperty =
            DependencyProperty.Register("ConfirmButtonBackground", typeof(Brush), typeof(SwitchLanguageDialogResult),
                new PropertyMetadata(ConfirmBtnBrush));

        /// <summary>
        /// Defaults to a radius of 16 on every corner of the OK and Cancel buttons.
        /// </summary>
        public static readonly DependencyProperty OkCancelCornerRadiusProperty =
          DependencyProperty.Register("OkCancelCornerRadius", typeof(CornerRadius), typeof(SwitchLanguageDialogResult),
          new PropertyMetadata(new CornerRadius(16)));



        public string CustomTitle
        {
            get { return (string)GetValue(CustomTitleProperty); }
            set { SetValue(CustomTitleProperty, value); }
        }

        public ImageSource CustomIcon
        {
            get { return (ImageSource)GetValue(CustomIconProperty); }
            set { SetValue(CustomIconProperty, value); }
        }

        public Visibility ShowIcon
        {
            get { return (Visibility)GetValue(ShowIconProperty); }
            set { SetValue(ShowIconProperty, value); }
        }

        public string TargetLanguageName
        {
            get { return (string)GetValue(TargetLanguageNameProperty); }
            set { SetValue(TargetLanguageNameProperty, value); }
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

        public CornerRadius OkCancelCornerRadius
        {
            get { return (CornerRadius)GetValue(OkCancelCornerRadiusProperty); }
            set { SetValue(OkCancelCornerRadiusProperty, value); }
        }

        /// <summary>
        /// Stays null until Confirm or Cancel runs. Closing through Escape or the close button
        /// never touches it, so it remains null in those cases.
        /// </summary>
        public bool? DResult { get; set; } = null;

        public SwitchLanguageDialogResult()
        {
            InitializeComponent();
        }

        private void Confirm_Click(object sender, RoutedEventArgs e)
        {
            DResult = true;
            DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DResult = false;
            DialogResult = false;
        }

        private void win_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Escape is acted on. Other keys pass through, and the event is never marked
            // handled.
            if (e.Key == Key.Escape) this.Close();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

    }
}
