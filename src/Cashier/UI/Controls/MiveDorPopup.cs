/*
 * A Popup that closes itself DelayCloseMillisecond milliseconds after each time it opens. On every
 * Opened event, the previous timer's token source is cancelled and a new one is made. A
 * thread-pool task then waits for the delay and sets IsOpen to false through the Dispatcher. A
 * delay of 1000 ms or less turns auto-close off; the default is 5000.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Cashier.UI.Controls
{
    /// <summary>
    /// 原生Popup控件的扩展，设置一个延迟时间后关闭控件
    /// </summary>
    public class MiveDorPopup : Popup
    {
        /// <summary>
        /// 延迟关闭依赖项
        /// </summary>
        public static readonly DependencyProperty DelayCloseMillisecondProperty =
            DependencyProperty.Register("DelayCloseMillisecond", typeof(int), typeof(MiveDorPopup), new PropertyMetadata(5 * 1000));
        /// <summary>
        /// Holds the token source for the pending auto-close and is replaced on each open; a timer
        /// whose token has been cancelled throws after its delay instead of closing the popup.
        /// </summary>
        private CancellationTokenSource cts;
        public MiveDorPopup()
        {
            this.Opened += MiveDorPopup_Opened;

        }

        private void MiveDorPopup_Opened(object sender, System.EventArgs e)
        {
            int ms = this.DelayCloseMillisecond;
            // Zero, negative values and anything up to 1000 skip the timer, so the popup stays
            // open; with the default 5000 it closes five seconds after opening.
            if (ms > 1000)
            {
                if (cts != null)
                {
                    cts.Cancel();
                }
                cts = new System.Threading.CancellationTokenSource();
                _ = System.Threading.Tasks.Task.Run(async () =>
                {
                    var token = cts.Token;
                    await System.Threading.Tasks.Task.Delay(ms);
                    if (token.IsCancellationRequested)
                        token.ThrowIfCancellationRequested();
                    // IsOpen belongs to the UI thread, and this code runs on a pool thread, so the
                    // change has to be marshalled through the Dispatcher.
                    this.Dispatcher.Invoke(() =>
                    {
                        this.IsOpen = false;
                    });
                }, cts.Token);
            }
        }

        private void MiveDorPopup_Closed(object sender, System.EventArgs e)
        {
        }

        private void MiveDorPopup_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// 延迟关闭依赖属性
        /// </summary>
        public int DelayCloseMillisecond
        {
            get => (int)GetValue(DelayCloseMillisecondProperty);
            set => SetValue(DelayCloseMillisecondProperty, value);
        }
    }
}
