/*
 * Maps DownloadPayModel to pos_pay_mode, the same table PosPayModeClassMapper uses, with ID as a
 * Guid key.
 */
using Cashier.Model.DbEntity;
using DapperExtensions.Mapper;

namespace Cashier.Data.Dapper
{
    public class DownloadPayModelClassMapper : ClassMapper<DownloadPayModel>
    {
        public DownloadPayModelClassMapper()
        {
            Table("pos_pay_mode");
            Map(o => o.ID).Key(KeyType.Guid);
            AutoMap();
        }
    }
}
