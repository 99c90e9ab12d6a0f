using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Cashier.Model.Sys.Sync;

/// <summary>
/// One downloaded batch. Data is a non-generic IList, so a batch of any entity type fits; the
/// element type is not checked here.
/// </summary>
public class DownloadDataWrapper
{
    /// <summary>
    ///     数据集合
    /// </summary>
    public IList Data { get; set; }

    /// <summary>
    ///     对应本地配置的dataSign 会把同名配置的 字段和EntityMeta覆盖 因为定义的DownloadDataMeta必须是静态的，在实际使用中会有偏差
    /// </summary>
    public string DataSign { get; set; }

    /// <summary>
    ///     保存到本地之后回调
    /// </summary>
    public Action<List<Task>> SavedCallback { get; set; }

    public List<Task> CallbackTasks { get; set; }

    /// <summary>
    ///     原本的下载操作传入的同步时间点
    /// </summary>
    public DateTime SyncPoint { get; set; }

    public bool IsBackground { get; set; }
}
