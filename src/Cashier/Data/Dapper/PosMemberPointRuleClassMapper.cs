/*
 * Maps PosMemberPointRule to pos_member_point_rule, with id as a Guid key and the remaining
 * properties mapped by name.
 */
using Cashier.Model.DbEntity;
using DapperExtensions.Mapper;

namespace Cashier.Data.Dapper
{
    public class PosMemberPointRuleClassMapper : ClassMapper<PosMemberPointRule>
    {
        public PosMemberPointRuleClassMapper()
        {
            Table("pos_member_point_rule");
            Map(o => o.id).Key(KeyType.Guid);
            AutoMap();
        }
    }
}
