/*
 * Maps ShiftItem to pos_shift_item, with Id as a Guid key and the other properties mapped by name.
 */
using Cashier.Model.DbEntity;
using DapperExtensions.Mapper;

namespace Cashier.Data.Dapper
{
    public class ShiftItemClassMapper : ClassMapper<ShiftItem>
    {
        public ShiftItemClassMapper()
        {
            Table("pos_shift_item");
            Map(o => o.Id).Key(KeyType.Guid);
            AutoMap();
        }
    }
}
