/*
 * Member point rule entity, keyed by the lowercase long id.
 */
namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// 会员积分规则
    /// </summary>
    public class PosMemberPointRule
    {
        public long id { get; set; }
    }
}
