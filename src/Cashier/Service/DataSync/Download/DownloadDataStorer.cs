/*
 * Saves downloaded sync data into the local SQLite database on one dedicated background thread.
 * Producers queue data batches with EnqueueAndSignal and an end marker with
 * AddCurrentDownloadEndCallback. SaveDataLoop takes items from a blocking queue in order, so the
 * marker's callback runs only after every batch queued before it has been handled. Each batch
 * replaces its rows by id inside one transaction and, on success, advances the table's sync point
 * to the last item's modify date. Background batches wait while IsOrdering is true, which WakeUp
 * clears.
 */
using Cashier.Common.Config;
using Cashier.Common.Extens;
using Cashier.Data.Provider;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Model;
using Cashier.Infrastructure.Model.Sync;
using Cashier.Infrastructure.Security;
using Cashier.Model.DbEntity;
using Cashier.Model.Sys.Sync;
using Microsoft.Data.Sqlite;
using NLog;
using Shared.Util.Helper;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Cashier.Infrastructure.Attr;

namespace Cashier.Service.DataSync.Download
{
    /// <summary>
    /// 下载数据保存器
    /// </summary>
    public partial class DownloadDataStorer
    {
        private static readonly Logger s_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set while cashiering is busy; background batches poll it every 10 seconds in
        /// WaitUntilOrderIdleForBackgroundDownload.
        /// </summary>
        public bool IsOrdering { get; set; }

        private readonly DataSyncPointService _dataSyncPointService = new DataSyncPointService();

        /// <summary>
        /// Tables with a batch that failed to save in the current download. Their sync point stays
        /// until the download's end marker, as a later batch would move it past the failed one, so
        /// the next download fetches that batch again.
        /// </summary>
        private readonly HashSet<string> _failedTables = new HashSet<string>();

        /// <summary>
        /// Unbounded FIFO queue shared by producer threads and the single worker thread.
        /// </summary>
        private readonly BlockingCollection<DownloadDataWrapper> _blockingData = new BlockingCollection<DownloadDataWrapper>();

        /// <summary>
        /// A DataSign value that marks the end of a download rather than a batch of data.
        /// </summary>
        public const string AllDownloadEndSign = "AllEnd";

        /// <summary>
        /// 最大持续等待时长（毫秒）
        /// </summary>
        public const int MaxWaitTimeoutMilliseconds = 1800000;

        /// <summary>
        /// 正忙检查间隔时间（秒）
        /// </summary>
        private const int OrderingBusyWaitIntervalSeconds = 10;

        /// <summary>
        /// 最大正忙等待时间（秒）
        /// </summary>
        private const int MaxOrderingBusyWaitSeconds = 15 * 60;

        /// <summary>
        /// 正忙等待时间（秒）
        /// </summary>
        private int _orderingBusyWaitTime = 0;

        /// <summary>
        /// 工作线程
        /// </summary>
        private readonly Thread _workerThread;

        /// <summary>
        /// 秒表（用于方便的统计每次执行时间）
        /// </summary>
        private readonly Stopwatch _stopwatch;

        public DownloadDataStorer()
        {
            _stopwatch = new Stopwatch();
            // The worker thread starts as soon as the storer is built and loops for the life of
            // the process. As a background thread, it does not keep the process alive.
            _workerThread = new Thread(SaveDataLoop)
            {
                IsBackground = true
            };
            _workerThread.Start();
        }

        /// <summary>
        /// 新增数据并通知保存器保存
        /// </summary>
        /// <param name="dataWrapper">数据包装器</param>
        public void EnqueueAndSignal<T>(DownloadDataWrapper dataWrapper) where T : class, new()
        {
            if (dataWrapper == null) return;

            // Only queues the batch; saving happens later on the worker thread, so the caller does
            // not wait for the database.
            _blockingData.Add(dataWrapper);

            s_logger.Info($"收到下载的数据，类型：{dataWrapper.DataSign}，数量：{dataWrapper?.Data?.Count}");
        }

        /// <summary>
        /// 添加一个当前下载的数据全部处理完毕的回调
        /// </summary>
        /// <param name="callbackTasks"></param>
        /// <param name="callback"></param>
        public void AddCurrentDownloadEndCallback(List<Task> callbackTasks, Action<List<Task>> callback)
        {
            // The marker goes through the same queue as the data, so the callback receives
            // callbackTasks only after the worker has processed every earlier batch.
            _blockingData.Add(new DownloadDataWrapper()
            {
                DataSign = AllDownloadEndSign,
                CallbackTasks = callbackTasks,
                SavedCallback = callback
            });
        }

        /// <summary>
        /// 唤醒保存器（用于避开一些场景的繁忙问题）
        /// </summary>
        public void WakeUp()
        {
            // A background batch waiting for idle is released at its next 10-second poll; the
            // sleep itself is not interrupted.
            IsOrdering = false;

            s_logger.Info("唤醒数据下载保存器以进入工作状态");
        }

        /// <summary>
        /// 不停的检查是否有下载的数据需要保存入库
        /// </summary>
        private void SaveDataLoop()
        {
            // 循环
            while (true)
            {
                // Each iteration is wrapped, so a failing item goes to ExceptionHandler and the
                // loop moves on. TryTake waits up to 1,800,000 ms, which is 30 minutes, and a
                // timeout only logs and starts a new wait.
                try
                {
                    // 如果未进阻塞等待超时，说明取到数据需要保存
                    if (_blockingData.TryTake(out var data, MaxWaitTimeoutMilliseconds))
                    {
                        // 如果为当前批下载结束的标识
                        if (data.DataSign == AllDownloadEndSign)
                        {
                            s_logger.Info("本次下载的数据保存完毕");
                            // Clearing the set here lets the next download's successful batches
                            // advance these tables' sync points again.
                            _failedTables.Clear();
                            data?.SavedCallback(data.CallbackTasks);
                            continue;
                        }

                        // 等待直到空闲
                        WaitUntilOrderIdleForBackgroundDownload(data);

                        // 记录时间
                        _stopwatch.Restart();

                        var items = data.Data;
                        // An empty batch is skipped and never moves a sync point.
                        if (items == null || items.Count == 0)
                        {
                            s_logger.Info("当前下载数据为空，不需保存");
                            continue;
                        }

                        // The first item's type decides the entity and its metadata for the whole
                        // batch. GetDataMeta throws if that type lacks the attribute, and the
                        // catch below handles it.
                        var firstItem = items[0];
                        var itemType = firstItem.GetType();
                        var downloadDataMeta = DataSyncHelper.GetDataMeta(itemType);

                        var dataName = downloadDataMeta.DataName;

                        // 支付方式
                        if (firstItem is DownloadPayModel)
                        {
                            var paymentMethods = (items as IList<DownloadPayModel>).ToArray();
                            SavePaymentMethods(paymentMethods, data.SyncPoint);
                        }
                        else if (firstItem is DownloadItem)
                        {
                            var ids = new List<long>();
                            foreach (var item in items)
                            {
                                // These ids decide which existing rows are deleted before the
                                // batch is inserted.
                                ids.Add((item as DownloadItem).ID);
                            }

                            BatchInsertIncremental(items, ids, data.SyncPoint);
                        }
                        else
                        {
                            s_logger.Error("错误，执行了非预期的代码，可能是下载实体定义错误，请检查实体[" + itemType.FullName + "]是否从DownloadItem继承了");
                        }

                        #region 调试代码
                        s_logger.Info($"成功保存了[{dataName}]数据，共{items.Count}条数据，耗时{_stopwatch.ElapsedMilliseconds}ms");
                        #endregion

                        _stopwatch.Stop();
                    }
                    else //  没有取到数据
                    {
                        s_logger.Info($"在既定时间{MaxWaitTimeoutMilliseconds}ms内未取到数据，将开始新的阻塞等待");
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandler.Handle(ex, "下载数据保存过程出错");
                }
            }
        }

        /// <summary>
        /// 等待下单空闲，用于避免在高峰期还必须入库以避免影响同步数据时性能的情况（在有程序设定的超时时间后就放弃等待）
        /// </summary>
        private void WaitUntilOrderIdleForBackgroundDownload(DownloadDataWrapper dataWrapper)
        {
            // The counter restarts for each batch, so every background batch can wait up to the
            // full limit.
            _orderingBusyWaitTime = 0;

            // Only batches flagged IsBackground wait; others save at once even during ordering.
            // Polling every 10 seconds, the loop gives up after 15 * 60 = 900 seconds, which is 90
            // polls, and the batch is then saved anyway.
            while (dataWrapper.IsBackground && IsOrdering)
            {
                Thread.Sleep(OrderingBusyWaitIntervalSeconds * 1000);

                _orderingBusyWaitTime += OrderingBusyWaitIntervalSeconds;

                if (s_logger.IsDebugEnabled)
                {
                    s_logger.Debug($"正在等待收银闲时，已等待时间：{_orderingBusyWaitTime}s");
                }

                if (_orderingBusyWaitTime >= MaxOrderingBusyWaitSeconds)
                {
                    s_logger.Info($"由于一直处于收银繁忙中，等待超时，已等待时间：{_orderingBusyWaitTime}s");
                    return;
                }
            }
        }

        /// <summary>
        /// 保存下载的付款方式：按ID替换pos_pay_mode中的记录
        /// </summary>
        private void SavePaymentMethods(DownloadPayModel[] paymentMethods, DateTime syncPoint)
        {
            // Uses the downloaded IDs as delete keys, so each payment method row is replaced
            // rather than duplicated.
            BatchInsertIncremental(paymentMethods, paymentMethods.Select(o => o.ID).ToList(), syncPoint);
        }

        private void BatchInsertIncremental(IList datas, IList<long> ids, DateTime syncPoint)
        {
            // An empty list leaves both the table and the sync point untouched.
            if (datas.Count == 0) return;

            // 获取类型
            var firstData = datas[datas.Count - 1];
            // firstData holds the last list item. It supplies both the entity type and, later, the
            // new sync point, which relies on items arriving in ascending modify-date order.
            var type = firstData.GetType();
            var tableName = ResolveTableName(type);

            // 获取属性
            var propertyInfos = type.GetProperties(BindingFlags.Instance | BindingFlags.Public).ToList();

            var columns = new System.Text.StringBuilder();
            var columnParameters = new System.Text.StringBuilder();
            // Every public instance property except list-typed ones becomes a column and a
            // $-prefixed SQLite parameter of the same name, so property names must match column
            // names.
            for (var i = 0; i < propertyInfos.Count; i++)
            {
                // 跳过复杂对象定义的属性
                if (typeof(IList).IsAssignableFrom(propertyInfos[i].PropertyType)) continue;

                columns.Append($"{propertyInfos[i].Name},");
                columnParameters.Append($"${propertyInfos[i].Name},");

            }
            // Drops the trailing comma; this expects the type to have at least one non-list
            // property.
            columns.Remove(columns.Length - 1, 1);
            columnParameters.Remove(columnParameters.Length - 1, 1);

            // The ids go into the SQL text itself; only the column values are bound as parameters.
            var deleteSql = $"delete from {tableName} where id in({ids.ToCommaSeparatedString()})";
            var insertSql = $"INSERT INTO {tableName} ({columns}) VALUES({columnParameters})";

            if (s_logger.IsTraceEnabled)
            {
                s_logger.Trace("delte sql: " + deleteSql);
                s_logger.Trace("insert sql: " + insertSql);
            }

            // 嵌入式数据库 Sqlite 数据库事务操作
            using (var conn = new SqliteConnection(ApplicationConfig.ConnectionString))
            {
                try
                {
                    conn.Open();
                    // The delete and all inserts share one transaction, committed only after every
                    // row is written. If any step throws, Commit is not reached and the table is
                    // marked as failed.
                    var transaction = conn.BeginTransaction();
                    using (var cmd = new SqliteCommand(deleteSql, conn, transaction))
                    {
                        cmd.CommandText = deleteSql;
                        cmd.ExecuteNonQuery();
                    }

                    using (var cmd = new SqliteCommand(insertSql, conn, transaction))
                    {
                        foreach (var data in datas)
                        {
                            // Parameters are rebuilt for each row and named after the properties,
                            // so they match the $-named placeholders.
                            var parameters = new SqliteParameter[propertyInfos.Count];

                            foreach (var property in propertyInfos)
                            {
                                //构造Command的Parameter

                                parameters[propertyInfos.IndexOf(property)] = new SqliteParameter
                                    (property.Name, property.GetValue(data, null) ?? DBNull.Value);
                            }
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddRange(parameters);

                            cmd.ExecuteNonQuery();
                        }
                    }

                    transaction.Commit();
                    conn.Close();
                }
                catch (Exception ex)
                {
                    ExceptionHandler.Handle(ex, "数据下载写入表" + tableName + "失败");
                    // Marking the table stops this batch and later batches of the same table from
                    // advancing the sync point until the end marker clears the set.
                    _failedTables.Add(tableName);
                }
            }
            // This also returns when the current batch was saved but an earlier batch of the same
            // table in this download was not.
            if (_failedTables.Contains(tableName)) return;

            // 由于所有数据项会按照时间升序排列，此处取最后一个为最新的就不会有问题
            // 由于使用的 SyncPoint 都为上次同步服务器时间存储下来的，因此此处的 modifyDate 一定也为服务端时间，主要注意客户端时间和服务器时间的校准 
            var attr = DataSyncHelper.GetDataMeta(type);

            DateTime dataSyncPoint;
            // The new point comes from the entity's own modify date: DownloadItem.modifyDate,
            // PosBase.modifydate, or a DateTime property named ModifyDate. Any other shape throws,
            // after the rows have already been committed.
            if (firstData is DownloadItem item)
            {
                dataSyncPoint = item.modifyDate.ToDateTime();
            }
            else if (firstData is PosBase posBase)
            {
                dataSyncPoint = posBase.modifydate.ToDateTime();
            }
            else
            {
                var modifyDateProperty = type.GetProperty("ModifyDate");
                if (modifyDateProperty?.PropertyType == typeof(DateTime))
                {
                    dataSyncPoint = (DateTime)modifyDateProperty.GetValue(firstData, null);
                }
                else
                {
                    throw new ArgumentException("下载实体定义错误，未从DownloadItem或pos_base继承，或者缺少[ModifyDate]字段，请修正");
                }
            }

            // The sign hashes the comma-separated ids followed by the incoming syncPoint as text.
            // It is stored together with the new point under the attribute's DataCode.
            var syncSign = Md5Util.Md5(ids.ToCommaSeparatedString() + syncPoint.ToDateTimeString(), false);
            _dataSyncPointService.CreateOrUpdate(attr.DataCode, dataSyncPoint, syncSign);
            
            if (s_logger.IsDebugEnabled)
            {
                s_logger.Debug($"数据[{attr.DataName}]更新同步点为：{dataSyncPoint}");
            }
        }

        /// <summary>
        /// 解析表名
        /// </summary>
        /// <param name="entityType">实体类型</param>
        /// <param name="required">若为必选值如无解析出表名则抛出异常（否则直接返回实体类型名）</param>
        /// <returns></returns>
        private static string ResolveTableName(Type entityType, bool required = true)
        {
            // When required is false, the type name itself is used; this class always passes the
            // default, so table names come from DbHelper.
            if (!required) return entityType.Name;
            return DbHelper.GetTableName(entityType);
        }

    }
}
