/*
 * Pairs an action with the id that QueuingWorker logs for it.
 */
using System;

namespace Cashier.Infrastructure.Invocation
{
    /// <summary>
    /// 操作工作项
    /// </summary>
    public class ActionWorkItem
    {
        public string Id { get; set; }

        public Action Action { get; set; }
    }
}
