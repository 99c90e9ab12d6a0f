/*
 * Member point rule detail entity, keyed by the uppercase ID property.
 */
namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// 会员积分规则明细
    /// </summary>
    public class PosMemberPointRuleDetail
    {
        public long ID { get; set; }
    }
}
