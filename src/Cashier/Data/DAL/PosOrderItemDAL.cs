/*
 * Data access for PosOrderItem entities, all inherited from EntityBaseDAL unchanged.
 */
using Cashier.Model.DbEntity;

namespace Cashier.Data.DAL;

public class PosOrderItemDAL : EntityBaseDAL<PosOrderItem>
{
}
