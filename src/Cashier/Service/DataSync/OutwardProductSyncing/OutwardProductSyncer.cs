/*
 * Supplies the pending products for ReliableDataSyncer: it builds ExtProducts through
 * ContextualServiceHelper, wraps each one with its Id and ModifyDate, keeps those after the sync
 * point (or tied with it and with a larger Id), and sorts them by time and then Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cashier.Common.Extens;
using Cashier.Common.Share;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Invocation;
using Cashier.Infrastructure.Security;
using Cashier.Model.Common.Event;
using Cashier.Model.Common.Event.Progressing;
using Cashier.Model.Product.Item;
using Cashier.Model.Sys;
using Cashier.Service.DataSync.Mechanism;
using Cashier.Service.Sys;
using global::Infrastructure.DTO.Paramter;
using Newtonsoft.Json;
using NLog;

namespace Cashier.Service.DataSync.OutwardProductSyncing;

public class OutwardProductSyncer : ReliableDataSyncer<ExtProduct>
{
    public OutwardProductSyncer()
    {
        BatchSize = 1000;
    }

    public ProductSearchParamDto ProductSearchParam { get; set; }

    protected override List<SyncDataItem<ExtProduct>> GetPendingsOrderByModifyTimeAndIdAsc(
        DateTime syncPoint, long startId)
    {
        // The list is not cut to BatchSize, so one call can return every pending product.
        return ContextualServiceHelper.ConvertToExtProductsWithSpecialPrice(new()).Select(o=>new SyncDataItem<ExtProduct>(){Id = o.Id,ModifiedTime = o.ModifyDate,Data = o})
            .Where(i => i.ModifiedTime > syncPoint || (i.ModifiedTime == syncPoint && i.Id > startId))
            .OrderBy(i => i.ModifiedTime).ThenBy(i => i.Id).ToList();
    }
}
