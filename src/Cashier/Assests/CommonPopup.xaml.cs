/*
 * A popup frame control with Title and parentElement dependency properties and a close button
 * whose effect depends on parentConternerType. In Window mode the button closes the window that
 * contains the control. In Control mode it calls the CloseEvent delegate so the host can remove
 * the popup itself. With None, which is the enum's default value, clicking close does nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Cashier.Assests
{ 
    /// <summary>
    /// CommonPopup.xaml 的交互逻辑
    /// </summary>
    public partial class CommonPopup : UserControl
    {
        public ParentConternerType parentConternerType { get; set; }

        /// <summary>
        /// This is a public delegate field, not an event, so any holder can assign or replace it.
        /// It stays null until the host sets one, and the null-conditional call then skips it.
        /// </summary>
        public Action CloseEvent;

        public UIElement parentElement
        {
            get { return (UIElement)GetValue(parentElementProperty); }
            set { SetValue(parentElementProperty, value); }
        }

        public static readonly DependencyProperty parentElementProperty = DependencyProperty.Register("parentElement", typeof(UIElement), typeof(CommonPopup), new PropertyMetadata(null));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(CommonPopup), new PropertyMetadata(""));


        public CommonPopup()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (parentConternerType == ParentConternerType.Window)
            {
                // Window.GetWindow returns null while the control is not hosted in a window, hence
                // the check before closing.
                var window = Window.GetWindow(this);
                if (window != null)
                {
                    window.Close();
                }
            }
            else if (parentConternerType == ParentConternerType.Control)
            {
                CloseEvent?.Invoke();  
            }
        }
    }

    /// <summary>
    /// 父容器类型
    /// </summary>
    public enum ParentConternerType
    {
        None,
        Window,
        Control
    }
}
