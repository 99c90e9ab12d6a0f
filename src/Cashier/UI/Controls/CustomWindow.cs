/*
 * Provides a base window for cashier screens that starts maximized in normal runs but in Normal
 * state and not topmost when a debugger is attached. It exposes title-bar data (title, subtitle,
 * store, staff, online flag, child content) as dependency properties, and images, brushes and
 * result values as plain properties. Escape closes the window when IsClose is true, and losing
 * visibility hands the window to CloseAction. CustomWindow_Loaded finds the named minimize and
 * return buttons in the visual tree and attaches their click handlers, and CustomWindow_Unloaded
 * detaches the same handlers, so a reload after an unload does not subscribe them twice.
 */
using Cashier.UI.Util;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Cashier.UI.Controls
{
    public partial class CustomWindow : Window
    {
        public static readonly DependencyProperty IsLineOnProperty = DependencyProperty.Register(
                 "IsLineOn",
                 typeof(bool),
                 typeof(CustomWindow),
                 new PropertyMetadata(false)
       );



        public static readonly DependencyProperty TitleBarTitleProperty = DependencyProperty.Register(
                "TitleBarTitle",
                typeof(string),
                typeof(CustomWindow),
                new PropertyMetadata("")
        );
        /// <summary>
        /// Unlike the other string properties, SubTitle defaults to a fixed Chinese caption rather
        /// than an empty string.
        /// </summary>
        public static readonly DependencyProperty SubTitleProperty = DependencyProperty.Register(
                "SubTitle",
                typeof(string),
                typeof(CustomWindow),
                new PropertyMetadata("会员注册")
      );
        public static readonly DependencyProperty StoreNameProperty = DependencyProperty.Register(
                    "StoreName",
                    typeof(string),
                    typeof(CustomWindow),
                    new PropertyMetadata("")
        );

        public static readonly DependencyProperty StaffIDProperty = DependencyProperty.Register(
                "StaffID",
                typeof(string),
                typeof(CustomWindow),
                new PropertyMetadata("")
      );

        public static readonly DependencyProperty IsOnlineProperty = DependencyProperty.Register(
                "IsOnline",
                typeof(bool),
                typeof(CustomWindow),
                new PropertyMetadata(false)
      );


        /// <summary>
        /// Holds the element shown inside the window; it stays null until a caller assigns one.
        /// </summary>
        public static readonly DependencyProperty ChildContentProperty = DependencyProperty.Register(
             "ChildContent",
             typeof(System.Windows.FrameworkElement),
             typeof(CustomWindow),
             new PropertyMetadata(null)
     );

        /// <summary>
        /// default vaule :false
        /// </summary>
        public bool IsLineOn
        {
            get { return (bool)GetValue(IsLineOnProperty); }
            set { SetValue(IsLineOnProperty, value); }
        }



        public string TitleBarTitle
        {
            get { return (string)GetValue(TitleBarTitleProperty); }
            set { SetValue(TitleBarTitleProperty, value); }
        }

        public string SubTitle
        {
            get { return (string)GetValue(SubTitleProperty); }
            set { SetValue(SubTitleProperty, value); }
        }

        public string StoreName
        {
            get { return (string)GetValue(StoreNameProperty); }
            set { SetValue(StoreNameProperty, value); }
        }

        public string StaffID
        {
            get { return (string)GetValue(StaffIDProperty); }
            set { SetValue(StaffIDProperty, value); }
        }

        public bool IsOnline
        {
            get { return (bool)GetValue(IsOnlineProperty); }
            set { SetValue(IsOnlineProperty, value); }
        }


        /// <summary>
        /// default bool true
        /// </summary>
        public bool IsClose { get; set; } = true;

        public FrameworkElement ChildContent
        {
            get { return (FrameworkElement)GetValue(ChildContentProperty); }
            set { SetValue(ChildContentProperty, value); }
        }

        /// <summary>
        /// 子页面title
        /// </summary>
        public string? ChildTitle { get; set; }

        /// <summary>
        /// 默认TitleBar高度为54
        /// </summary>
        public double TitleBarHeight { get; set; } = 54;
        /// <summary>
        /// Like the image and brush properties below, this is a plain auto-property rather than a
        /// dependency property, so it raises no change notification and a value changed after
        /// bindings have read it does not reach the UI.
        /// </summary>
        public CornerRadius CornerRadius { get; set; }


        public ImageSource? TitleBarIco { get; set; }
        public Brush TitleBarBackground { get; set; }
        public Brush TitleBarForground { get; set; }
        public ImageSource? LineOnImageSource { get; set; }
        public ImageSource? LineOffImageSource { get; set; }
        public ImageSource? MinNomalImageSource { get; set; }
        public ImageSource? MinMouseOverImageSource { get; set; }
        public ImageSource? CloseNomalImageSource { get; set; }
        public ImageSource? CloseMouseOverImageSource { get; set; }
        public string? ShowResult { get; set; }
        public decimal Amount { get; set; }
        public object? ShowObjectResult { get; set; }


        /// <summary>
        /// Backing field for ParentWindow; it is set only through that property's setter.
        /// </summary>
        private Window? parentWindow;
        public bool ShowDialogResult { get; set; }

        public Action<CustomWindow> CloseAction { get; set; }
        public Window? ParentWindow
        {
            get
            {
                return parentWindow;
            }
            // The parent is always stored, but only under a debugger are its size and position
            // copied onto this window, so the non-maximized debug window lines up with the parent.
            // In that case value must be non-null, because its Width, Height, Left and Top are
            // read.
            set
            {
                parentWindow = value;
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    this.WindowState = WindowState.Normal;
                    this.Width = value.Width;
                    this.Height = value.Height;
                    this.Left = value.Left;
                    this.Top = value.Top;
                }
            }
        }

        /// <summary>
        /// The debugger check decides the window's state once, at construction; later changes to
        /// the debugger state have no effect on an existing window.
        /// </summary>
        public CustomWindow()
        {
            if (System.Diagnostics.Debugger.IsAttached)
            {
                this.WindowState = WindowState.Normal;
                this.Topmost = false;
            }
            else
            {
                this.WindowState = WindowState.Maximized;
            }

            // Both handlers are attached once per instance here and never removed, so they live as
            // long as the window.
            IsVisibleChanged += CustomWindow_IsVisibleChanged;
            KeyUp += new KeyEventHandler(this.CustomWindow_KeyUp);
            // The current Icon is passed to ResourceUtil.BuildLogoBitmapImage and replaced by
            // whatever it returns.
            this.Icon = ResourceUtil.BuildLogoBitmapImage(this.Icon);
        }

        /// <summary>
        /// Reacts on KeyUp, so the close happens when Escape is released. With IsClose false the
        /// key is ignored and the event is not marked handled.
        /// </summary>
        private void CustomWindow_KeyUp(object sender, KeyEventArgs e)
        {

            if (e.Key == Key.Escape)
            {
                if (this.IsClose == true)
                {
                    this.Close();
                }
            }

        }



        /// <summary>
        /// Hiding or closing the window runs CloseAction with this window.
        /// </summary>
        private void CustomWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // e.NewValue is the new IsVisible value. Only the change to hidden runs CloseAction,
            // so a window that is hidden and shown several times runs it once per hide. A null
            // CloseAction is skipped.
            if (!(bool)e.NewValue)
            {
                CloseAction?.Invoke(this);
            }
        }

        /// <summary>
        /// Mirror of CustomWindow_Loaded: it removes the same two handlers from the same named
        /// buttons.
        /// </summary>
        private void CustomWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            CustomButton minimizeBtn = UiComponentHelper.FindVisualChildItem<CustomButton>(this, "minState");
            if (minimizeBtn != null)
            {
                minimizeBtn.Click -= MinWindowState;
            }
            CustomButton returnBtn = UiComponentHelper.FindVisualChildItem<CustomButton>(this, "return");
            if (returnBtn != null)
            {
                returnBtn.Click -= CustomButton_Click;
            }
        }

        private void CustomWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // FindVisualChildItem searches this window's visual tree for a CustomButton with the
            // given name. A template without that button yields null, which is skipped, so the
            // button is optional.
            CustomButton minimizeBtn = UiComponentHelper.FindVisualChildItem<CustomButton>(this, "minState");
            if (minimizeBtn != null)
            {
                minimizeBtn.Click += MinWindowState;
            }
            CustomButton returnBtn = UiComponentHelper.FindVisualChildItem<CustomButton>(this, "return");
            if (returnBtn != null)
            {
                returnBtn.Click += CustomButton_Click;
            }
        }
        /// <summary>
        /// Minimizes instead of closing, so the window stays visible as far as IsVisible is
        /// concerned and CloseAction does not run.
        /// </summary>
        private void MinWindowState(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// The return button closes the window outright and ignores IsClose, which only governs the
        /// Escape key.
        /// </summary>
        private void CustomButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
