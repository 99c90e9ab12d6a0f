/*
 * Base window for the cashier UI that exposes title bar, logo, close button, corner radius,
 * content margin and mask settings as dependency properties for its template. Its handlers tie the
 * window to a LibViewModelBase DataContext. On Loaded it calls InitData when AutoInitDataOnLoaded
 * is set, on Closing it cancels the close if ValidateClosing returns false, and Escape closes the
 * window when EscExit is set.
 */
using Cashier.UI.ViewModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace Cashier.UI.Controls
{
    public class XWindow : Window
    {
        /// <summary>
        /// When true, this flag keeps Escape from closing the window; being readonly, it can be set
        /// only during construction.
        /// </summary>
        private readonly bool _isEscRegistered;

        #region properties

        public static readonly DependencyProperty ShowTitleBarProperty = DependencyProperty.Register(
            "ShowTitleBar",
            typeof(bool),
            typeof(XWindow),
            new PropertyMetadata(true)
            );

        public static readonly DependencyProperty ShowTitleLogoProperty = DependencyProperty.Register(
            "ShowTitleLogo",
            typeof(bool),
            typeof(XWindow),
            new PropertyMetadata(false)
        );

        public static readonly DependencyProperty ShowTitleCloserProperty = DependencyProperty.Register(
            "ShowTitleCloser",
            typeof(bool),
            typeof(XWindow),
            new PropertyMetadata(true)
        );

        /// <summary>
        /// CornerRadius, ContentContainerMargin and ShowMask are registered without metadata, so
        /// they default to zero radius, zero thickness and false.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            "CornerRadius",
            typeof(CornerRadius),
            typeof(XWindow)
        );

        public static readonly DependencyProperty ContentContainerMarginProperty = DependencyProperty.Register(
            "ContentContainerMargin",
            typeof(Thickness),
            typeof(XWindow)
        );

        public static readonly DependencyProperty ShowMaskProperty = DependencyProperty.Register(
            "ShowMask",
            typeof(bool),
            typeof(XWindow)
        );
        #endregion

        /// <summary>
        /// 窗口视图，被关闭后的返回结果
        /// </summary>
        public string ShowResult { get; set; }

        /// <summary>
        /// 设置显示标题栏
        /// </summary>
        public bool ShowTitleBar
        {
            get { return (bool)GetValue(ShowTitleBarProperty); }
            set { SetValue(ShowTitleBarProperty, value); }
        }

        /// <summary>
        /// 设置显示logo
        /// </summary>
        public bool ShowTitleLogo
        {
            get { return (bool)GetValue(ShowTitleLogoProperty); }
            set { SetValue(ShowTitleLogoProperty, value); }
        }

        /// <summary>
        /// 设置显示关闭按钮
        /// </summary>
        public bool ShowTitleCloser
        {
            get { return (bool)GetValue(ShowTitleCloserProperty); }
            set { SetValue(ShowTitleCloserProperty, value); }
        }

        /// <summary>
        /// 所有按钮右上角的边框圆角
        /// </summary>
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        /// <summary>
        /// 边框的Margin
        /// </summary>
        public Thickness ContentContainerMargin
        {
            get { return (Thickness)GetValue(ContentContainerMarginProperty); }
            set { SetValue(ContentContainerMarginProperty, value); }
        }

        /// <summary>
        /// 显示窗口最底部的蒙版层
        /// </summary>
        public bool ShowMask
        {
            get { return (bool)GetValue(ShowMaskProperty); }
            set { SetValue(ShowMaskProperty, value); }
        }

        /// <summary>
        /// 使用ESC退出窗口
        /// </summary>
        public bool EscExit { get; set; }
        /// <summary>
        /// Defaults to false here, unlike in XUserControl, so a window must opt in before InitData
        /// runs on load.
        /// </summary>
        public bool AutoInitDataOnLoaded { get; set; }
        /// <summary>
        /// Init runs on every Loaded before InitData. With AutoInitDataOnLoaded set, a view model
        /// in design mode is still skipped.
        /// </summary>
        private void XWindow_Loaded(object sender, RoutedEventArgs e)
        {

            Init();

            if (this.AutoInitDataOnLoaded)
            {
                if (DataContext is LibViewModelBase vm && (!vm.IsInDesignMode))
                {
                    vm.InitData();
                }
            }
        }
        private void Init()
        {

        }


        /// <summary>
        /// Any LibViewModelBase DataContext can veto closing: when ValidateClosing returns false
        /// the close is cancelled, which also stops closes started by the Escape handler or by a
        /// DialogResult assignment. Other DataContexts never block closing.
        /// </summary>
        private void XWindow_Closing(object? sender, CancelEventArgs e)
        {
            if (DataContext is LibViewModelBase vm)
            {
                if (!vm.ValidateClosing())
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Escape closes the window only when EscExit is true and _isEscRegistered is false. The
        /// key is marked handled only in that case, so otherwise other handlers still see it.
        /// XWindow_Closing can still cancel this close.
        /// </summary>
        private void XWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                if (EscExit && !_isEscRegistered)
                {
                    Close();
                    e.Handled = true;
                }
            }
        }
    }
}
