/*
 * Shows a payment-failure view that leaves on its own. Loading creates a dispatcher timer whose
 * tick calls Stop. Stop halts the timer and publishes a Back message through the Prism event
 * aggregator. Unloading also halts the timer, so no tick fires after the view is gone.
 */
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Model;
using Cashier.Infrastructure;
using Prism.Events;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Cashier.Main.Views.Pay.PayResult
{
    /// <summary>
    /// PayFailView.xaml 的交互逻辑
    /// </summary>
    public partial class PayFailView : UserControl
    {
        private DispatcherTimer dispatcherTimer;

        public PayFailView()
        {
            InitializeComponent();

            this.Loaded += PayComplatedView_Loaded;
            this.Unloaded += PayFailView_Unloaded;
        }

        /// <summary>
        /// Starts a five-second timer on load; its first tick calls Stop, which sends the view
        /// back.
        /// </summary>
        private void PayComplatedView_Loaded(object sender, RoutedEventArgs e)
        {
            //启动定时器
            if (dispatcherTimer != null)
            {
                // Without this, a second Loaded event would leave the earlier timer running, and
                // it would still tick and publish Back as well.
                dispatcherTimer.Stop();
            }
            dispatcherTimer = new DispatcherTimer(DispatcherPriority.Normal, Application.Current.Dispatcher);
            dispatcherTimer.Interval = TimeSpan.FromSeconds(5);
            dispatcherTimer.Tick += Timer_Tick;
            dispatcherTimer.Start();
        }

        private void PayFailView_Unloaded(object sender, RoutedEventArgs e)
        {
            if (dispatcherTimer != null)
            {
                dispatcherTimer.Stop();
            }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            Stop();
        }
        /// <summary>
        /// 停止定时器并返回
        /// </summary>
        public void Stop()
        {
            // A DispatcherTimer keeps ticking until stopped, so stopping it first means a single
            // Back is published per load, even when Stop is called directly.
            if (dispatcherTimer != null)
            {
                dispatcherTimer.Stop();
            }
            this.Dispatcher.Invoke(() =>
            {
                
            });
            //发布事件，关闭当前窗口
            var eventAgg = GlobalContainer.Resolve<IEventAggregator>();
            eventAgg.GetEvent<MainMessageEvent>().Publish(new MessageBase(MessageOpType.Back));
        }
    }
}
