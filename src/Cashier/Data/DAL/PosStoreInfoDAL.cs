/*
 * Data access for PosStoreInfo entities, all inherited from EntityBaseDAL unchanged.
 */
using Cashier.Infrastructure.Model;

namespace Cashier.Data.DAL;

public class PosStoreInfoDAL : EntityBaseDAL<PosStoreInfo>
{
}
