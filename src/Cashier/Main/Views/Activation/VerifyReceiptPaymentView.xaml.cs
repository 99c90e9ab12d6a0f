/*
 * Hosts the receipt-payment code entry and expects VerifyReceiptPaymentViewModel as its
 * DataContext. Clicks on the code box and digit or Backspace keys are forwarded to that view
 * model, and after each render the code box is given focus.
 */
using Cashier.Main.ViewModels.Activation;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Cashier.Main.Views.Activation
{
    /// <summary>
    /// VerifyReceiptPaymentView.xaml 的交互逻辑
    /// </summary>
    public partial class VerifyReceiptPaymentView : UserControl
    {
        public VerifyReceiptPaymentView()
        {
            InitializeComponent();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Queued at ApplicationIdle so focus moves after layout and rendering settle. A new
            // request is queued on every render pass.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                Verifcat.Focus();
            }), DispatcherPriority.ApplicationIdle);
            
            base.OnRender(drawingContext);
        }

        /// <summary>
        /// 阻止冒泡
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Hands the clicked control to the view model so it can open its keyboard.
        /// </summary>
        private void VerificationCodeTextBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            (this.DataContext as VerifyReceiptPaymentViewModel).OpenKeyboard((UserControl)sender);
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Key key = e.Key;
            int? k = null;
            // Digits map to 0–9 by their offset from the start of the range, because these enum
            // members are contiguous. For example, Key.NumPad7 minus Key.NumPad0 gives 7.
            if (key >= Key.D0 && key <= Key.D9)
            {
                k = key - Key.D0;
            }
            else if (key >= Key.NumPad0 && key <= Key.NumPad9)
            {
                k = key - Key.NumPad0;
            }
            else if (key == Key.Back)
            {
                // Backspace is forwarded as null rather than a digit.
                k = null;
            }
            else
            {
                // Any other key returns without setting Handled, so it still reaches other
                // handlers.
                return;
            }

            (this.DataContext as VerifyReceiptPaymentViewModel).CodeKeyDown(k);
            // Set only for forwarded keys, so they go no further.
            e.Handled = true;
        }


    }
}
