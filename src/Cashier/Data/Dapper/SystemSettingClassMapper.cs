/*
 * Maps SystemSetting to pos_system_setting, with ID as a Guid key and the remaining properties
 * mapped by name.
 */
using Cashier.Model.DbEntity;
using DapperExtensions.Mapper;

namespace Cashier.Data.Dapper
{
    public class SystemSettingClassMapper : ClassMapper<SystemSetting>
    {
        public SystemSettingClassMapper()
        {
            Table("pos_system_setting");
            Map(o => o.ID).Key(KeyType.Guid);
            AutoMap();
        }
    }
}
