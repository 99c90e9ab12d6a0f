/*
 * Data access for PosOrder entities, all inherited from EntityBaseDAL with nothing added.
 */
using Cashier.Model.DbEntity;

namespace Cashier.Data.DAL;

public class PosOrderDAL : EntityBaseDAL<PosOrder>
{
}
