/*
 * Pushes local records to a sync target in batches, resuming from a sync point persisted per
 * target through DictionaryService. Sync loops over three steps: it fetches the records after the
 * last point through the subclass query, sends them through SyncToTarget (by default the
 * SyncFunction delegate), and after a successful send it saves the newest ModifiedTime of the
 * batch as the new point. A failed send therefore leaves the point at the last confirmed batch.
 * Ties on the same timestamp are handled with an excluded start Id, and a per-target content hash
 * detects an identical repeated batch. The loop ends on a batch smaller than BatchSize, or after
 * MaxBatchCount full batches.
 */
using System.Security.Cryptography;
using System.Text;
using Cashier.Common.Extens;
using Cashier.Common.Share;
using Cashier.Common.Validation;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Invocation;
using Cashier.Infrastructure.Security;
using Cashier.Model.Common.Event.Progressing;
using Cashier.Service.Sys;
using JetBrains.Annotations;
using NLog;

namespace Cashier.Service.DataSync.Mechanism;

public abstract class ReliableDataSyncer<[MeansImplicitUse(ImplicitUseTargetFlags.WithMembers)] T> : DefaultProgressingEventHandler, IDataSync
    where T:new()
{
    private readonly DictionaryService _dictionaryService = new();

    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// When this is null, the default SyncToTarget returns null, and Sync treats that as a failure
    /// and returns null.
    /// </summary>
    public Func<ISyncTarget, List<SyncDataItem<T>>, ObjectResult> SyncFunction;

    /// <summary>
    /// 批大小
    /// </summary>
    public int BatchSize { get; set; } = 500;

    /// <summary>
    /// 上一次同步的内容的（例如：同步时点+id清单）哈希值
    /// </summary>
    private static readonly Dictionary<string,string> _syncContentHashes = new();

    /// <summary>
    /// 兜底机制使用的同步批数上限
    /// </summary>
    private const int MaxBatchCount = 4096;

    protected ReliableDataSyncer()
    {
    }

    /// <summary>
    /// 获取待同步的数据集合，这些数据按照数据的最后操作修改时间和ID升序排序。
    /// </summary>
    protected abstract List<SyncDataItem<T>> GetPendingsOrderByModifyTimeAndIdAsc(DateTime syncPointIncluded, long startIdExcluded);

    private DateTime GetLastSyncPoint(string target)
    {
        // The config key is the target id that SaveSyncPoint writes; a missing value gives
        // NullDateTime, so every record becomes pending.
        var syncPoint = _dictionaryService.GetConfigValue(target);
        if (syncPoint == null)
            return Consts.NullDateTime;

        return syncPoint.ToDateTime();
    }

    /// <summary>
    /// 更新某个同步目标的同步点，通常发生在某批数据成功完成后更新同步点，以确保数据不丢失。
    /// </summary>
    public void SaveSyncPoint(ISyncTarget syncTarget, DateTime syncPoint)
    {
        var syncPointStr = syncPoint.ToDateTimeString();
        var targetId = syncTarget.GetSyncTarget();
        _dictionaryService.SaveConfig(targetId, syncPointStr);

        if(_logger.IsDebugEnabled)
            _logger.Debug("目标[" + targetId + "]更新了同步点为：" + syncPointStr);
    }

    /// <summary>
    /// Saving NullDateTime makes the next Sync send everything again; the stored content hash is
    /// left in place.
    /// </summary>
    public void ResetSyncPoint(ISyncTarget syncTarget)
    {
        var targetId = syncTarget.GetSyncTarget();
        var syncPoint = Consts.NullDateTime;
        SaveSyncPoint(syncTarget, syncPoint);

        if(_logger.IsDebugEnabled)
            _logger.Debug("目标[" + targetId + "]已重置了同步点");
    }

    public ObjectResult Sync(ISyncTarget syncTarget)
    {
         var invokeResult = new ObjectResult();
         var totalCount = 0;
         try
         {
             Assert.NotNull(syncTarget, "同步目标不能为空");

             var targetDesc = "目标[" + syncTarget.GetSyncTarget() + "]";
             var targetConfigKey = syncTarget.GetSyncTarget();

             var msg = targetDesc + "准备开始同步数据";
             _logger.Info(msg);
             //获取指定同步点
             var lastSyncPoint = GetLastSyncPoint(targetConfigKey);
             msg = "已获取到的上次同步点为：" + lastSyncPoint.ToDateTimeString();
             if(_logger.IsDebugEnabled)
                 _logger.Debug(msg);
             NotifyState(msg);

             long startIdExcluded = 0; //用于处理开始时间和上次开始时间一致的情况，此时很可能导致反复查询到相同的记录

             // Increases only after a full batch, so it counts completed full batches.
             var batches = 0; //同步批数，主要用于追踪可能的连续重复同步及应对后续的兜底处理
             //直到本次获取的数量小于批大小为止
             while (true)
             {
                 var pendings = GetPendingsOrderByModifyTimeAndIdAsc(lastSyncPoint, startIdExcluded);
                 // An empty query ends the loop only after more than one full batch; with batches
                 // at 0 or 1, the empty list is still sent to the target and then the size check
                 // ends the loop.
                 if (pendings.IsNullOrEmpty() && batches > 1)
                 {
                     if(_logger.IsDebugEnabled)
                         _logger.Debug($"已同步完所有数据，当前同步轮次：{batches}");
                     break;
                 }

                 totalCount += pendings.Count;

                 var log = ComputeContentHash(pendings, lastSyncPoint);
                 _logger.Info($"获取了{pendings.Count}条待同步记录，内容哈希为：{log}");
                 NotifyState($"获取了{pendings.Count}条待同步记录");

                 invokeResult = SyncToTarget(syncTarget, pendings);
                 if (invokeResult?.Success != true)
                 {
                     ////失败了则不更新同步点，然后向上报告错误
                     return invokeResult;
                }

                 //本次同步未抛异常则认为成功

                 if (pendings.IsNotNullAndEmpty())
                 {
                     // For example, a batch with times from 10:00:00 to 10:00:05 moves the point
                     // to 10:00:05; the next query takes later records, or records at 10:00:05
                     // with an Id above startIdExcluded.
                     var newSyncPoint = pendings.Select(o => o.ModifiedTime).Max();

                     //如果待同步data的modifyTime和上次的同步点一致，需要增加一个id作为查询条件，否则在帮助类中取LastSyncTime时会永远取同一个值，或者查询同一批缓冲数据
                     if (newSyncPoint == lastSyncPoint)
                     {
                         startIdExcluded = pendings.Max(o => o.Id);
                         _logger.Info("由于连续两次同步点相同，增加查询起始ID以规避可能无限重复查询到相同数据的问题，查询条件为[>起始ID]");
                     }
                     else
                     {
                         // When the point has moved, the excluded Id is cleared, so records
                         // stamped exactly at the new point are fetched again in the next batch.
                         startIdExcluded = 0;
                     }

                     //2023-4-3，在某些情形下（例如基础信息未下载完毕时尝试下载含SKUCODE的POP销量计划），导致某几个销量计划进入死循环，通过记录同步到的条目的Hash值解决。
                     //在发生连续两次同步获取到的数据的修改时间相同的情况下，会有需要设置一个新的起始值(这个起始值为2个点之间最大的时间)，如果只是单纯的修改时间内存在数据的时候这里会一直取最大时间的当前内容一直干，需要特殊处理，给日期加1秒用于检索连续两次同步的内容完全一致的情况。
                     if (_syncContentHashes.TryGetValue(targetConfigKey, out var previousHash) && log == previousHash)
                     {
                         newSyncPoint = newSyncPoint.AddSeconds(1);
                         if(_logger.IsDebugEnabled)
                             _logger.Debug("由于两次同步获取到的数据完全一致，故将同步时间往后加1秒以避免重复获取这些数据");
                     }
                     //保存这次新的同步点，以免数据丢失，保证数据能可回溯的正确同步
                     SaveSyncPoint(syncTarget, newSyncPoint);
                     lastSyncPoint = newSyncPoint;

                     //更新同步内容的哈希值
                     _syncContentHashes[targetConfigKey] = log;
                 }

                 //如果当前获取的条数小于批大小，表明已获取完毕
                 if (pendings.Count < BatchSize)
                     break;

                 if (++batches >= MaxBatchCount)
                 {
                     _logger.Warn($"触发了兜底机制：由于超出了单次同步最大批数{MaxBatchCount}，已提前终止本次同步");
                     break; //兜底机制，以免可能的连续重复同步
                 }
             }
         }
         catch (Exception ex)
         {
             // The message is written onto the result of the last batch call, or onto the fresh
             // ObjectResult when no batch was sent.
             ExceptionHandler.Handle(ex, "同步发生错误");
             NotifyFailed("同步发生错误:" + ExceptionHandler.GetFriendlyMessage(ex));
             invokeResult.ErrorMessage = ExceptionHandler.GetFriendlyMessage(ex);
         }
         return invokeResult;
    }

    /// <summary>
    /// Override this to send data without setting SyncFunction.
    /// </summary>
    protected virtual ObjectResult SyncToTarget(ISyncTarget syncTarget, List<SyncDataItem<T>> datas)
    {
        return SyncFunction?.Invoke(syncTarget, datas);
    }

    /// <summary>
    /// 计算获取的待同步数据的内容的摘要（MD5 Hash值）
    /// </summary>
    /// <returns></returns>
    private string ComputeContentHash(List<SyncDataItem<T>> pendings, DateTime syncPoint)
    {
        // The text is the sync point followed by each Id on its own line, sorted by Id, so the
        // same Ids at the same point hash alike in any order; field values do not affect the hash.
        if (pendings.IsNullOrEmpty())
            return "";

        var sb = new StringBuilder(syncPoint.ToDateTimeString());
        pendings.OrderBy(o=>o.Id).ToList().ForEach(o=>sb.AppendLine(o.Id.ToString()));
        return Md5Util.Md5(sb.ToString(), false);
    }
}
