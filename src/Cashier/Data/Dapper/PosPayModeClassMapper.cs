/*
 * Maps PosPayMode to pos_pay_mode, with ID as a Guid key and the other properties mapped by name.
 */
using Cashier.Model.DbEntity;
using DapperExtensions.Mapper;

namespace Cashier.Data.Dapper
{
    public class PosPayModeClassMapper : ClassMapper<PosPayMode>
    {
        public PosPayModeClassMapper()
        {
            Table("pos_pay_mode");
            Map(o => o.ID).Key(KeyType.Guid);
            AutoMap();
        }
    }
}
