/*
 * Code-behind for a header bar control that exposes a title, an open button's visibility and text,
 * and return and open commands as dependency properties, so a parent view can set or bind them in
 * XAML; the class itself adds nothing beyond InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ServiceMark.Main.UserControls
{
    /// <summary>
    /// HeaderNavView.xaml 的交互逻辑
    /// </summary>
    public partial class HeaderNavView : UserControl
    {
        /// <summary>
        /// Registered without metadata, so Title, BtnText and both commands start as null until a
        /// parent sets them.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string), typeof(HeaderNavView));

        public string Title
        {
            // The CLR wrappers only forward to GetValue and SetValue; bindings and styles write
            // the dependency property directly, so logic added in a wrapper would be bypassed by
            // them.
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        /// <summary>
        /// 打开按钮显示与否
        /// </summary>
        public static readonly DependencyProperty OpenBtnVisProperty = DependencyProperty.Register(nameof(OpenBtnVis), typeof(Visibility), typeof(HeaderNavView), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Defaults to Collapsed through its metadata, so the open button stays hidden unless a
        /// parent sets this to Visible.
        /// </summary>
        public Visibility OpenBtnVis
        {
            get => (Visibility)GetValue(OpenBtnVisProperty);
            set => SetValue(OpenBtnVisProperty, value);
        }

        /// <summary>
        /// 打开按钮文字
        /// </summary>
        public static readonly DependencyProperty BtnTextProperty = DependencyProperty.Register(nameof(BtnText), typeof(string), typeof(HeaderNavView));
        public string BtnText
        {
            get => (string)GetValue(BtnTextProperty);
            set => SetValue(BtnTextProperty, value);
        }

        /// <summary>
        /// 返回命令
        /// </summary>

        public static readonly DependencyProperty ReturnCommandProperty = DependencyProperty.Register(nameof(ReturnCommand), typeof(ICommand), typeof(HeaderNavView));

        public ICommand ReturnCommand
        {
            get => (ICommand)GetValue(ReturnCommandProperty);
            set => SetValue(ReturnCommandProperty, value);
        }

        /// <summary>
        /// 打开命令
        /// </summary>

        public static readonly DependencyProperty OpenCommandProperty = DependencyProperty.Register(nameof(OpenCommand), typeof(ICommand), typeof(HeaderNavView));

        public ICommand OpenCommand
        {
            get => (ICommand)GetValue(OpenCommandProperty);
            set => SetValue(OpenCommandProperty, value);
        }

        public HeaderNavView()
        {
            InitializeComponent();

        }
    }
}
