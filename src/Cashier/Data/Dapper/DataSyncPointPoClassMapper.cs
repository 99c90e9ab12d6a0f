/*
 * Maps DataSyncPointPo to pos_data_sync_point, with Id as a Guid key and the other properties
 * mapped by name.
 */
using Cashier.Model.DbEntity;
using DapperExtensions.Mapper;

namespace Cashier.Data.Dapper;

public class DataSyncPointPoClassMapper : ClassMapper<DataSyncPointPo>
{
    public DataSyncPointPoClassMapper()
    {
        Table("pos_data_sync_point");
        Map(o => o.Id).Key(KeyType.Guid);
        AutoMap();
    }
}
