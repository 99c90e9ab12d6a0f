/*
 * Data access for PosShiftLog entities, all inherited from EntityBaseDAL unchanged.
 */
using Cashier.Infrastructure.Model;

namespace Cashier.Data.DAL;

public class PosShiftLogDAL : EntityBaseDAL<PosShiftLog>
{
}
