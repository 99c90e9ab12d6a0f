/*
 * Builds an OutwardProductSyncer and wraps it in a StandbySyncer, then exposes product sync
 * triggering, sync point saving and stopping through that standby syncer. The progress handler and
 * BusinessCode set on this object are passed on to the standby syncer so its events and business
 * code match this object's.
 */
using System;
using System.Collections.Generic;
using Cashier.Common.Extens;
using Cashier.Common.Share;
using Cashier.Infrastructure.Invocation;
using Cashier.Model.Common.Event;
using Cashier.Model.Common.Event.Progressing;
using Cashier.Model.DbEntity;
using Cashier.Model.Product.Item;
using Cashier.Model.Sys;
using Cashier.Service.DataSync.Mechanism;
using Cashier.Service.Sys;
using global::Infrastructure.DTO.Paramter;

namespace Cashier.Service.DataSync.OutwardProductSyncing;

public class OutwardProductStandbySyncer : DefaultProgressingEventHandler
{
    private readonly OutwardProductSyncer _productSyncer;
    private readonly StandbySyncer _productStandbySyncer;

    private string _businessCode;

    /// <summary>
    /// The product syncer is built first because the standby syncer is created from it; the
    /// batchSize argument, 1000 by default, is applied after OutwardProductSyncer's own constructor
    /// sets its default.
    /// </summary>
    public OutwardProductStandbySyncer(
        Func<ISyncTarget, List<SyncDataItem<ExtProduct>>, ObjectResult> syncFunction,
        ProductSearchParamDto productSearchParam, int batchSize = 1000)
    {
        _productSyncer = new()
        {
            SyncFunction = syncFunction,
            ProductSearchParam = productSearchParam,
            BatchSize = batchSize
        };

        //product
        _productStandbySyncer = new(_productSyncer)
        {
            TriggerFullSyncAtStartupCondition = TriggerAtStartupCondition
        };
    }

    public override ProgressingEventHandler ProgressingHandler
    {
        get => base.ProgressingHandler;
        // The setter forwards the handler to the standby syncer so both report to the same
        // handler; the getter returns only the base value.
        set
        {
            base.ProgressingHandler = value;
            _productStandbySyncer.ProgressingHandler = value;
        }
    }

    public string BusinessCode
    {
        get => _businessCode;
        set
        {
            _businessCode = value;
            _productStandbySyncer.BusinessCode = value;
        }
    }

    /// <summary>
    /// 启动时强制全量同步的条件
    /// </summary>
    /// <returns></returns>
    private bool TriggerAtStartupCondition()
    {
        return true;
    }

    /// <summary>
    /// Forwards the request to the standby syncer, which drives the wrapped OutwardProductSyncer.
    /// </summary>
    public void TriggerProductSync(ISyncTarget syncTarget)
    {
        _productStandbySyncer.TriggerSync(syncTarget);
    }

    public void SaveProductSyncPoint(ISyncTarget syncTarget, DateTime syncPoint)
    {
        _productStandbySyncer.SaveSyncPoint(syncTarget, syncPoint);
    }

    private void RequireSyncTarget(ISyncTarget syncTarget)
    {
    }

    //Promotion
    public void TriggerPromotionSync(ISyncTarget syncTarget)
    {
    }

    public void SavePromotionSyncPoint(ISyncTarget syncTarget, DateTime syncPoint)
    {
    }

    public void Stop()
    {
        _productStandbySyncer.Stop();
    }
}
