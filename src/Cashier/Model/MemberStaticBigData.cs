/*
 * Observable snapshot of six member statistics held as whole-number counts for display. Every
 * setter follows one pattern: it returns at once when the incoming value equals the stored one,
 * otherwise it stores the value and calls the OnPropertyChanged inherited from BaseModel with the
 * property's own name. Assigning a full set of figures where only two changed therefore raises
 * exactly two notifications. No property depends on another, so each setter notifies only itself.
 */
using Cashier.Infrastructure.Model;

namespace Cashier.Model
{
    public class MemberStaticBigData : BaseModel
    {
        /// <summary>
        /// Backing fields start at zero, so a fresh instance reports zero for every figure until
        /// its setters are called.
        /// </summary>
        private int _activeMemberCount;
        private int _memberCount;
        private int _mlRechargeCount;
        private int _monthOfAddCount;
        private int _rechargeBalanceAmount;
        private int _yearOfAddCount;
        /// <summary>
        /// 活跃会员数量
        /// </summary>
        public int activeMemberCount
        {
            get { return _activeMemberCount; }
            set
            {
                // Early exit on an equal value keeps repeated refreshes with unchanged data from
                // raising change events, and avoids needless view updates.
                if (this._activeMemberCount == value)
                    return;
                this._activeMemberCount = value;
                // nameof keeps the notified name tied to the property, so renaming the property
                // also renames the event argument.
                OnPropertyChanged(nameof(activeMemberCount));
            }

        }
        /// <summary>
        /// 会员数量
        /// </summary>
        public int memberCount
        {
            get { return _memberCount; }
            set
            {
                if (this._memberCount == value)
                    return;
                this._memberCount = value;
                OnPropertyChanged(nameof(memberCount));
            }

        }
        /// <summary>
        /// 今日新增卡数
        /// </summary>
        public int mlRechargeCount
        {
            get { return _mlRechargeCount; }
            set
            {
                if (this._mlRechargeCount == value)
                    return;
                this._mlRechargeCount = value;
                OnPropertyChanged(nameof(mlRechargeCount));
            }

        }
        /// <summary>
        /// 本月新增会员卡数
        /// </summary>
        public int monthOfAddCount
        {
            get { return _monthOfAddCount; }
            set
            {
                if (this._monthOfAddCount == value)
                    return;
                this._monthOfAddCount = value;
                OnPropertyChanged(nameof(monthOfAddCount));
            }

        }
        /// <summary>
        /// 储值总额
        /// </summary>
        public int rechargeBalanceAmount
        {
            // The total is stored as an int like the counts, so it holds only whole numbers in the
            // int range.
            get { return _rechargeBalanceAmount; }
            set
            {
                if (this._rechargeBalanceAmount == value)
                    return;
                this._rechargeBalanceAmount = value;
                OnPropertyChanged(nameof(rechargeBalanceAmount));
            }

        }
        /// <summary>
        /// 今年新增会员卡数
        /// </summary>
        public int yearOfAddCount
        {
            get { return _yearOfAddCount; }
            set
            {
                if (this._yearOfAddCount == value)
                    return;
                this._yearOfAddCount = value;
                OnPropertyChanged(nameof(yearOfAddCount));
            }

        }
    }
}
