/*
 * Maps TMemberScore to t_member_score for DapperExtensions, with Id as an identity key and the
 * remaining properties auto-mapped.
 */
using DapperExtensions.Mapper;
using Order.Core.Models.OrderEntitys;

namespace Order.Core.DapperMapper
{
    public class TMemberScoreClassMapper : ClassMapper<TMemberScore>
    {
        public TMemberScoreClassMapper()
        {
            this.Table("t_member_score");
            this.Map(o => o.Id).Key(KeyType.Identity);
            AutoMap();
        }
    }
}
