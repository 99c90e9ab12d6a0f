/*
 * Lifecycle contract for a listening service: it exposes a ServiceStatus and starts, stops or
 * restarts the service, taking a callback for each.
 */
using Cashier.Infrastructure;
using System;

namespace Cashier.Infrastructure.Invocation
{
    public interface IServiceManager
    {
        /// <summary>
        /// 当前状态
        /// </summary>
        ServiceStatus Status { get; }

        /// <summary>
        /// 启动监听
        /// </summary>
        void Start(Action onStarted);

        void Stop(Action onStopped);

        void Restart(Action onRestarted);
    }
}
