/*
 * Maps PosMemberLevel to pos_member_level, with ID as a Guid key and the remaining properties
 * mapped by name.
 */
using Cashier.Model.DbEntity;
using DapperExtensions.Mapper;

namespace Cashier.Data.Dapper
{
    public class PosMemberLevelClassMapper : ClassMapper<PosMemberLevel>
    {
        public PosMemberLevelClassMapper()
        {
            Table("pos_member_level");
            Map(o => o.ID).Key(KeyType.Guid);
            AutoMap();
        }
    }
}
