/*
 * Sync runs a synchronisation for a target named by a string, and each target's sync point can be
 * saved or reset.
 */
using Cashier.Infrastructure.Invocation;

namespace Cashier.Service.DataSync.Mechanism
{
    public interface IDataSync
    {
        ObjectResult Sync(ISyncTarget target);

        void SaveSyncPoint(ISyncTarget target, DateTime syncPoint);

        void ResetSyncPoint(ISyncTarget target);
    }

    public interface ISyncTarget
    {
        string GetSyncTarget();

        object? TargetObject { get; set; }
    }
}
