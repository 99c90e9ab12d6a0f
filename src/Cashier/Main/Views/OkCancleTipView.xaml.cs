/*
 * Confirm/cancel prompt that reports its outcome through SelectedResultAction, passing the
 * caller-supplied parent and content back unchanged. The OK button and Enter report true, while
 * Cancel, Escape and the subtitle close command report false. The keyboard handler is attached to
 * txtFocus only while it has focus, and Loaded moves focus there.
 */
using PropertyChanged;
using Prism.Commands;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views
{
    /// <summary>
    /// OkCancleTipView.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class OkCancleTipView : UserControl
    {
        public Action<bool, FrameworkElement, object> SelectedResultAction;
        public FrameworkElement parent { get; set; }
        public string TipContent { get; set; }
        public object content { get; set; }

        public OkCancleTipView()
        {
            InitializeComponent();
            Loaded += OkCancleTipView_Loaded;
            txtFocus.GotFocus += TxtFocus_GotFocus;
            txtFocus.LostFocus += TxtFocus_LostFocus;
            // The subtitle bar's close button counts as a cancel.
            subTitle.SubTitleBarCloseCommand = new DelegateCommand(() =>
            {
                SelectedResultAction?.Invoke(false, parent, content);
            });
        }
        private void TxtFocus_LostFocus(object sender, RoutedEventArgs e)
        {
            // Detaching here pairs with attaching on GotFocus, so at most one subscription exists
            // at a time.
            txtFocus.PreviewKeyDown -= txtFocus_PreviewKeyUp;
        }

        private void TxtFocus_GotFocus(object sender, RoutedEventArgs e)
        {
            txtFocus.PreviewKeyDown += txtFocus_PreviewKeyUp;
        }

        private void OkCancleTipView_Loaded(object sender, RoutedEventArgs e)
        {
            // Blocks the UI thread for 10 ms, then queues Focus through the dispatcher so it runs
            // after the current Loaded processing.
            Thread.Sleep(10);
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.txtFocus.Focus();
            }), null);
        }      

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            SelectedResultAction?.Invoke(true, parent, content);
        }

        private void cancleButton_Click(object sender, RoutedEventArgs e)
        {
            SelectedResultAction?.Invoke(false, parent, content);
        }

        private void txtFocus_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Every key is swallowed, so txtFocus receives no typed text and serves only as a key
            // sink.
            e.Handled = true;
            
            if (e.Key == Key.Escape)
            {
                SelectedResultAction?.Invoke(false, parent, content);
            }
            else if (e.Key == Key.Enter)
            {
                SelectedResultAction?.Invoke(true, parent, content);
            }
        }
    }
}
