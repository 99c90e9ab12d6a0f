/*
 * Maps pos_hotkey_new to the pos_hotkey table, with id as a Guid key and the other properties
 * mapped by name.
 */
using Cashier.Model.DbEntity;
using DapperExtensions.Mapper;

namespace Cashier.Data.Dapper
{
    public class HotKeyClassMapper : ClassMapper<pos_hotkey_new>
    {
        public HotKeyClassMapper()
        {
            Table("pos_hotkey");
            Map(o=>o.id).Key(KeyType.Guid);
            AutoMap();
        }
    }
}
