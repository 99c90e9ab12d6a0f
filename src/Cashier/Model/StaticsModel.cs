/*
 * Two observable member statistics models for binding, both derived from BaseModel and both using
 * the same guarded setter: return when the new value equals the stored one, otherwise store it and
 * call the inherited OnPropertyChanged with the property name. MemberStaticData holds a few counts
 * as long plus a decimal profit. MemberStaticModel reuses several of the same property names but
 * stores counts as double, balance as decimal, ids as long and audit dates and users as strings.
 * The properties are independent, so each setter notifies only itself, and the equality check
 * depends on the numeric type.
 */
using Cashier.Infrastructure.Model;

namespace Cashier.Model
{
    /// <summary>
    /// Small summary of monthly member figures; counts are whole numbers held as long, and only the
    /// profit total allows fractions.
    /// </summary>
    public class MemberStaticData : BaseModel
    {
        /// <summary>
        /// Backing fields use a Value suffix and start at zero, so a new instance shows zero for
        /// every figure.
        /// </summary>
        private long headcountValue;
        private long monthNewValue;
        private long storedValueCountValue;
        private long activeMemberThisMonthValue;
        private decimal profitAmountValue;
        /// <summary>
        /// 本月会员数
        /// </summary>
        public long headcount
        {
            get { return headcountValue; }
            set
            {
                // long comparison is exact, so only a real change in the count raises an event;
                // setting 120 over 120 does nothing.
                if (headcountValue == value)
                    return;
                headcountValue = value;
                // nameof keeps the event name in step with the property if it is ever renamed.
                OnPropertyChanged(nameof(headcount));
            }
        }
        /// <summary>
        /// 本月新增会员数
        /// </summary>
        public long monthNew
        {
            get { return monthNewValue; }
            set
            {
                if (monthNewValue == value)
                    return;
                monthNewValue = value;
                OnPropertyChanged(nameof(monthNew));
            }
        }
        /// <summary>
        /// 本月储存会员数
        /// </summary>
        public long storedValueCount
        {
            get { return storedValueCountValue; }
            set
            {
                if (storedValueCountValue == value)
                    return;
                storedValueCountValue = value;
                OnPropertyChanged(nameof(storedValueCount));
            }
        }
        /// <summary>
        /// 本月活跃会员数
        /// </summary>
        public long activeMemberThisMonth
        {
            get { return activeMemberThisMonthValue; }
            set
            {
                if (activeMemberThisMonthValue == value)
                    return;
                activeMemberThisMonthValue = value;
                OnPropertyChanged(nameof(activeMemberThisMonth));
            }
        }
        /// <summary>
        /// 本月利润总额
        /// </summary>
        public decimal profitAmount
        {
            get { return profitAmountValue; }
            set
            {
                // decimal == ignores trailing zeros, so replacing 1.0m with 1.00m counts as
                // unchanged and raises nothing even though the two print differently.
                if (profitAmountValue == value)
                    return;
                profitAmountValue = value;
                OnPropertyChanged(nameof(profitAmount));
            }
        }
    }
    /// <summary>
    /// Wider member statistics record with audit fields; its headcount, monthNew, storedValueCount
    /// and activeMemberThisMonth share names with MemberStaticData but are double here, so code
    /// moving values between the two must convert types.
    /// </summary>
    public class MemberStaticModel : BaseModel
    {
        /// <summary>
        /// Counts are held as double, so they can carry fractions and special values that a long
        /// could not.
        /// </summary>
        private double headcountValue;
        private double monthNewValue;
        private double storedValueCountValue;
        private double activeMemberThisMonthValue;
        private double addedTodayValue;
        private double addedYesterdayValue;
        private double birthdayNextWeekValue;
        private double birthdayThisMonthValue;
        private double birthdayThisWeekValue;
        private double birthdayTodayValue;
        /// <summary>
        /// Audit dates are kept as strings exactly as received, so no date parsing or validation
        /// happens in this class.
        /// </summary>
        private string createDateValue;
        private string createUserValue;
        /// <summary>
        /// Only the current balance is decimal, which keeps its equality exact in the same way as
        /// profitAmount above.
        /// </summary>
        private decimal currentBalanceValue;
        private long idValue;
        private string memoValue;
        private string modifyDateValue;
        private string modifyUserValue;
        private long tenantIdValue;
        private double todayNewValue;
        private double yesterdayNewValue;
        /// <summary>
        /// 指定时间段新增人数
        /// </summary>
        public double headcount
        {
            get { return headcountValue; }
            set
            {
                // double == is exact: 0.0 and -0.0 compare equal so switching between them raises
                // nothing, while NaN never equals itself, so assigning NaN raises a notification
                // on every assignment, even when the stored value is already NaN.
                if (headcountValue == value)
                    return;
                headcountValue = value;
                OnPropertyChanged(nameof(headcount));
            }
        }
        /// <summary>
        /// 指定时间端活跃会员数（ 新增和充值）
        /// </summary>
        public double monthNew
        {
            get { return monthNewValue; }
            set
            {
                if (monthNewValue == value)
                    return;
                monthNewValue = value;
                OnPropertyChanged(nameof(monthNew));
            }
        }
        /// <summary>
        /// 储值总额（余额或者充值金额）
        /// </summary>
        public double storedValueCount
        {
            get { return storedValueCountValue; }
            set
            {
                if (storedValueCountValue == value)
                    return;
                storedValueCountValue = value;
                OnPropertyChanged(nameof(storedValueCount));
            }
        }
        /// <summary>
        /// 本月活跃会员数
        /// </summary>
        public double activeMemberThisMonth
        {
            get { return activeMemberThisMonthValue; }
            set
            {
                if (activeMemberThisMonthValue == value)
                    return;
                activeMemberThisMonthValue = value;
                OnPropertyChanged(nameof(activeMemberThisMonth));
            }
        }
        /// <summary>
        /// 当天会员新增
        /// </summary>
        public double addedToday
        {
            get { return addedTodayValue; }
            set
            {
                if (addedTodayValue == value)
                    return;
                addedTodayValue = value;
                OnPropertyChanged(nameof(addedToday));
            }
        }
        /// <summary>
        /// 昨日会员新增
        /// </summary>
        public double addedYesterday
        {
            get { return addedYesterdayValue; }
            set
            {
                if (addedYesterdayValue == value)
                    return;
                addedYesterdayValue = value;
                OnPropertyChanged(nameof(addedYesterday));
            }
        }
        /// <summary>
        /// 下周生日
        /// </summary>
        public double birthdayNextWeek
        {
            get { return birthdayNextWeekValue; }
            set
            {
                if (birthdayNextWeekValue == value)
                    return;
                birthdayNextWeekValue = value;
                OnPropertyChanged(nameof(birthdayNextWeek));
            }
        }
        /// <summary>
        /// 本月生日
        /// </summary>
        public double birthdayThisMonth
        {
            get { return birthdayThisMonthValue; }
            set
            {
                if (birthdayThisMonthValue == value)
                    return;
                birthdayThisMonthValue = value;
                OnPropertyChanged(nameof(birthdayThisMonth));
            }
        }
        /// <summary>
        /// 本周生日
        /// </summary>
        public double birthdayThisWeek
        {
            get { return birthdayThisWeekValue; }
            set
            {
                if (birthdayThisWeekValue == value)
                    return;
                birthdayThisWeekValue = value;
                OnPropertyChanged(nameof(birthdayThisWeek));
            }
        }
        /// <summary>
        /// 今日生日
        /// </summary>
        public double birthdayToday
        {
            get { return birthdayTodayValue; }
            set
            {
                if (birthdayTodayValue == value)
                    return;
                birthdayTodayValue = value;
                OnPropertyChanged(nameof(birthdayToday));
            }
        }
        /// <summary>
        /// 创建时间
        /// </summary>
        public string createDate
        {
            get { return createDateValue; }
            set
            {
                // String fields compare by content, so an equal string, or null replacing null,
                // leaves the value in place and raises no event.
                if (createDateValue == value)
                    return;
                createDateValue = value;
                OnPropertyChanged(nameof(createDate));
            }
        }
        /// <summary>
        /// 创建者
        /// </summary>
        public string createUser
        {
            get { return createUserValue; }
            set
            {
                if (createUserValue == value)
                    return;
                createUserValue = value;
                OnPropertyChanged(nameof(createUser));
            }
        }
        /// <summary>
        /// 当前余额
        /// </summary>
        public decimal currentBalance
        {
            get { return currentBalanceValue; }
            set
            {
                if (currentBalanceValue == value)
                    return;
                currentBalanceValue = value;
                OnPropertyChanged(nameof(currentBalance));
            }
        }
        /// <summary>
        /// The id is a long whose change is notified like any other property; nothing here treats
        /// it as a key or blocks reassigning it.
        /// </summary>
        public long id
        {
            get { return idValue; }
            set
            {
                if (idValue == value)
                    return;
                idValue = value;
                OnPropertyChanged(nameof(id));
            }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo
        {
            get { return memoValue; }
            set
            {
                if (memoValue == value)
                    return;
                memoValue = value;
                OnPropertyChanged(nameof(memo));
            }
        }
        /// <summary>
        /// 修改时间
        /// </summary>
        public string modifyDate
        {
            get { return modifyDateValue; }
            set
            {
                if (modifyDateValue == value)
                    return;
                modifyDateValue = value;
                OnPropertyChanged(nameof(modifyDate));
            }
        }
        /// <summary>
        /// 修改人
        /// </summary>
        public string modifyUser
        {
            get { return modifyUserValue; }
            set
            {
                if (modifyUserValue == value)
                    return;
                modifyUserValue = value;
                OnPropertyChanged(nameof(modifyUser));
            }
        }
        /// <summary>
        /// tenantId is also stored as long, unlike the string tenantId fields in the payment
        /// models.
        /// </summary>
        public long tenantId
        {
            get { return tenantIdValue; }
            set
            {
                if (tenantIdValue == value)
                    return;
                tenantIdValue = value;
                OnPropertyChanged(nameof(tenantId));
            }
        }
        /// <summary>
        /// 今日会员
        /// </summary>
        public double todayNew
        {
            get { return todayNewValue; }
            set
            {
                // todayNew and yesterdayNew use the same double comparison as the other counts, so
                // the NaN and signed-zero cases apply to them as well.
                if (todayNewValue == value)
                    return;
                todayNewValue = value;
                OnPropertyChanged(nameof(todayNew));
            }
        }
        /// <summary>
        /// 昨日会员
        /// </summary>
        public double yesterdayNew
        {
            get { return yesterdayNewValue; }
            set
            {
                if (yesterdayNewValue == value)
                    return;
                yesterdayNewValue = value;
                OnPropertyChanged(nameof(yesterdayNew));
            }
        }
    }
}
