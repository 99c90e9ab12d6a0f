/*
 * Wires a caller's refresh callback to saved-config events.
 */
using System;
using Cashier.Core.Event;
using Cashier.Infrastructure.Model;
using Prism.Events;

namespace Cashier.Main.Business;

/// <summary>
/// 收银配置（SaleConfig）变更的订阅
/// </summary>
public static class SaleConfigHelper
{
    /// <summary>
    /// 收银配置保存后（SaleConfigChangedEvent）在界面线程执行 refresh，参数为新的配置
    /// </summary>
    public static void SubscribeRefreshData(IEventAggregator eventAggregator, Action<SaleConfig> refresh)
    {
        // Prism keeps a weak reference by default, so the subscription lasts only while refresh's
        // target object is alive; callbacks are marshalled to the UI thread.
        eventAggregator.GetEvent<SaleConfigChangedEvent>().Subscribe(refresh, ThreadOption.UIThread);
    }
}
