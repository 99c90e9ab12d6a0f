/*
 * Maps PosStoreInfo to pos_store_info, with ID as a Guid key and the remaining properties mapped
 * by name.
 */
using Cashier.Common.Dapper;
using Cashier.Infrastructure.Model;
using DapperExtensions.Mapper;

namespace Cashier.Data.Dapper
{
    public class PosStoreInfoClassMapper : ClassMapper<PosStoreInfo>
    {
        public PosStoreInfoClassMapper()
        {
            Table("pos_store_info");
            Map(o => o.ID).Key(KeyType.Guid);
            AutoMap();
        }
    }
}
