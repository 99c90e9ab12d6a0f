/*
 * Runs queued actions one at a time, in the order they were added, on a dedicated background
 * thread that the constructor creates and starts. Producers on any thread call QueueWorkItem,
 * which wraps the action and an id in an ActionWorkItem and adds it to a BlockingCollection.
 * DoWork blocks on Take until an item arrives. An exception from one item is handled, and the loop
 * moves on to the next.
 */
using NLog;
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Cashier.Infrastructure.Invocation
{
    /// <summary>
    /// 队列工作处理者
    /// </summary>
    public class QueuingWorker
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private readonly Thread _worker;
        /// <summary>
        /// BlockingCollection uses a ConcurrentQueue by default, which gives first-in first-out
        /// order and lets many threads add while the worker takes.
        /// </summary>
        private readonly BlockingCollection<ActionWorkItem> _queue;

        /// <summary>
        /// 创建QueuingWorker
        /// </summary>
        public QueuingWorker() : this("工作队列执行线程")
        {
        }

        /// <summary>
        /// 创建QueuingWorker
        /// </summary>
        /// <param name="name"></param>
        public QueuingWorker(string name)
        {
            Name = name;
            _queue = new BlockingCollection<ActionWorkItem>();
            // IsBackground lets the process exit while this thread is still waiting on the queue.
            _worker = new Thread(DoWork) { Name = name, IsBackground = true };
            _worker.Start();
        }

        /// <summary>
        /// 获取或设置QueuingWorker名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 添加Action工作项
        /// </summary>
        /// <param name="action"></param>
        public void QueueWorkItem(Action action)
        {
            // Without an id, a Guid in "N" format (32 hex digits, no hyphens) is used.
            QueueWorkItem(Guid.NewGuid().ToString("N"), action);
        }

        /// <summary>
        /// 添加Action工作项
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="action"></param>
        public void QueueWorkItem(string itemId, Action action)
        {
            var workItem = new ActionWorkItem
            {
                Id = itemId,
                Action = action
            };
            _queue.Add(workItem);
            _logger.Info($"已向队列添加了一个工作项[{workItem.Id}]");
        }

        /// <summary>
        /// 添加Action工作项，并指定Id前缀
        /// </summary>
        /// <param name="itemIdPrefix"></param>
        /// <param name="action"></param>
        public void QueueWorkItemPrefix(string itemIdPrefix, Action action)
        {
            // Example: the prefix "sync" gives an id of "sync:" followed by 32 hex digits, so log
            // lines can be grouped by prefix.
            var itemId = $"{itemIdPrefix}:{Guid.NewGuid():N}";
            QueueWorkItem(itemId, action);
        }

        private void DoWork()
        {
            // The loop has no exit and ends only when the process does.
            while (true)
            {
                string itemId = null;
                try
                {
                    // 提取下一个工作项（并在此处阻塞，直到有工作项进入队列为止）
                    var workItem = _queue.Take();
                    if (workItem == null)
                    {
                        _logger.Warn("取到了空的工作项，不应出现此情况，请检查程序逻辑");
                        continue;
                    }

                    if (_logger.IsDebugEnabled)
                    {
                        //itemId供下面日志使用
                        itemId = workItem.Id;
                        _logger.Debug($"获取到一个工作项[{itemId}]，准备执行");
                    }

                    // Every action runs on this one thread, so a long action delays every item
                    // queued behind it.
                    workItem.Action?.Invoke();
                    if (_logger.IsDebugEnabled)
                    {
                        _logger.Debug($"工作项[{itemId}]已执行，剩余队列大小：{_queue.Count}");
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandling.ExceptionHandler.Handle(ex, $"工作项[{itemId}]执行出错");
                }
            }
        }

    }
}
