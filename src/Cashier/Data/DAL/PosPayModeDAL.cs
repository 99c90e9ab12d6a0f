/*
 * Data access for PosPayMode entities, all inherited from EntityBaseDAL unchanged.
 */
using Cashier.Model.DbEntity;

namespace Cashier.Data.DAL;

public class PosPayModeDAL : EntityBaseDAL<PosPayMode>
{
}
