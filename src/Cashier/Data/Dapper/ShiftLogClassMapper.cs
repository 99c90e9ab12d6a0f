/*
 * Maps PosShiftLog to pos_shift_log, with ID as a Guid key and the other properties mapped by
 * name.
 */
using Cashier.Infrastructure.Model;
using DapperExtensions.Mapper;

namespace Cashier.Data.Dapper
{
    public class ShiftLogClassMapper : ClassMapper<PosShiftLog>
    {
        public ShiftLogClassMapper()
        {
            Table("pos_shift_log");
            Map(o => o.ID).Key(KeyType.Guid);
            AutoMap();
        }
    }
}
