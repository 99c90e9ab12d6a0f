/*
 * Collects take-order messages per order number and hands them to IotTakeOrderService in batches.
 * SendMessageToOrder puts each message into its order's BlockingCollection, creating an
 * OrderProcessingContext and a background loop on first use. The loop polls the collection, sends
 * messages older than three days on at once marked as expired, and buffers the rest. A one-shot
 * two-second timer flushes the buffer in business order: type 100 first, then each group by
 * MessageTime. After that flush the context is closed, removed and disposed, and unread messages
 * are re-sent so a fresh context takes them. A full or ten-second-old buffer is flushed early.
 */
using Cashier.Main.Business.MqttEvent.Handler.TakeOrder.Model;
using Cashier.Infrastructure.Helper;
using Infrastructure.Interfaces;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Cashier.Main.Business.MqttEvent.Handler.TakeOrder
{
    public class TakeOrderMessageProcessor : IDisposable
    {
        /// <summary>
        /// Holds at most one live context per order number. TryAdd in LaunchOrderMessageProcessor
        /// and TryRemove in CleanupOrderProcessor mark the start and end of each context's life.
        /// </summary>
        private readonly ConcurrentDictionary<string, OrderProcessingContext> _orderContexts = new();
        private readonly IotTakeOrderService _iotTakeOrderService;

        // 性能优化参数
        private const int MESSAGE_EXPIRE_TIME_MS = 259200000; // 消息过期时间：3天 (259200000ms) 

        /// <summary>
        /// Sets each context's life span: the timer flushes once after this delay, and the context
        /// is then torn down.
        /// </summary>
        private const double BUFFER_TIME_MS = 2000; // 缓冲时间：2000毫秒
        /// <summary>
        /// Measured from FirstMessageTime, which is set when the context is created and reset after
        /// every flush.
        /// </summary>
        private const int MAX_WAIT_TIME_MS = 10000; // 最大等待时间：10秒
        /// <summary>
        /// A buffer of this many messages forces an immediate flush. CleanupOrderProcessor also
        /// uses this value as a 100 ms pause.
        /// </summary>
        private const int MAX_BUFFER_SIZE = 100; // 最大缓冲大小

        /// <summary>
        /// Once set, SendMessageToOrder and LaunchOrderMessageProcessor refuse all work.
        /// </summary>
        private bool _disposed = false;

        public TakeOrderMessageProcessor(IotTakeOrderService iotTakeOrderService)
        {
            _iotTakeOrderService = iotTakeOrderService;
        }

        /// <summary>
        /// When callers race, only the one whose TryAdd succeeds starts a loop; the others return
        /// and use the existing context. The loop runs on the thread pool and is not awaited.
        /// </summary>
        public void LaunchOrderMessageProcessor(string orderNo)
        {
            if (string.IsNullOrEmpty(orderNo) || _disposed)
                return;

            var context = new OrderProcessingContext(orderNo);
            if (!_orderContexts.TryAdd(orderNo, context))
                return; // 订单已存在

            // 启动订单处理任务
            _ = Task.Run(async () => await ProcessOrderMessagesAsync(context));
        }

        /// <summary>
        /// Loops until the message lands in a context that still accepts additions. Add throws
        /// InvalidOperationException once MarkAsClosed has called CompleteAdding, so the loop looks
        /// the order up again. After cleanup has removed the old context, it launches a new one.
        /// Returns false when disposed, when inputs are missing, or when no context exists even
        /// after a launch.
        /// </summary>
        public bool SendMessageToOrder(string orderNo, OrderMessage message)
        {
            if (_disposed || string.IsNullOrEmpty(orderNo) || message == null)
                return false;

            while (true)
            {
                if (!_orderContexts.TryGetValue(orderNo, out var context))
                {
                    LaunchOrderMessageProcessor(orderNo);
                    if (!_orderContexts.TryGetValue(orderNo, out context))
                        return false;
                }

                try
                {
                    context.MessageCollection.Add(message);
                    return true;
                }
                catch (InvalidOperationException)
                {
                    // 上下文已关闭，重新查找或创建新的上下文
                }
            }
        }


        /// <summary>
        /// Runs the reader and the one-shot buffer timer side by side. WhenAny returns as soon as
        /// either ends, normally once the timer has flushed, and finally tears the context down.
        /// </summary>
        private async Task ProcessOrderMessagesAsync(OrderProcessingContext context)
        {
            var orderNo = context.OrderNo;
            var ct = context.Cts.Token;

            try
            {
                // 启动消息读取和缓冲处理
                context.BufferTimer = TimeSpan.FromMilliseconds(BUFFER_TIME_MS); // 2000毫秒

               

                // 启动缓冲处理定时器
                var bufferProcessorTask = ProcessMessageBufferWithTimer(context, ct);
             

                // 等待任一任务完成
                await Task.WhenAny(ReadMessagesFromChannel(context, ct), bufferProcessorTask);
            }
            catch (OperationCanceledException) when (ct.IsCancellationRequested)
            {
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"订单 {orderNo} 消息处理循环异常");
            }
            finally
            {
                // 清理资源
                await CleanupOrderProcessor(orderNo);
            }
        }

        /// <summary>
        /// Polls with a zero timeout and sleeps 50 ms when the collection is empty, so a
        /// cancellation is seen within one sleep. Task.Delay throws once the token is cancelled,
        /// which ends the loop.
        /// </summary>
        private async Task ReadMessagesFromChannel(OrderProcessingContext context, CancellationToken ct)
        {
            // 使用CancellationToken处理取消
            await Task.Run(async () =>
            {
                while (!ct.IsCancellationRequested)
                {
                    if (!context.MessageCollection.TryTake(out var message, 0))
                    {
                        await Task.Delay(50, ct).ConfigureAwait(false);
                        continue;
                    }

                    // Messages more than three days old skip the buffer and its ordering and go
                    // straight to the service flagged as expired. A failure is logged so the loop
                    // continues.
                    if (IsMessageExpired(message))
                    {
                        _logger.Info($"消息已过期，跳过处理: orderNo={context.OrderNo}, type={message.MessageType}");
                        try
                        {
                            await ProcessSingleMessage(message, true);
                        }
                        catch (Exception ex)
                        {
                            _logger.Error(ex, $"处理过期消息失败: order={context.OrderNo}, type={message.MessageType}");
                        }
                        continue;
                    }

                    // 添加到缓冲区
                    await BufferMessage(context, message, ct);
                }
            });
        }

        /// <summary>
        /// 定时器驱动的消息缓冲处理
        /// </summary>
        private async Task ProcessMessageBufferWithTimer(OrderProcessingContext context, CancellationToken ct)
        {
            // The delay is not tied to ct, so the flush runs after the full interval. If the token
            // was cancelled by then, WaitAsync throws and the catch flushes again with
            // CancellationToken.None.
            var interval = context.BufferTimer;
            try
            {
                await Task.Delay(interval);
                await ProcessBufferIfNeeded(context, ct);
            }
            catch (OperationCanceledException) when (ct.IsCancellationRequested)
            {
                // 取消前处理剩余消息
                await ProcessBufferIfNeeded(context, CancellationToken.None);
            }
        }

        /// <summary>
        /// 缓冲消息到订单上下文
        /// </summary>
        private async Task BufferMessage(OrderProcessingContext context, OrderMessage message, CancellationToken ct)
        {
            // Takes the same lock as the timer flush, so adding and flushing never overlap. A
            // cancelled token throws here and ends the reader.
            await context.BufferLock.WaitAsync(ct);

            try
            {
                // 检查是否已关闭
                if (context.IsClosed)
                    return;

                // 添加消息到缓冲区
                context.MessageBuffer.Add(message);

                // 检查是否需要立即处理（缓冲区满或超时）
                if (context.MessageBuffer.Count >= MAX_BUFFER_SIZE
                    || (DateTime.UtcNow - context.FirstMessageTime).TotalMilliseconds >= MAX_WAIT_TIME_MS)
                {
                    // Flushes in line when the buffer reaches 100 messages or 10 s have passed
                    // since FirstMessageTime. For example, a first add 10.5 s after context
                    // creation is flushed at once.
                    await ProcessBufferedMessages(context, ct);
                }
            }
            finally
            {
                // 只有当上下文未关闭时才释放信号量
                if (!context.IsClosed)
                {
                    try
                    {
                        // Release is skipped once the context is closed, because Dispose disposes
                        // the semaphore. A Release that loses that race throws
                        // ObjectDisposedException, which is logged and ignored.
                        context.BufferLock.Release();
                    }
                    catch (ObjectDisposedException)
                    {
                        // 上下文已关闭，信号量已释放，无需处理
                        _logger.Warn($"尝试释放已释放的 Semaphore（订单 {context.OrderNo}），忽略");
                    }
                }
            }
        }

        /// <summary>
        /// 检查并处理缓冲区消息（定时器使用）
        /// </summary>
        private async Task ProcessBufferIfNeeded(OrderProcessingContext context, CancellationToken ct)
        {
            // Timer-side counterpart of BufferMessage: it takes the same lock and flushes only a
            // non-empty buffer.
            await context.BufferLock.WaitAsync(ct);
            try
            {
                if (context.MessageBuffer.Count > 0)
                {
                    await ProcessBufferedMessages(context, ct);
                }
            }
            finally
            {
                if (!context.IsClosed)
                {
                    try
                    {
                        context.BufferLock.Release();
                    }
                    catch (ObjectDisposedException)
                    {
                        // 上下文已关闭，信号量已释放，无需处理
                        _logger.Warn($"尝试释放已释放的 Semaphore（订单 {context.OrderNo}），忽略");
                    }
                }
            }
        }

        /// <summary>
        /// 处理缓冲区中的消息
        /// </summary>
        private async Task ProcessBufferedMessages(OrderProcessingContext context, CancellationToken ct)
        {
            // The caller must hold BufferLock. Type 100 messages go first, so the order is
            // received before its status or refund updates. Each group is ordered by the
            // MessageTime strings, so times sort by age only when they share one format and
            // length.
            if (context.MessageBuffer.Count == 0)
                return;

            // 按业务顺序排序消息
            var orderedMessages = new List<OrderMessage>();

            // 1. 先处理 100 开头的消息（确保接单在前）
            orderedMessages.AddRange(
                context.MessageBuffer
                    .Where(x => x.MessageType == 100.ToInt())
                    .OrderBy(m => m.MessageTime)
            );

            // 2. 再处理非 100 的消息（如退款）
            orderedMessages.AddRange(
                context.MessageBuffer
                    .Where(x => x.MessageType != 100.ToInt())
                    .OrderBy(m => m.MessageTime)
            );

            _logger.Info($"处理 {orderedMessages.Count} 条消息: orderNo={context.OrderNo}, " +
                         $"types=[{string.Join(",", orderedMessages.Select(m => m.MessageType))}]");

            // 清空缓冲区
            context.MessageBuffer.Clear();
            // The buffer is cleared and the wait window restarted before any handling, so
            // orderedMessages is a private snapshot and later arrivals start a new batch.
            context.FirstMessageTime = DateTime.UtcNow;

            // 按顺序处理消息
            foreach (var message in orderedMessages)
            {
                // A cancelled token abandons the rest of this batch. Otherwise a failing message
                // is logged and the next one still runs.
                if (ct.IsCancellationRequested)
                    break;

                try
                {
                    await ProcessSingleMessage(message);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, $"处理消息失败: order={context.OrderNo}, type={message.MessageType}");
                }
            }
        }

        // 清理订单处理器资源
        private async Task CleanupOrderProcessor(string orderNo)
        {
            // Only the caller that removes the context cleans it up. Closing it first makes
            // further Add calls throw, which moves senders to a new context. After a 100 ms pause,
            // leftover messages are re-sent through SendMessageToOrder, which starts a fresh
            // context for the same order. Once the processor is disposed, SendMessageToOrder
            // returns false and the leftovers are dropped.
            if (_orderContexts.TryRemove(orderNo, out var context))
            {
                context.MarkAsClosed();  // 先标记关闭
                await Task.Delay(MAX_BUFFER_SIZE);
                // 未读取的消息转交给新的上下文
                while (context.MessageCollection.TryTake(out var pending))
                    SendMessageToOrder(orderNo, pending);
                context.Dispose();       // 再释放资源
            }
        }

        // 资源释放接口
        public void Dispose()
        {
            // Sets _disposed first so that no new contexts start and leftover messages are not
            // re-queued. It then starts cleanup for every current order without awaiting it, and
            // clears the dictionary.
            if (_disposed)
                return;

            _disposed = true;

            Task.WhenAll(
                _orderContexts.Keys.Select(CleanupOrderProcessor)
            );

            _orderContexts.Clear();
        }

        // 实际业务处理方法
        private async Task ProcessSingleMessage(OrderMessage message, bool isMessageExpired = false)
        {
            // 根据消息类型调用不同的处理方法
            switch (message)
            {
                // The concrete message class picks the IotTakeOrderService handler, and an unknown
                // subclass is only logged. Buffered messages use the default false expired flag;
                // the expired path in ReadMessagesFromChannel passes true.
                case UpdateData100 m:
                    await _iotTakeOrderService.HandleUpdateData100(m, isMessageExpired);
                    break;

                case UpdateDataStatusChange sc:
                    await _iotTakeOrderService.HandleUpdateDataStatusChange(sc, isMessageExpired);
                    break;

                case UpdateDataRefund r:
                    await _iotTakeOrderService.HandleUpdateDataStatusRefund(r, isMessageExpired);
                    break;

                default:
                    _logger.Warn("未知消息类型: " + message.GetType().Name);
                    break;
            }
        }


        /// <summary>
        /// 判断消息是否过期
        /// </summary>
        private bool IsMessageExpired(OrderMessage message)
        {
            // An empty MessageTime never expires. The text is first read as a millisecond
            // timestamp via ToLong(0). A result of 0 falls back to parsing 'yyyy-MM-dd HH:mm:ss',
            // and a time that still cannot be parsed also counts as not expired.
            if (String.IsNullOrEmpty(message.MessageTime))
                return false;

            long messageTimestamp = message.MessageTime.ToLong(0);
            if (messageTimestamp == 0)
            {
                var timeString = GetMessageTimestamp(message.MessageTime);
                if (timeString == null) return false;
                messageTimestamp = timeString.Value;
            }

            // 259200000 ms is 3 × 24 × 3600 × 1000, so a message expires once it is more than
            // three days behind the current millisecond clock.
            return GetCurrentTimestamp() - messageTimestamp > MESSAGE_EXPIRE_TIME_MS;
        }

        /// <summary>
        /// 获取当前时间戳
        /// </summary>
        private long GetCurrentTimestamp()
        {
            return DateTimeUtil.GetTimeSMillisSeconds();
        }

        private long? GetMessageTimestamp(string timeStr)
        {
            if (String.IsNullOrEmpty(timeStr))
                return null;
            // AssumeUniversal with AdjustToUniversal reads the text as UTC before converting it to
            // Unix milliseconds.
            if (DateTimeOffset.TryParseExact(
                    timeStr,
                    "yyyy-MM-dd HH:mm:ss",
                    System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.AssumeUniversal |
                    System.Globalization.DateTimeStyles.AdjustToUniversal,
                    out var dateTimeOffset
                ))
            {
                return dateTimeOffset.ToUnixTimeMilliseconds();
            }

            _logger.Warn($"解析时间失败: {timeStr}");
            return null;
        }

        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        // 订单处理上下文
        private class OrderProcessingContext : IDisposable
        {
            /// <summary>
            /// Volatile so that a close made on the cleanup thread is seen by the buffer and timer
            /// code running on other threads.
            /// </summary>
            private volatile bool _isClosed;

            public string OrderNo { get; }
            /// <summary>
            /// Set by ProcessOrderMessagesAsync to BUFFER_TIME_MS before the timer starts.
            /// </summary>
            public TimeSpan BufferTimer { get; set; }
            public CancellationTokenSource LifetimeCts { get; set; }
            // 使用BlockingCollection避免Channel复杂度
            public BlockingCollection<OrderMessage> MessageCollection = new BlockingCollection<OrderMessage>();
            /// <summary>
            /// A plain List, read and changed only by code holding BufferLock.
            /// </summary>
            public List<OrderMessage> MessageBuffer { get; } = new(); // 替代Channel缓冲
            public SemaphoreSlim BufferLock { get; } = new(1, 1);
            /// <summary>
            /// Start of the current 10 s wait window; it is set when the context is created and
            /// reset after every flush.
            /// </summary>
            public DateTime FirstMessageTime { get; set; } = DateTime.UtcNow;
            /// <summary>
            /// Cancelled only by MarkAsClosed, which stops the reader loop and any pending lock
            /// waits.
            /// </summary>
            public CancellationTokenSource Cts { get; } = new();

            public OrderProcessingContext(string orderNo)
            {
                OrderNo = orderNo;
            }

            /// <summary>
            /// 检查是否已关闭
            /// </summary>
            public bool IsClosed => _isClosed;

            /// <summary>
            /// 标记为已关闭（线程安全）
            /// </summary>
            public void MarkAsClosed()
            {
                // The order matters. The flag first blocks buffering and semaphore release.
                // CompleteAdding then makes new Add calls fail, so SendMessageToOrder retries with
                // a new context. Finally, cancelling ends the reader loop.
                _isClosed = true;
                MessageCollection.CompleteAdding();
                Cts.Cancel();
            }

            public void Dispose()
            {
                // Called only from CleanupOrderProcessor after MarkAsClosed. Any later use of the
                // semaphore or the collection throws ObjectDisposedException.
                Cts.Dispose();
                BufferLock.Dispose();
                MessageCollection.Dispose();
            }
        }
    }
}
