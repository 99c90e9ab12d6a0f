/*
 * A loading overlay window that sizes itself to the main window and ignores mouse presses; its Tip
 * text falls back to the dependency property's default.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Shared.Language.Helper;
using WPFLocalizeExtension.Engine;

namespace Cashier.Common.Toast
{
    /// <summary>
    /// LoadingWindow.xaml 的交互逻辑
    /// </summary>
    [Obsolete("改为LoadingWindowHelper")]
    public partial class LoadingWindow : XWindow
    {
        public static readonly DependencyProperty TipProperty =
           DependencyProperty.Register("Tip", typeof(string), typeof(LoadingWindow), new PropertyMetadata("加载中…"));

        public LoadingWindow()
        {
            InitializeComponent();            
            // The size is copied once, from the main window's actual size; later resizes are not
            // followed, and a null MainWindow throws here.
            this.Height = Application.Current.MainWindow.ActualHeight;
            this.Width = Application.Current.MainWindow.ActualWidth;
        }

        public string Tip
        {
            get => (string)this.GetValue(TipProperty);
            set => this.SetValue(TipProperty, value);
        }

        private void root_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marks every mouse press as handled in the tunnelling phase, so no control in the
            // overlay reacts to clicks.
            e.Handled = true;
            return;
        }
    }
}
