/*
 * Downloads server data into the cashier in two modes. A manual "download all" run is started by
 * StartDownloadAll and serialized by a SerialAsyncTask. Silent single-type downloads are queued by
 * DownloadOneSilence and taken one at a time by a background thread. Both modes build a list of
 * tasks, each paging through IncrementalDownload for one type since that type's last sync point,
 * and they hand each non-empty page to DownloadDataStorer so saving overlaps downloading. Once
 * every task has finished, the completion callback is registered with the storer so it runs after
 * the saving. The cancellation source, progress counters, sync point cache and stopwatch are
 * shared by both modes and reset by Init on every DownloadInternal call, while the worker thread
 * waits whenever a manual run is executing.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Cashier.Common;
using Cashier.Common.Extens;
using Cashier.Common.Share;
using Cashier.Infrastructure.Attr;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Invocation;
using Cashier.Infrastructure.Model;
using Cashier.Infrastructure.Model.Sync;
using Cashier.Model;
using Cashier.Model.DbEntity;
using Cashier.Model.Sys.Sync;
using Cashier.Service.DataSync.Download;
using Cashier.Service.ServerApi;
using Cashier.Service.Sys;
using NLog;

namespace Cashier.Service.DataSync;

public class DataDownloader
{
    /// <summary>
    /// DownloadInternal compares the data name against this value to pick the manual path, so only
    /// a request carrying exactly this name runs manually and any other name is queued for the
    /// worker thread.
    /// </summary>
    private const string AllDownloadName = "全部数据";

    /// <summary>
    /// 检查后端队列积压是否小于阈值的间隔秒数
    /// </summary>
    private const int BusyWaitIntervalSeconds = 3;

    private static readonly Logger s_logger = LogManager.GetCurrentClassLogger();

    private readonly DownloadApi _downloadApi = new();

    /// <summary>
    /// Reads the persisted sync points that ReloadAllSyncPoints caches for GetLastSyncTime.
    /// </summary>
    private readonly DataSyncPointService _dataSyncService = new();

    /// <summary>
    /// 自动下载排队项集合
    /// </summary>
    private readonly BlockingCollection<DataDownloadWorkItem> _blockingWorkItems = new();

    /// <summary>
    /// Private because the single instance comes from Instance; the manual task and storer must
    /// exist before the thread starts, since AutoDownloadWork reads IsManualDownloading at once,
    /// and the thread is a background one so it does not keep the process alive.
    /// </summary>
    private DataDownloader()
    {
        _asyncManualDownloadTask = new();
        _dataStorer = new();
        _autoDownloadThread = new(AutoDownloadWork) { IsBackground = true };
        _autoDownloadThread.Start();
    }

    public static DataDownloader Instance { get; } = new();

    /// <summary>
    /// Read by the worker thread to pause automatic items, and by Cancel and StartDownloadAll to
    /// decide whether to act.
    /// </summary>
    public bool IsManualDownloading => _asyncManualDownloadTask.IsExecuting;

    /// <summary>
    /// Runs forever on the background thread; Take blocks until an item is queued, so items run one
    /// at a time in queue order, and each item's exception is handled inside the loop so later
    /// items still run.
    /// </summary>
    private void AutoDownloadWork()
    {
        while (true)
        {
            try
            {
                if (s_logger.IsDebugEnabled)
                    s_logger.Debug("等待下个自动下载命令");
                var command = _blockingWorkItems.Take();

                if (s_logger.IsDebugEnabled)
                    s_logger.Debug("收到自动下载命令[" + command.ItemId + "]，准备执行");
                // Polls every BusyWaitIntervalSeconds (3 s) instead of being signalled when the
                // manual run ends.
                while (IsManualDownloading) //若正在手动下载中，则等待其完成后再继续
                {
                    if (s_logger.IsDebugEnabled)
                        s_logger.Debug("正在手动下载中，等待其完成再继续");
                    Thread.Sleep(BusyWaitIntervalSeconds * 1000);
                }

                // Without a fresh source, ThrowIfCancelled in this item's tasks would throw at
                // once and every type would end as cancelled.
                if (_cancellationTokenSource?.IsCancellationRequested == true) //手动下载已取消，自动下载改用新的取消源
                    _cancellationTokenSource = new();

                // The returned function is invoked immediately on this thread, so the next item is
                // only taken after all tasks of this one have finished downloading; saving may
                // still be running in the storer.
                ExecuteDownloadFunc(command.DataName, command.TasksCreator, command.OnCompleted)();
            }
            catch (Exception ex)
            {
                ExceptionHandler.Handle(ex, "自动下载数据出错");
            }
        }
    }

    /// <summary>
    /// 此方法不会中途保存数据，保存操作会在全部数据都下载完成之后才进行，过程中只有回调通知。
    /// </summary>
    /// <param name="progressCallback"></param>
    /// <param name="onCompleted"></param>
    /// <param name="fullSync"></param>
    /// <param name="isTriggeredFromAppStartup">是否在应用程序启动时触发的同步</param>
    public void StartDownloadAll(Action<DownloadCallbackArgs> progressCallback,
        Action<List<Task>> onCompleted, bool fullSync, bool isTriggeredFromAppStartup)
    {
        // Only one manual run at a time; a second request while one runs is logged and dropped,
        // and its callbacks never run.
        if (_asyncManualDownloadTask.IsExecuting)
        {
            s_logger.Info("已有数据正在下载中，忽略本次下载请求");
            return;
        }

        _dataStorer.WakeUp();

        // Stored in a field read by NotifyProgress from every task thread, so it stays in place
        // until the next StartDownloadAll replaces it.
        _progressCallback = progressCallback;
        // The creator runs later inside DownloadWithTasks, so _totalToDownload is only set when
        // the tasks are built: 3 for CreateAllDownloadTasks, giving progress such as 1 of 3.
        var tasksCreator = () =>
        {
            var tasks = CreateAllDownloadTasks();
            _totalToDownload = tasks.Count;
            return tasks;
        };
        Action<List<Task>> onSaved = tasks =>
        {
            if (tasks.IsNotNullAndEmpty())
            {
                var totalIds = 0;
                foreach (var task in tasks)
                    if (task is Task<SyncResult> syncResultTask && syncResultTask.Result != null)
                    {
                        var idCount = syncResultTask.Result.Ids?.Count ?? 0;
                        totalIds += idCount;
                    }
            }
        };
        // The wrapper handles any exception from onSaved so that onCompleted still runs
        // afterwards.
        DownloadInternal(AllDownloadName,
            tasksCreator,
            tasks =>
            {
                try
                {
                    onSaved?.Invoke(tasks);
                }
                catch (Exception ex)
                {
                    ExceptionHandler.Handle(ex, "下载数据保存过程出错");
                }

                onCompleted?.Invoke(tasks);
            });
    }

    private Action<DownloadCallbackArgs> _progressCallback;
    /// <summary>
    /// Number of data types finished, incremented with Interlocked because notifications come from
    /// several task threads.
    /// </summary>
    private int _downloadCount;
    private int _totalToDownload;

    private readonly SerialAsyncTask<object> _asyncManualDownloadTask;
    private readonly Thread _autoDownloadThread;
    /// <summary>
    /// Replaced by Init on every DownloadInternal call and by the worker after a cancel;
    /// ThrowIfCancelled always reads the current instance.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource;

    private readonly DownloadDataStorer _dataStorer;

    /// <summary>
    /// Keyed by DataCode and refreshed by Init before each download is started or queued.
    /// </summary>
    private IDictionary<string, DataSyncPointPo> _dataSyncPoints;
    /// <summary>
    /// Restarted for each DownloadWithTasks call; progress arguments report its elapsed
    /// milliseconds.
    /// </summary>
    private Stopwatch _downLoadwatch;

    private void DownloadInternal(string dataName,
        Func<List<Task>> tasksCreator, Action<List<Task>> onCompleted)
    {
        // Runs when an automatic item is only being queued as well, so it also resets the counters
        // and cancellation source that a running download reads.
        Init();

        var isManualDownload = dataName == AllDownloadName; //是否手动下载的标记
        var itemName = "下载" + dataName;
        if (isManualDownload)
            _asyncManualDownloadTask.StartFunc(ExecuteDownloadFunc(dataName, tasksCreator, onCompleted),
                null, itemName);
        else
        {
            //自动下载
            var item = new DataDownloadWorkItem
            {
                ItemId = "dwn-" + IdWorker.Instance.nextId(),
                DataName = itemName,
                TasksCreator = tasksCreator,
                OnCompleted = onCompleted
            };
            // The collection has no bound, so Add returns at once; the worker thread picks the
            // item up with Take.
            _blockingWorkItems.Add(item);

            if (s_logger.IsDebugEnabled)
                s_logger.Debug("数据下载项[" + item.ItemId + "]已入队");
        }
    }

    /// <summary>
    /// Wraps a run in a function so both modes execute the same steps; whether the download
    /// succeeds or fails, the task list (null if DownloadWithTasks failed) is registered with the
    /// storer so onSaved runs after saving.
    /// </summary>
    private Func<object> ExecuteDownloadFunc(string dataName,
        Func<List<Task>> tasksCreator,
        Action<List<Task>> onSaved)
    {
        return () =>
        {
            List<Task> tasks = null;
            try
            {
                s_logger.Info("开始下载" + dataName);
                tasks = DownloadWithTasks(tasksCreator);
                _dataStorer.AddCurrentDownloadEndCallback(tasks, onSaved); //异步等待当前所下载的数据保存完毕后再回调
                s_logger.Info(dataName + "下载完毕，等待保存中...");
                return tasks;
            }
            catch (Exception ex)
            {
                //即使失败了，也将这些下载请求加入保存队列保存，以免丢失
                _dataStorer.AddCurrentDownloadEndCallback(tasks, onSaved);

                ExceptionHandler.Handle(ex, "下载数据过程发生错误，方法：ExecuteDownloadFunc");
            }

            return tasks;
        };
    }

    /// <summary>
    /// Called for every download request; it zeroes progress, creates a new cancellation source and
    /// reloads the sync points from the database.
    /// </summary>
    private void Init()
    {
        _downloadCount = 0;
        _totalToDownload = 0;

        _cancellationTokenSource = new();

        //重新加载所有同步点，同步点保存在数据库
        ReloadAllSyncPoints();
    }

    /// <summary>
    /// 取消手动下载
    /// </summary>
    public void Cancel()
    {
        // Only a manual run can be cancelled; tasks notice it at their next ThrowIfCancelled
        // check, before the next page, so an API call already in flight still completes.
        if (!IsManualDownloading) //没有手动下载
        {
            s_logger.Debug("未在下载中，忽略取消操作");
            return;
        }

        _cancellationTokenSource?.Cancel();
        s_logger.Debug("发送了取消下载命令");
    }

    /// <summary>
    /// Only the first task is read, which suits the single-task lists built by DownloadOneSilence;
    /// reading Result blocks until that task ends, and any other case yields an empty list.
    /// </summary>
    public static List<long> GetFirstTaskDataIds(List<Task> tasks)
    {
        if (tasks.IsNotNullAndEmpty())
        {
            if (tasks[0] is Task<SyncResult> syncResultTask)
                return syncResultTask.Result.Ids;
        }

        return new();
    }

    private void ReloadAllSyncPoints()
    {
        _dataSyncPoints = _dataSyncService.GetAllSyncPoints().ToDictionaryUnique(o => o.DataCode);
    }

    /// <summary>
    /// Returns NullDateTime when the type has no stored point or the stored point is later than the
    /// local clock; for example a stored 10:05 read at 10:00 gives NullDateTime, so the type is
    /// fetched again from the start.
    /// </summary>
    private DateTime GetLastSyncTime(string dataCode)
    {
        var syncTime = _dataSyncPoints.ContainsKey(dataCode)
            ? _dataSyncPoints[dataCode].LastSync
            : Consts.NullDateTime;
        if (syncTime > DateTime.Now) //上次的同步点比现在还晚，不正常，说明收银机本地前一次保存的同步点来自后端的时间
            return Consts.NullDateTime;
        return syncTime;
    }

    /// <summary>
    /// The tasks are started by the creator itself through StartNew; WaitAll then blocks until all
    /// of them end, and any exception, including an AggregateException from WaitAll, is handled and
    /// turned into a null result.
    /// </summary>
    private List<Task> DownloadWithTasks(Func<List<Task>> tasksCreator)
    {
        try
        {
            //1.获取各类同步点对应的下载Task
            _downLoadwatch = new();
            _downLoadwatch.Start();
            var tasks = tasksCreator();
            //2.等待同步点对应的Task全部执行完成
            Task.WaitAll(tasks.ToArray());
            _downLoadwatch.Stop();
            s_logger.Info($"{tasks.Count}种数据下载完毕，共耗时:{_downLoadwatch.ElapsedMilliseconds}ms");

            return tasks;
        }
        catch (Exception ex)
        {
            ExceptionHandler.Handle(ex, "下载数据出错");
            return null;
        }
    }

    /// <summary>
    /// The types fetched by a manual run, all with progress notification; the count of this list
    /// becomes _totalToDownload.
    /// </summary>
    private List<Task> CreateAllDownloadTasks()
    {
        return new()
        {
            IncrementalDownLoadDataAsync<PosStoreInfo>(false), //门店信息本身的增量同步暂时未使用，但先留下代码，因为没下载门店信息，后端有些过程就报错了。
            IncrementalDownLoadDataAsync<SystemSetting>(false), //系统设置
            IncrementalDownLoadDataAsync<PosViceScreenAd>(false) //副屏广告
        };
    }

    /// <summary>
    /// Builds a one-task list for T in silent mode; the request is queued unless T's data name
    /// equals AllDownloadName, and onCompleted gets the list after saving.
    /// </summary>
    public void DownloadOneSilence<T>(Action<List<Task>> onCompleted = null)
        where T : DownloadItem, new()
    {
        DownloadInternal(GetDataName(typeof(T)),
            () => new() { IncrementalDownLoadDataAsync<T>(true) }, onCompleted);
    }

    /// <summary>
    /// The task pages through the API for T from T's last sync time; the Type is passed as the task
    /// state, and the result is a SyncResult whose Ids are filled only when every page succeeded.
    /// </summary>
    private Task<SyncResult> IncrementalDownLoadDataAsync<T>(bool isSilenceMode)
        where T : DownloadItem, new()
    {
        return Task.Factory.StartNew(typeObj =>
        {
            var success = false;
            var type = (Type)typeObj;
            var dataMeta = DataSyncHelper.GetDataMeta(type);
            var syncResult = new SyncResult
                { DataType = type, DataMeta = dataMeta, Ids = new() };
            var notifyProgress = !isSilenceMode;
            try
            {
                // Checks cancellation before the first request and again before each page.
                ThrowIfCancelled();

                //批次获取仍然有效的数据
                var allIds = new List<long>();

                var currentPage = 1;
                var totalPages = 1; //下载数据的总批次/页数
                // Every page is requested against the same lastSyncTime, and the pages are told
                // apart by page number only.
                var lastSyncTime = GetLastSyncTime(dataMeta.DataCode);
                for (; currentPage <= totalPages; currentPage++)
                {
                    ThrowIfCancelled();

                    var apiPagedResp = new ApiPagedResponse<T>();
                    apiPagedResp = _downloadApi.IncrementalDownload<T>(currentPage, lastSyncTime, dataMeta);

                    // The page count comes from the first response only; if it reports 0 pages,
                    // the loop still runs page 1 and then stops.
                    if (currentPage == 1)
                        totalPages = apiPagedResp.pages;

                    // A null page is treated as empty and still counts as a batch in the progress
                    // report.
                    var tmpDatas = apiPagedResp.data ?? new();

                    if (tmpDatas.IsNotNullAndEmpty())
                    {
                        var downloadDataWrapper = new DownloadDataWrapper
                        {
                            Data = tmpDatas,
                            DataSign = dataMeta.DataName,
                            IsBackground = isSilenceMode,
                            SyncPoint = lastSyncTime
                        };
                        _dataStorer.EnqueueAndSignal<T>(downloadDataWrapper); //放入队列异步保存，边下载边保存，速度更快
                        allIds.AddRange(tmpDatas.Select(o => o.ID));
                    }

                    // Each page sends a progress notification; BuildBatchCallbackArgs marks the
                    // type completed only on the last page.
                    if (notifyProgress)
                    {
                        //通知本批数据已保存下载
                        var callbackArgs = BuildBatchCallbackArgs(dataMeta.DataName, true, currentPage, totalPages);
                        NotifyProgress(callbackArgs);
                    }
                }

                success = true;
                syncResult.Ids.AddRange(allIds);
                return syncResult;
            }
            catch (OperationCanceledException)
            {
                s_logger.Info(dataMeta.DataName + "下载被取消");
                return syncResult;
            }
            catch (Exception ex)
            {
                success = false;
                ExceptionHandler.Handle(ex, "下载数据[" + dataMeta.DataName + "]出错, api路径：" + dataMeta.ApiPath);
                return syncResult;
            }
            finally
            {
                // Runs after both cancellation and errors: it sends one failed notification and
                // counts the type as completed, so CompletedCount can still reach TotalCount.
                if (!success && notifyProgress)
                {
                    var callbackArgs = BuildSingleCallbackArgs(GetDataName(type), success, true);
                    NotifyProgress(callbackArgs);
                }
            }
        }, typeof(T));
    }

    private void ThrowIfCancelled()
    {
        // Does nothing before the first Init has created a source.
        if (_cancellationTokenSource != null)
            _cancellationTokenSource.Token.ThrowIfCancellationRequested();
    }

    private void NotifyProgress(DownloadCallbackArgs callbackArgs)
    {
        // A callback exception is handled here so it cannot fail the download task that reported
        // progress.
        try
        {
            _progressCallback?.Invoke(callbackArgs);
        }
        catch (Exception ex)
        {
            ExceptionHandler.Handle(ex, "调用下载回调出错");
        }
    }

    private DownloadCallbackArgs BuildSingleCallbackArgs(string dataName, bool success, bool currentDataCompleted)
    {
        if (currentDataCompleted)
            Interlocked.Increment(ref _downloadCount);

        return new()
        {
            Batches = 1,
            BatchIndex = 1,
            CompletedCount = _downloadCount,
            TotalCount = _totalToDownload,
            DataName = dataName,
            Success = success,
            EllapsedMilliseconds = _downLoadwatch != null ? (int)_downLoadwatch.ElapsedMilliseconds : 0
        };
    }

    private DownloadCallbackArgs BuildBatchCallbackArgs(string dataName, bool success, int batchIndex, int batches)
    {
        // Counts the type as completed on its last page, or when the page count is 0; for example
        // with 3 pages the count rises on the third notification only.
        if ((batches == 0) || (batches == batchIndex))
            Interlocked.Increment(ref _downloadCount);

        return new()
        {
            Batches = batches,
            BatchIndex = batchIndex,
            CompletedCount = _downloadCount,
            TotalCount = _totalToDownload,
            DataName = dataName,
            Success = success,
            EllapsedMilliseconds = _downLoadwatch != null ? (int)_downLoadwatch.ElapsedMilliseconds : 0
        };
    }

    private string GetDataName(Type type)
    {
        // Only attributes declared on the type itself are read (inherit is false);
        // DownloadDataMetaAttribute wins over DisplayNameAttribute, and an empty string is
        // returned when neither is present.
        var attrs = type.GetCustomAttributes(typeof(DownloadDataMetaAttribute), false);
        if (attrs.Length > 0)
            return (attrs[0] as DownloadDataMetaAttribute).DataName;

        attrs = type.GetCustomAttributes(typeof(DisplayNameAttribute), false);
        if (attrs.Length == 0)
            return "";

        return (attrs[0] as DisplayNameAttribute).DisplayName;
    }

    //设置一个状态，表示当前是否正在下单中，下单过程中有些数据不宜同步，等下完单后再继续：排除异步下载价格变动时，order_id冲突的问题
    public void SetOrdering(bool isOrdering)
    {
        // Forwarded to the storer; this class does not read the flag itself.
        _dataStorer.IsOrdering = isOrdering;
    }
}

/// <summary>
/// A queued automatic download: the task list factory run on the worker thread and the callback to
/// run after saving.
/// </summary>
public class DataDownloadWorkItem
{
    public string ItemId { get; set; }
    public string DataName { get; set; }

    public Func<List<Task>> TasksCreator;
    public Action<List<Task>> OnCompleted;
}
