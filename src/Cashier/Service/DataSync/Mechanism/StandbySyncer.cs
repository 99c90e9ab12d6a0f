/*
 * Keeps data sync running for a target both on demand and on a fallback timer. TriggerSync
 * restarts the standby timer, pushing the next automatic run a full interval away, and queues a
 * sync on a QueuingWorker. Each timer tick queues the same work, so manual and timed syncs go
 * through one worker. On the first trigger for a target, the timer may instead fire at once after
 * the sync point is reset, giving a full sync at startup. Stop disposes the timer.
 */
using Cashier.Common.Validation;
using Cashier.Infrastructure.Invocation;
using Cashier.Model.Common.Event.Progressing;
using NLog;
using System;
using System.Collections.Generic;
using System.Threading;
using Timer = System.Threading.Timer;

namespace Cashier.Service.DataSync.Mechanism
{
    /// <summary>
    /// 同步器
    /// </summary>
    public class StandbySyncer : DefaultProgressingEventHandler
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 后备间隔时间，单位：分钟
        /// </summary>
        public int StandbyIntervalMinutes { get; set; } = 30;

        /// <summary>
        /// 数据同步器
        /// </summary>
        private readonly IDataSync _syncer;

        /// <summary>
        /// 后备定时器
        /// </summary>
        private Timer _standbySyncTimer;

        /// <summary>
        /// 同步工作单元
        /// </summary>
        private readonly QueuingWorker _syncQueuingWorker = new QueuingWorker();

        /// <summary>
        /// 首次执行记录器（key为同步目标）
        /// </summary>
        private HashSet<string> _firstRanLog = new HashSet<string>();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dataSyncer"></param>
        public StandbySyncer(IDataSync dataSyncer)
        {
            _syncer = dataSyncer;
        }

        /// <summary>
        /// 在应用启动后立即触发一次全量同步的触发器条件
        /// </summary>
        public Func<bool> TriggerFullSyncAtStartupCondition { get; set; }

        /// <summary>
        /// 对应平台的业务编码
        /// </summary>
        public string BusinessCode { get; set; }

        /// <summary>
        /// 触发同步
        /// </summary>
        /// <param name="syncTarget">同步目标</param>
        public void TriggerSync(ISyncTarget syncTarget)
        {
            // GetLogTag asserts that the target is not null, so a null target fails here before
            // any timer or work item is created.
            _logger.Info(GetLogTag(syncTarget) + "准备触发同步");

            // 更新后备定时器
            CreateNewStandbyTimer(syncTarget);

            // 下达后备同步工作单元
            AddSyncWorkItem(syncTarget);
        }

        public void Stop()
        {
            StopAndDisposeStandbyTimer();
        }

        /// <summary>
        /// 持久化执行点
        /// </summary>
        /// <param name="syncTarget"></param>
        /// <param name="syncPoint"></param>
        public void SaveSyncPoint(ISyncTarget syncTarget, DateTime syncPoint)
        {
            _syncer.SaveSyncPoint(syncTarget, syncPoint);
        }

        private void AddSyncWorkItem(ISyncTarget syncTarget)
        {
            // Work is handed to QueuingWorker under a key built from BusinessCode and the syncer's
            // type name. For example, BusinessCode "01" with a syncer of type ProductSync gives
            // "01:ProductSync".
            _syncQueuingWorker.QueueWorkItemPrefix(BusinessCode + ":" + _syncer.GetType().Name, () =>
            {
                _syncer.Sync(syncTarget);
            });
        }

        /// <summary>
        /// 创建新后备定时器
        /// </summary>
        private void CreateNewStandbyTimer(ISyncTarget syncTarget)
        {
            // 间隔执行（时间转换为毫秒）
            var standbyInverval = TimeSpan.FromMinutes(StandbyIntervalMinutes).TotalMilliseconds.ToInt(0);
            // 首次执行将在以下时间后（默认为同一间隔值）
            var firstRunDelay = standbyInverval;

            // 如果原先的定时器还在，则销毁重建（由于刚执行了同步，顺延执行时间）
            if (_standbySyncTimer != null)
            {
                // Disposing and recreating the timer restarts both the first delay and the period
                // from now.
                StopAndDisposeStandbyTimer();
                // 调试消息
                if (_logger.IsDebugEnabled)
                {
                    _logger.Debug(GetLogTag(syncTarget) + "由于刚触发了一次同步，重新延后后备定时器执行");
                }
            }

            // Each target id is recorded the first time it is seen, so the startup condition is
            // checked at most once per target for this instance.
            var syncTargetId = syncTarget.GetSyncTarget();

            // 定时器首次执行将在指定间隔时间后
            if (!_firstRanLog.Contains(syncTargetId))
            {
                // 若指定在启动时全量同步一次
                _firstRanLog.Add(syncTargetId);
                // A null condition counts as false. When the condition is true, the sync point is
                // reset and the first tick is immediate, so that run syncs everything.
                bool syncAtFirstRun = TriggerFullSyncAtStartupCondition?.Invoke() ?? false;
                if (syncAtFirstRun)
                {
                    // 立即执行
                    firstRunDelay = 0;
                    // 重置为全量同步
                    _syncer.ResetSyncPoint(syncTarget);
                    // 调试消息
                    if (_logger.IsDebugEnabled)
                    {
                        _logger.Debug(GetLogTag(syncTarget) + "由于指定了应用启动后立即全量同步一次，已将同步点重置以重新同步数据");
                    }
                }
            }

            // 创建后备定时器
            void timerCallBack(object state) => ExecuteSyncStandby(syncTarget, state);
            // The default 30 minutes gives 1,800,000 ms for both the first delay and the period.
            // With the startup full sync, the first delay is 0 and later ticks still follow every
            // 1,800,000 ms.
            _standbySyncTimer = new Timer(timerCallBack, null, firstRunDelay, standbyInverval);
        }

        /// <summary>
        /// 关闭且释放后备定时器
        /// </summary>
        private void StopAndDisposeStandbyTimer()
        {
            // Change to Infinite stops further scheduled callbacks before Dispose. Setting the
            // field to null lets later calls see that no timer exists.
            if (_standbySyncTimer != null)
            {
                // Change > Dispose : https://msdn.microsoft.com/zh-cn/library/6te179h1(v=vs.110).aspx
                _standbySyncTimer.Change(Timeout.Infinite, Timeout.Infinite);
                _standbySyncTimer.Dispose();
                _standbySyncTimer = null;
            }
        }

        private void ExecuteSyncStandby(ISyncTarget syncTarget, object state)
        {
            // Timer ticks queue work through the same path as TriggerSync, but they do not restart
            // the timer.
            AddSyncWorkItem(syncTarget);
        }

        private string GetLogTag(ISyncTarget syncTarget)
        {
            Assert.NotNull(syncTarget, "同步目标不能为空");
            return "目标[" + syncTarget.GetSyncTarget() + "]";
        }
    }
}
