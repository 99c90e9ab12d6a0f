/*
 * Code-behind for the price-change main view. When loaded, it subscribes to
 * FreshChangePriceMessageEvent through the globally resolved event aggregator. On a reset-focus
 * message it uses the dispatcher to put keyboard focus back into cTextbox. Left mouse presses on
 * its grid are marked handled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cashier.Common.Enums;
using Cashier.Common.Model;
using Cashier.Infrastructure;
using Prism.Events;

namespace Cashier.Main.Views.Pay.Operate
{
    /// <summary>
    /// 零头折让主界面
    /// </summary>
    public partial class FreshChangePriceMainView : UserControl
    {
        public FreshChangePriceMainView()
        {
            InitializeComponent();
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var eventAggregator = GlobalContainer.Resolve<IEventAggregator>();
            // No thread option is given, so Prism calls OnGetFocus on the publisher's thread; that
            // is why the handler moves its work onto the dispatcher.
            eventAggregator.GetEvent<Core.Event.FreshChangePriceMessageEvent>().Subscribe(OnGetFocus);
        }

        /// <summary>
        /// 屏蔽整染error效果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// 重制焦点
        /// </summary>
        /// <param name="message"></param>
        private void OnGetFocus(MessageBase message)
        {
            // Messages with any other OpType are ignored.
            if (message.OpType == MessageOpType.ResetFreshChangeTextBoxFocus)
            {
                // BeginInvoke queues the focus change on the UI thread rather than running it
                // inline on the calling thread.
                Application.Current.Dispatcher.BeginInvoke(() =>
                {
                    // Checking IsFocused first skips refocusing a box that already has focus.
                    if (!this.cTextbox.IsFocused)
                    {
                        this.cTextbox.SetFocus();
                    }

                });
            }
        }
    }
}
