/*
 * Queues voice announcements (pickup numbers, a new-order chime and third-party order status
 * reminders) and plays them one at a time on a background task. Producers add items to a normal or
 * a priority list under _queueLock. AddToQueue starts a single consumer, StartPlayQueue, only when
 * none is running, using _isProcessingQueue as the flag. The consumer always drains priority items
 * before normal ones and hands each item to ProcessItemAsync, which picks the sound by MediaType.
 * A timer handler can also pull the last hour's orders from TakeOrderService and queue each of
 * them once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cashier.Common.Extens;
using Infrastructure.Enums;
using Infrastructure.Interfaces;
using Order.Core.Attr;
using Order.Core.Models.TakeOrder;
using Order.Main.Models.TakeOrder;
using Order.Main.sound;

namespace Order.Main.Service
{
    #region 16宫格自动呼叫订单号
    public class CallNumberQueueService
    {
        /// <summary>
        /// Normal FIFO list; items are appended at the end and taken from index 0.
        /// </summary>
        private readonly List<CallNumberItem> _callNumberQueue = new List<CallNumberItem>();
        /// <summary>
        /// Drained completely before any normal item is played, but it does not interrupt an item
        /// that is already playing.
        /// </summary>
        private readonly List<CallNumberItem> _priorityQueue = new List<CallNumberItem>();
        private readonly ILsLogger _logger;
        private readonly object _queueLock = new object();
        /// <summary>
        /// 1 while a StartPlayQueue loop is running, 0 otherwise; it is an int so Interlocked can
        /// switch it atomically.
        /// </summary>
        private int _isProcessingQueue;
        private System.Timers.Timer _timer;
        private TakeOrderService _takeOrderService;

        public CallNumberQueueService(TakeOrderService takeOrderService, ILsLogger logger)
        {
            _takeOrderService = takeOrderService;
            _logger = logger;
            InitCallNumTimer();
        }

        /// <summary>
        /// Reads only the normal list, without taking _queueLock; use GetQueueStatus for both
        /// counts taken under the lock.
        /// </summary>
        public int GetQueueSize()
        {
            return _callNumberQueue.Count;
        }

        public void AddToQueue(List<CallNumberItem> items, bool isPriority = false)
        {
            lock (_queueLock)
            {
                if (isPriority)
                {
                    _priorityQueue.AddRange(items);
                }
                else
                {
                    _callNumberQueue.AddRange(items);
                }

                // The items are added and the flag is checked under the same lock that the
                // consumer holds when it finds both lists empty and resets the flag. So either the
                // running loop will still see these items, or the flag is already 0 and a new loop
                // starts; no item is left waiting.
                if (Interlocked.CompareExchange(ref _isProcessingQueue, 1, 0) == 0)
                {
                    // Fire-and-forget: the caller does not wait for playback, and errors are
                    // handled inside StartPlayQueue.
                    _ = Task.Run(StartPlayQueue);
                }
            }
        }

        /// <summary>
        /// 有新订单后直接播放新订单信息
        /// </summary>
        public void SetNewOrder()
        {
            lock (_queueLock)
            {
                // Only one new-order notice is queued while any priority item is still pending, so
                // a burst of new orders yields a single chime.
                if (_priorityQueue.Count > 0) return;

                // 创建高优先级新订单信息
                var newOrderItem = new CallNumberItem(
                    "新订单",
                    1,
                    "999999",
                    2
                );

                // 加入优先级队列（声明为长度1的List）
                var list = new List<CallNumberItem> { newOrderItem };
                // AddToQueue locks _queueLock again; C# locks are reentrant for the same thread,
                // so this nested call does not deadlock.
                AddToQueue(list, true);
                _logger.Info("新订单通知已添加到队列：orderNO：" + newOrderItem.OrderNo);
            }
        }

        private async Task StartPlayQueue()
        {
            try
            {
                _logger.Info("启动播放队列");
                // Takes one item per pass under the lock, then plays it outside the lock, so
                // producers are not blocked while audio plays.
                while (true)
                {
                    CallNumberItem item = null;

                    lock (_queueLock)
                    {
                        if (_priorityQueue.Count > 0)
                        {
                            item = _priorityQueue[0];
                            _priorityQueue.RemoveAt(0);
                        }
                        else if (_callNumberQueue.Count > 0)
                        {
                            item = _callNumberQueue[0];
                            _callNumberQueue.RemoveAt(0);
                        }
                        else
                        {
                            // 队列空了，立刻退出循环
                            Interlocked.Exchange(ref _isProcessingQueue, 0);
                            // The flag is reset inside the lock before returning; the next
                            // AddToQueue will start a fresh loop.
                            return;
                        }
                    }

                    if (item != null)
                        await ProcessItemAsync(item);

                    // Puts a 100 ms gap between consecutive announcements.
                    await Task.Delay(100);
                }
            }
            catch (Exception ex)
            {
                // ProcessItemAsync catches its own errors, so this only handles failures in the
                // loop itself. Items still queued stay there until the next AddToQueue restarts
                // the loop.
                _logger.Error(ex, "播放时队列出错");
                Interlocked.Exchange(ref _isProcessingQueue, 0);
            }
        }

        private async Task ProcessItemAsync(CallNumberItem item)
        {
            try
            {
                _logger.Info($"处理播报: {item.TakeNo}, MediaType: {item.MediaType}, Order: {item.OrderNo}, OrderChannel: {item.OrderChannel}");
                
                // 根据不同的MediaType执行不同的播放逻辑
                switch (item.MediaType)
                {
                    // The pickup number is announced with a channel-specific sound. For example,
                    // OrderChannel 6 maps to Warm and 4 maps to Mini. A null value, or a value
                    // with no case such as 2, keeps the FK default. An empty TakeNo plays nothing.
                    case 1: // 取餐口播报订单
                        {
                            //兼容线下门店没有分配取餐编号
                            if (!string.IsNullOrEmpty(item.TakeNo))
                            {
                                OrderChannel orderChannel = OrderChannel.FK;

                                if (item.OrderChannel != null)
                                {
                                    switch (item.OrderChannel)
                                    {
                                        case 0:
                                            orderChannel = OrderChannel.FK;
                                            break;
                                        case 1:
                                            orderChannel = OrderChannel.ShouYinJi;
                                            break;
                                        case 3:
                                        case 6:
                                            orderChannel = OrderChannel.Warm;
                                            break;
                                        case 4:
                                            orderChannel = OrderChannel.Mini;
                                            break;
                                        case 5:
                                            orderChannel = OrderChannel.APP;
                                            break;
                                    }
                                }

                                //播报取餐码
                                await SoundUtil.PlayTakeNumber(item.TakeNo, orderChannel);
                            }


                        }
                        break;
                    // Plays the fixed NewOrder.mp3 clip, but only when TakeNo is non-empty.
                    case 2:
                        {
                            if (!string.IsNullOrEmpty(item.TakeNo))
                            {
                                await SoundUtil.PlayCallNumExample("NewOrder.mp3", null);
                                _logger.Info("播报自营门店下的订单");
                            }
                        }
                        break;
                    // MediaType 3, and any MediaType not listed here, is dequeued without playing
                    // anything.
                    case 3:
                        break;
                    case 4://语音播报订单状态通知
                        {
                            if (item.OrderChannel != null)
                            {
                                // 播放订单状态提醒音频（如：订单来啦、取消啦等）
                                int channelValue = (int)(item.OrderChannel == 99 ? 0 : item.OrderChannel);
                                if (System.Enum.IsDefined(typeof(OrderChannel), channelValue))
                                {
                                    var channel = (OrderChannel)channelValue;
                                    var playResult = await Shared.Services.Service.Speech.SoundUtil.PlayOrderStatusReminder(
                                        item.ThirdMsgType, channel);

                                    // A false result means no audio file is mapped for this
                                    // message type and channel pair.
                                    if (playResult)
                                    {
                                        _logger.Info($"订单状态提醒已播放，orderNo：{item.OrderNo},takeNo：{item.TakeNo}");
                                    }
                                    else
                                    {
                                        _logger.Info($"订单状态提醒播放失败，未映射对应音频：{item.ThirdMsgType.GetTitle()}（{channel}）");
                                    }
                                }
                            }
                        }
                        break;
                  
                }
            }
            catch (Exception ex)
            {
                // The failure is only logged; the item is not re-queued.
                _logger.Error(ex, $"处理订单失败: {item.TakeNo}");
            }
        }

        /// <summary>
        /// 【防守点】获取当前队列状态
        /// </summary>
        public (int normalCount, int priorityCount) GetQueueStatus()
        {
            lock (_queueLock)
            {
                return (_callNumberQueue.Count, _priorityQueue.Count);
            }
        }

        /// <summary>
        /// 【防守点】清空所有队列
        /// </summary>
        public void ClearAllQueues()
        {
            lock (_queueLock)
            {
                // Does not change _isProcessingQueue; a running loop finds the lists empty on its
                // next pass and stops.
                _callNumberQueue.Clear();
                _priorityQueue.Clear();
            }
        }

        /// <summary>
        /// 组装播报队列订单号
        /// </summary>
        /// <param name="orderlist"></param>
        /// <param name="callNumLimitationNum"></param>
        /// <returns></returns>
        public List<CallNumberItem> CreateCallNumberList(List<OrderTakeViewEntityDto> orderlist,
            int callNumLimitationNum)
        {
            var queueList = new List<CallNumberItem>();
            // Each order contributes callNumLimitationNum consecutive items, numbered 1..N in
            // CurrentCallIndex. For example, orders A and B with a limit of 3 give A1, A2, A3, B1,
            // B2, B3, so each order's repeats play back to back. A limit of 0 or less gives an
            // empty list.
            foreach (var entity in orderlist)
            {
                for (var i = 1; i <= callNumLimitationNum; i++)
                    queueList.Add(new CallNumberItem
                    {
                        TakeNo = entity.TakeNo,
                        CurrentCallIndex = i,
                        OrderNo = entity.OrderNo,
                        OrderStatus = entity.OrderStatus,
                        OrderChannel = entity.OrderChannel,
                        MediaType = 1
                    });
            }

            return queueList;
        }

        /// <summary>
        /// IOT : 设备语音开启是需要播报订单播报订单
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="takeNo"></param>
        /// <param name="orderChannel"></param>
        /// <param name="type"></param>
        /// <param name="foodType"></param>
        public void SetIotAudioNotice(string orderNo, string takeNo, int orderChannel,
            Core.Enums.TakeOrderAggregateStatus type, Cashier.Common.Enums.FoodType foodType)
        {
            // With these fixed values, every call queues exactly one normal-priority pickup
            // announcement; the type and foodType arguments are not read.
            bool isAgreeCallNo = true;
            var limitationNum = 1;
            lock (_queueLock)
            {
                if (isAgreeCallNo)
                {
                    var queueList = new List<CallNumberItem>();
                    for (var i = 1; i <= limitationNum; i++)
                        queueList.Add(new CallNumberItem
                        {
                            TakeNo = takeNo,
                            CurrentCallIndex = i,
                            OrderNo = orderNo,
                            MediaType = 1,
                            OrderChannel = orderChannel
                        });

                    AddToQueue(queueList);
                }
            }
        }


        /// <summary>
        /// 播放订单状态提醒（如：美团订单"进来啦"、"退款啦"等）
        /// </summary>
        public void AudioNoticeMessage(ThirdOrderEventType msgType, int orderChannel, bool isPriority = false)
        {
            lock (_queueLock)
            {
                // Only the newest normal item is checked, even when isPriority is true.
                var lastOrDefault = _callNumberQueue.LastOrDefault();
                if (lastOrDefault != null)
                {
                    // If that item is the same status message for the same channel, only one more
                    // copy is queued instead of the configured repeat count.
                    if (lastOrDefault.MediaType == 4 && lastOrDefault.ThirdMsgType == msgType && lastOrDefault.OrderChannel == orderChannel)
                    {
                        AddToQueue(
                            CreateMessageQueue(msgType, orderChannel), // 构建一个播放订单状态提醒任务
                            isPriority
                        );
                        return;
                    }
                }



                // 按消息类型配置的次数重复播放
                for (int i = 1; i <= msgType.GetCount(); i++)
                {
                    AddToQueue(
                        CreateMessageQueue(msgType, orderChannel), // 构建一个播放订单状态提醒任务
                        isPriority
                    );
                }
            }
        }

   
        private List<CallNumberItem> CreateMessageQueue(ThirdOrderEventType msgType, int orderChannel)
        {
            return new List<CallNumberItem>
            {
                new CallNumberItem
                {
                    // ProcessItemAsync's MediaType 4 branch does not read TakeNo; this value only
                    // fills the TakeNo that appears in log lines.
                    TakeNo = "988989", // 固定消息ID标识用于区分取餐或状态通知
                    ThirdMsgType = msgType,
                    OrderChannel = orderChannel,
                    MediaType = 4
                }
            };
        }

        private void InitCallNumTimer()
        {
            _timer = new System.Timers.Timer();
            // Interval is not set here and Start is not called here, so Timer_Elapsed runs only
            // once the timer is configured and started.
            _timer.AutoReset = true;
            _timer.Elapsed += Timer_Elapsed;
        }

        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            var nowStr = System.DateTime.Now.ToFormattedDateTimeString();
            // Queries a window ending now and starting one hour earlier. For example, at 14:30:00
            // it uses fromTime 13:30:00.
            var limitationHours = 1;
            var fromTime = System.DateTime.Now.AddHours(-limitationHours)
                .ToString("yyyy-MM-dd HH:mm:ss");
            // The result is used directly as a list; its Count and indexer are read with no await.
            var orderList = _takeOrderService.GetCallNumOrdersAsnyc(fromTime, nowStr);
            if (orderList.Count > 0)
            {
                // Sets CallNumberType on the first order only. CreateCallNumberList does not copy
                // this property into the queued items.
                orderList[0].CallNumberType = 2;
                // A limit of 1 means each fetched order is announced once, in normal priority.
                AddToQueue(CreateCallNumberList(orderList, 1), false);
            }
        }
    }
    #endregion

}
