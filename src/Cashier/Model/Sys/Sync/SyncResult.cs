/*
 * Outcome of one sync step: the sync point, the ids of affected records rather than the records
 * themselves, the synced type and its download metadata.
 */
using System;
using System.Collections.Generic;
using Cashier.Infrastructure.Attr;

namespace Cashier.Model.Sys.Sync;

public class SyncResult
{
    public DateTime SyncPoint { get; set; }

    /// <summary>
    ///     这边只保存ids来减少内存主要是因为订单和会员的一些数据会比较大 所以推荐直接把ids传进来
    /// </summary>
    public List<long> Ids { get; set; }

    /// <summary>
    ///     对应需要同步数据类型
    /// </summary>
    public Type DataType { get; set; }

    public DownloadDataMetaAttribute DataMeta { get; set; }
}
