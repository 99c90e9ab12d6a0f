/*
 * Maps PosMemberPointRuleDetail to pos_member_point_rule_detail, with ID as a Guid key and the
 * remaining properties mapped by name.
 */
using Cashier.Model.DbEntity;
using DapperExtensions.Mapper;

namespace Cashier.Data.Dapper
{
    public class PosMemberPointRuleDetailClassMapper : ClassMapper<PosMemberPointRuleDetail>
    {
        public PosMemberPointRuleDetailClassMapper()
        {
            Table("pos_member_point_rule_detail");
            Map(o => o.ID).Key(KeyType.Guid);
            AutoMap();
        }
    }
}
