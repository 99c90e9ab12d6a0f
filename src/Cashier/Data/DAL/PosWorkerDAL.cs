/*
 * Data access for PosWorker entities, all inherited from EntityBaseDAL unchanged.
 */
using Cashier.Model.DbEntity;

namespace Cashier.Data.DAL;

public class PosWorkerDAL : EntityBaseDAL<PosWorker>
{
}
