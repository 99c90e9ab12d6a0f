/*
 * Collects WPF key presses into a queue and raises BarcodeScanned with the joined text when a scan
 * is judged complete. Enter completes the scan immediately. A 30 ms DispatcherTimer also completes
 * it after more than 90 ms without keys, but only when 18 to 24 keys are queued. An idle queue of
 * any other length is discarded. The queue has no locking, and the timer ticks on the dispatcher
 * of the creating thread, so key input is expected on that same thread.
 */
using NLog;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Cashier.Service.BarCode
{

    public class BarcodeScanner : IDisposable
    {
        public event Action<string> BarcodeScanned;

        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        // 按键队列
        private Queue<string> keyQueue = new Queue<string>();

        /// <summary>
        /// Runs only while keys are pending: it starts on the first key and stops on completion,
        /// discard or disposal.
        /// </summary>
        private DispatcherTimer inputTimer;
        private const int inputTimeout = 90; // 90毫秒
        private const int timerInterval = 30; // 定时器间隔

        /// <summary>
        /// These inclusive bounds apply only to timer completion; Enter completes a queue of any
        /// length, including an empty one.
        /// </summary>
        private const int minBarcodeLength = 18;
        private const int maxBarcodeLength = 24;

        private readonly IEventAggregator _eventAggregator;

        private bool disposed;  // 标记是否已释放

        public BarcodeScanner()
        {
            inputTimer = new DispatcherTimer();
            inputTimer.Interval = TimeSpan.FromMilliseconds(timerInterval);
            inputTimer.Tick += InputTimer_Tick;
        }


        private DateTime lastKeyPressTime = DateTime.Now;
        //队列长度  
        private int lastQueueCount = 0;

        /// <summary>
        /// Digit keys lose their prefix: D1 gives "1" and NumPad7 gives "7". Every other key uses
        /// its enum name, so A gives "A" and OemMinus gives "OemMinus". Enter is never queued.
        /// </summary>
        public void ProcessKeyInput(Key key)
        {
            // 检查是否已释放
            if (disposed)
            {
                throw new ObjectDisposedException(nameof(BarcodeScanner));
            }

            // 将按键去掉数字前面的D
            var keyText = (key >= Key.D0 && key <= Key.D9) ? (key - Key.D0).ToString()
                : (key >= Key.NumPad0 && key <= Key.NumPad9) ? (key - Key.NumPad0).ToString()
                : key.ToString();

            // 将按键加入队列
            if (key != Key.Enter)
            {
                keyQueue.Enqueue(keyText);
            }

            DateTime now = DateTime.Now;

            // 如果按下回车键，则认为输入完成，开始解析
            if (key == Key.Enter)
            {
                _logger.Info("按下回车键，扫码结束");
                // The Enter path returns before lastKeyPressTime is updated; the timer is stopped
                // inside CompleteInput.
                CompleteInput();
                return;
            }

            lastKeyPressTime = now;

            if (!inputTimer.IsEnabled)
            {
                inputTimer.Start();
            }
        }

        private void CompleteInput()
        {
            if (disposed)
            {
                throw new ObjectDisposedException(nameof(BarcodeScanner));
            }

            // The timer is stopped first so that no tick can act on the queue while handlers run.
            inputTimer.Stop();
            // 合并队列中的所有元素
            string barcode = string.Join("", keyQueue);
            // 输出日志
            _logger.Info("扫码数据：" + barcode);

            // 发布扫码结果
            BarcodeScanned?.Invoke(barcode);
            // Cleared only after the event handlers have received the joined string.
            keyQueue.Clear();
        }

        // 键盘队列定时棱查
        private void InputTimer_Tick(object sender, EventArgs e)
        {
            // Ticks arrive every 30 ms, so an idle scan is noticed roughly 90 to 120 ms after the
            // last key. With 20 keys and a tick 120 ms later, the scan completes; with 10 keys,
            // the queue is cleared instead.
            double idleMilliseconds = (DateTime.Now - lastKeyPressTime).TotalMilliseconds;
            if (idleMilliseconds > inputTimeout
                && keyQueue.Count >= minBarcodeLength
                && keyQueue.Count <= maxBarcodeLength)
            {
                _logger.Info("队列长度在90毫秒内没有增加，长度符合18-24位，则认为输入完成，扫码结束");
                CompleteInput();
                return;
            }
            // Reached when the idle time has passed but the count is outside 18 to 24. Those keys
            // are dropped without any event.
            if (idleMilliseconds > inputTimeout)
            {
                keyQueue.Clear();
                inputTimer.Stop();
                lastQueueCount = 0;
                return;
            }
            // 避免重复触发更新
            if (keyQueue.Count != lastQueueCount)
            {
                lastQueueCount = keyQueue.Count;
            }

        }

        // 实现 IDisposable 接口
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When called from the finalizer (disposing false), only the flag is set, because the
        /// timer and queue are managed objects. After disposal, ProcessKeyInput throws
        /// ObjectDisposedException.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // 释放托管资源
                    if (inputTimer != null)
                    {
                        inputTimer.Stop();
                        inputTimer.Tick -= InputTimer_Tick;
                        inputTimer = null;
                    }

                    if (keyQueue != null)
                    {
                        keyQueue.Clear();
                        keyQueue = null;
                    }
                }

                disposed = true;
            }
        }

        // 终结器
        ~BarcodeScanner()
        {
            Dispose(false);
        }
    }
}
