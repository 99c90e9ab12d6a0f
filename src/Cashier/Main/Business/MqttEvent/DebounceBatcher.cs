/*
 * Gathers queued requests into batches on one background consumer and hands each batch to the send
 * callback. A batch is sent when a timer started by its first request expires, when its
 * distinct-id count reaches the maximum, or when the optional check returns true. Producers only
 * call Enqueue. The consumer loop alone takes requests, builds the batch and flushes it. The timer
 * callback only sets a flag under the shared lock, which the loop reads at the start of each pass.
 */
using System.Collections.Concurrent;
using Timer = System.Threading.Timer;

namespace Cashier.Main.Business.MqttEvent
{
    /// <summary>
    /// 防抖批处理器（单消费者 + BlockingCollection）
    /// 1、需在一定时间内，如500毫秒之内，数据没有增加，则进行发送，造成优化的目的
    /// 2、当数据量到达一定时，如300个，则进行提前发送，防止推送报文过大的情况出现
    /// </summary>
    public sealed class DebounceBatcher<TItem> : IDisposable
    {
        /// <summary>
        /// Producers add to this queue from any thread, and only the consumer loop takes from it.
        /// </summary>
        private readonly BlockingCollection<BatchRequest<TItem>> _queue;

        // 配置
        private readonly int _maxCount;
        private readonly TimeSpan _delay;
        private readonly Func<List<TItem>, Task> _sendAsync;
        private readonly Timer _timer;

        // 状态（加锁访问）
        private List<TItem> _items = [];
        /// <summary>
        /// Size limits count distinct ids, not items, so ids {1,2} followed by {2,3} count as 3.
        /// </summary>
        private List<long> _ids = [];
        private Func<bool> _preBreakCheck;
        private bool _processing; // 标记当前批次是否处于“聚合中”
        private readonly object _syncRoot = new();
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        private readonly string _name;

        // 后台消费循环
        private readonly CancellationTokenSource _cts = new();
        /// <summary>
        /// Set by the timer callback, then read and cleared by the consumer loop, always under
        /// _syncRoot.
        /// </summary>
        private bool _flushRequested = false;
        private Task? _loopTask;


        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="name"></param>
        /// <param name="maxCount"></param>
        /// <param name="delay"></param>
        /// <param name="sendAsync"></param>
        /// <param name="preBreakCheck">支持额外的业务自定义处理</param>
        public DebounceBatcher(string name, int maxCount, TimeSpan delay,
            Func<List<TItem>, Task> sendAsync, Func<bool>? preBreakCheck = null)
        {
            _name = name;
            _maxCount = maxCount;
            _delay = delay;
            _sendAsync = sendAsync;
            _preBreakCheck = preBreakCheck;

            _queue = new (); // FIFO

            _items = [];
            _ids = [];

            // 初始化 Timer（单个后台线程）
            _timer = new Timer(_ => TimerCall(), null, Timeout.Infinite, Timeout.Infinite);

            // The loop starts at once and runs until Dispose cancels the token.
            _loopTask = Task.Run(() => ConsumerLoopAsync(_cts.Token));
        }

        /// <summary>
        /// 队列消费入口
        /// </summary>
        public void Enqueue(BatchRequest<TItem> request)
        {
            _queue.Add(request);
        }

        /// <summary>
        /// 队列消费主体方法
        /// </summary>
        /// <returns></returns>
        private async Task ConsumerLoopAsync(CancellationToken ct)
        {
            while (!ct.IsCancellationRequested)
            {
                try
                {
                    // 1. 先看要不要强刷
                    bool force;
                    lock (_syncRoot)
                    {
                        force = _flushRequested;
                        _flushRequested = false;
                    }
                    // The flag is checked before taking a new request, so a timed-out batch is
                    // sent before later requests join it. With an empty queue, the 100 ms wait
                    // means a timed flush can lag by up to about 100 ms.
                    if (force)
                        await FlushAsync().ConfigureAwait(false);

                    // 2. 非阻塞取请求
                    if (!_queue.TryTake(out var req, 0))
                    {
                        // 3. 无请求：短暂等待
                        await Task.Delay(100, ct).ConfigureAwait(false);
                        continue;
                    }

                    //4. 聚合数据并检查发送条件
                    bool needSend = false;
                    lock (_syncRoot)
                    {
                        // Only a batch's first request arms the timer, and later requests do not
                        // restart it. With a delay of 500 ms, a batch is sent about 500 ms after
                        // its first request, however many requests follow.
                        if (!_processing)
                        {
                            _processing = true;
                            _ids = [];
                            _timer.Change(_delay, Timeout.InfiniteTimeSpan);
                        }

                        _items.Add(req.Items);  //添加数据
                        if (req.Ids != null)
                            _ids.AddRange(req.Ids); //添加ID，留有扩展用

                        // The distinct count is recomputed over all ids in the batch on each
                        // request.
                        var count =_ids.Distinct().Count();
                        //满足额外的业务条件，直接发送
                        if (_preBreakCheck != null && _preBreakCheck())
                        {
                            // 取消后续计时器
                            _timer.Change(Timeout.Infinite, Timeout.Infinite);

                            _logger.Info($"【{_name}】提前熔断，数量：{count}");
                            needSend = true;
                        }
                        else if (count >= _maxCount)
                        {
                            // 取消后续计时器
                            _timer.Change(Timeout.Infinite, Timeout.Infinite);

                            _logger.Info($"【{_name}】触发熔断，数量熔断，数量：{count}");
                            needSend = true;
                        }
                    }
                    if (needSend)
                        await FlushAsync().ConfigureAwait(false);

                }
                catch (OperationCanceledException) when (ct.IsCancellationRequested)
                {
                    // Task.Delay throws when the token is cancelled, and this ends the loop.
                    break;
                }
                catch (Exception e)
                {
                    // Other exceptions, including those from the send callback, are logged and the
                    // loop keeps running. The batch was already cleared in FlushAsync, so it is
                    // not sent again.
                    _logger.Error(e, $"【{_name}】消费循环处理异常");
                }
            }
        }

        private void TimerCall()
        {
            lock (_syncRoot)
            {
                // Skips a timer that fires after a size or check flush has already ended the
                // batch.
                if (!_processing)
                    return;

                _processing = false;

                _logger.Info($"【{_name}】触发熔断，时间熔断，数量：{_ids.Distinct().Count()}");

                //定时器线程里不做异步发送，而是置位，让消费者线程去 flush
                _flushRequested = true;
            }   
        }

        private async Task FlushAsync()
        {
            List<TItem> copy;
            lock (_syncRoot)
            {
                // Clearing this makes the next request start a new batch and re-arm the timer.
                _processing = false;

                if (_items.Count == 0)
                    return;

                // 最终结果
                copy = [.. _items];
                _items = [];
                _ids = [];
            }

            await _sendAsync(copy); // 一次批量发送
        }

        public void Dispose()
        {
            _cts.Cancel();
            _timer.Dispose();
            try
            {
                // Waits at most two seconds for the loop, and any exception from the wait is
                // ignored.
                _loopTask?.Wait(TimeSpan.FromSeconds(2));
            }
            catch (Exception)
            {

            }    
            _cts.Dispose();
        }

    }
}
