/*
 * Carries one settable numeric ID and no other state or behavior.
 */
namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// 会员等级
    /// </summary>
    public class PosMemberLevel
    {
        public long ID { get; set; }
    }
}
