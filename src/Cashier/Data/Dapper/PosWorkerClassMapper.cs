/*
 * Maps PosWorker to pos_worker, with ID as a Guid key and the other properties mapped by name.
 */
using Cashier.Model.DbEntity;
using DapperExtensions.Mapper;

namespace Cashier.Data.Dapper
{
    public class PosWorkerClassMapper : ClassMapper<PosWorker>
    {
        public PosWorkerClassMapper()
        {
            Table("pos_worker");
            Map(o => o.ID).Key(KeyType.Guid);
            AutoMap();
        }
    }
}
