/*
 * Holds two whole-number percentages that split a forced balance payment between the general
 * account and the gift account.
 */
namespace Cashier.Model.Member.Setting
{
    public class ForceBalancePayAccountsProportionalSetting
    {
        /// <summary>
        /// 普通账户扣款比例(%)
        /// </summary>
        public int generalAccountProportion { get; set; }
        
        /// <summary>
        /// 赠送账户扣款比例(%)
        /// </summary>
        public int giftAccountProportion { get; set; }

    }
}
