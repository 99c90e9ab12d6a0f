/*
 * Data access for PosOrderPay entities, all inherited from EntityBaseDAL unchanged.
 */
using Cashier.Model.DbEntity;

namespace Cashier.Data.DAL;

public class PosOrderPayDAL : EntityBaseDAL<PosOrderPay>
{
}
