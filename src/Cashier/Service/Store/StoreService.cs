/*
 * Reads the local store record. The condition "1 =1" matches every row, so the result is whichever
 * record GetByWhere returns, with no ID filter.
 */
using Cashier.Data.DAL;
using Cashier.Infrastructure.Model;


namespace Cashier.Service.Store
{
    public class StoreService
    {
        /// <summary>
        /// 获取门店信息
        /// </summary>
        /// <returns></returns>
        public PosStoreInfo GetStoreById()
        {
            var sql = "1 =1";
            return StoreDal.GetByWhere(sql);
        }

        public readonly EntityBaseDAL<PosStoreInfo> StoreDal = new EntityBaseDAL<PosStoreInfo>();
    }
}
