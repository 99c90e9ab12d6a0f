/*
 * Kinds of whole-order and member price adjustment, each with a Chinese Description label except
 * None. The values are set explicitly and do not follow declaration order, so code must not assume
 * they are contiguous or sorted.
 */
using System.ComponentModel;

namespace Cashier.Model.DbEntity
{
    public enum PreferentialType
    {
        // None 是特殊的，代表不可撤销的，不是实际优惠，本来就在 MemberInfo.MemberPrice 里
        None = -1,
        [Description("整单折扣")]
        WholeDiscount = 10,
        [Description("整单改价")]
        WholeBargain = 11,
        [Description("整单减免")]
        WholeReduction = 33,
        [Description("整单抹角")]
        RoundJiao = 34,
        [Description("整单抹分")]
        RoundFen = 35,
        /// <summary>
        /// Member = 6 is declared after the whole-order members but has a lower value, so sorting
        /// by value puts it right after None.
        /// </summary>
        [Description("会员价")]
        Member = 6,
        [Description("积分")]
        Point = 37
    }
}
