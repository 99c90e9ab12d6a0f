using System.Collections.Generic;

namespace Cashier.Main.Business.MqttEvent;

/// <summary>
/// 请求参数
/// </summary>
/// <typeparam name="TItem"></typeparam>
public sealed class BatchRequest<TItem>
{
    /// <summary>
    /// 当前请求项参数
    /// </summary>
    public TItem Items { get; set; }

    /// <summary>
    /// 合并到本次请求中的项的 ID
    /// </summary>
    public List<long> Ids { get; set; }
}
