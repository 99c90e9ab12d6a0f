/*
 * Maps PosViceScreenAd to pos_vicescreen_ad, with ID as a Guid key and the remaining properties
 * mapped by name.
 */
using Cashier.Model.DbEntity;
using DapperExtensions.Mapper;

namespace Cashier.Data.Dapper
{
    public class PosViceScreenAdClassMapper : ClassMapper<PosViceScreenAd>
    {
        public PosViceScreenAdClassMapper()
        {
            Table("pos_vicescreen_ad");
            Map(o => o.ID).Key(KeyType.Guid);
            AutoMap();
        }
    }
}
