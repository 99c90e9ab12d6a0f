/*
 * Holds the bindable display state of one promotion activity on top of the PromotionActivity data,
 * for a cashier screen that shows, selects and fills gifts for activities. Each setter returns
 * early when the value is unchanged. Otherwise it raises PropertyChanged for its own name and for
 * every computed property that reads it, so bound views showing DisplayMsg, CanSelect,
 * TotalDiscountStr or the gift-selection state refresh together. Time and label texts are rebuilt
 * on every read from the inherited TimeCondition, UserCondition and SillCondition.
 * PromotionExtensions adds static helpers that build rule-detail text and decide whether a payment
 * way matches an activity's payment methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cashier.Common.Extens;
using Newtonsoft.Json;
using Shared.Language.Helper;

namespace Cashier.Model.Promotion
{
    /// <summary>
    /// 营销活动子项
    /// </summary>
    public class PromotionActivityItem: PromotionActivity, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as an empty string rather than null, so DisplayMsg and IsMsgExceed have text to
        /// read before Msg is first set.
        /// </summary>
        private string _msg = "";
        /// <summary>
        /// 活动描述
        /// </summary>
        public string Msg
        {
            get => _msg;
            set
            {
                // Ordinal comparison with an early return, so assigning the same text raises no
                // notifications.
                if (string.Equals(_msg, value, StringComparison.Ordinal)) return;

                _msg = value;
                // DisplayMsg and IsMsgExceed are computed from Msg, so they are announced too;
                // without this, views bound to them would keep the old text.
                OnPropertyChanged(nameof(DisplayMsg));
                OnPropertyChanged(nameof(IsMsgExceed));
                OnPropertyChanged(nameof(Msg));
            }
        }
        private string _ruleTag = "";
        /// <summary>
        /// 活动冲突描述
        /// </summary>
        public string RuleTag
        {
            get => _ruleTag;
            set
            {
                if (string.Equals(_ruleTag, value, StringComparison.Ordinal)) return;

                _ruleTag = value;
                // RuleTag is what DisplayMsg shows while IsConflictBlocked is true, so the same
                // computed properties are announced.
                OnPropertyChanged(nameof(DisplayMsg));
                OnPropertyChanged(nameof(IsMsgExceed));
                OnPropertyChanged(nameof(RuleTag));
            }
        }

        /// <summary>
        /// Has no initializer, so it stays null until set, unlike _msg and _ruleTag.
        /// </summary>
        private string _groupName;
        /// <summary>
        /// 所属满赠营销活动分组的名称（如满300赠200元券 为一组，满400赠300元券为一组）。**根据返回的分组进行展示**
        /// </summary>
        public string GroupName
        {
            get => _groupName;
            set
            {
                if (string.Equals(_groupName, value, StringComparison.Ordinal)) return;

                _groupName = value;
                OnPropertyChanged(nameof(GroupName));
            }
        }
        private int _groupIndex;
        /// <summary>
        /// 所属分组下标
        /// </summary>
        public int GroupIndex
        {
            get => _groupIndex;
            set
            {
                if (_groupIndex == value) return;

                _groupIndex = value;
                OnPropertyChanged(nameof(GroupIndex));
            }
        }

        private List<PromotionProductItem> _cartItems;
        /// <summary>
        /// 参与活动的购物车商品
        /// </summary>
        public List<PromotionProductItem> CartItems
        {
            get => _cartItems;
            set
            {
                // List<T> compares by reference, so only assigning a different list instance
                // raises a notification; adding or removing items in the current list raises
                // nothing.
                if (Equals(_cartItems, value)) return;

                _cartItems = value;
                OnPropertyChanged(nameof(CartItems));
            }
        }

        private List<GiftProductItem> _gifts;
        /// <summary>
        /// 可赠送的商品 赠品页面尽量展示全部赠品（最多9个赠品可选）
        /// </summary>
        public List<GiftProductItem> Gifts
        {
            get => _gifts;
            set
            {
                // Gifts is the basis of the gift total in IsSelelctFull, so the selection flag and
                // its text are announced whenever the list instance is replaced.
                if (Equals(_gifts, value)) return;

                _gifts = value;
                OnPropertyChanged(nameof(IsSelelctFull));
                OnPropertyChanged(nameof(SelectGiveProductNumStr));
                OnPropertyChanged(nameof(Gifts));
            }
        }
        private bool _isSelected;
        /// <summary>
        /// 活动是否选中
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value) return;

                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        private decimal _totalDiscount;
        /// <summary>
        /// 活动优惠金额
        /// </summary>
        public decimal TotalDiscount
        {
            get => _totalDiscount;
            set
            {
                // decimal equality ignores scale, so setting 1.00 after 1.0 counts as unchanged
                // and keeps the stored 1.0.
                if (decimal.Equals(_totalDiscount, value)) return;

                _totalDiscount = value;
                OnPropertyChanged(nameof(TotalDiscountStr));
                OnPropertyChanged(nameof(TotalDiscount));
            }
        }
        /// <summary>
        /// 活动优惠金额 描述
        /// </summary>
        public string TotalDiscountStr => $"-￥{TotalDiscount.ToDecimalWithoutTrailingZero()}";

        /// <summary>
        /// 活动时间范围描述
        /// </summary>
        public string ActivityTimeDesc
        {
            get
            {
                // Stays "-" when TimeCondition or DayRange is null, when the type is neither
                // PERMANENT nor RANGE, or when a RANGE lacks a start or end time.
                var descString = "-";
                //开始结束时间处理
                if (TimeCondition?.DayRange != null)
                {
                    switch (TimeCondition.DayRange.Type)
                    {
                        case "PERMANENT":
                            descString = LocalizationHelper.GetStringByValue("永久有效", "zh-CN");
                            break;
                        case "RANGE":
                            if (TimeCondition.DayRange.StartTime != null && TimeCondition.DayRange.EndTime != null)
                            {
                                // The nullable timestamps are cast only after both were checked
                                // for null, so neither cast can throw here.
                                var start = ((long)TimeCondition.DayRange.StartTime).ToDateTimeByUnixTime();
                                var end = ((long)TimeCondition.DayRange.EndTime).ToDateTimeByUnixTime();
                                descString = $"{start} {LocalizationHelper.GetStringByValue("To", "zh-CN")} {end}";
                            }
                            break;
                    }
                }
                return descString;
            }
        }

        private bool _applicable;
        /// <summary>
        /// 适用条件是否通过
        /// </summary>
        public bool Applicable
        {
            get => _applicable;
            set
            {
                if (_applicable == value) return;

                _applicable = value;
                // CanSelect needs both Applicable and !IsConflictBlocked; for example, Applicable
                // true with IsConflictBlocked false gives true, and either flag flipping gives
                // false.
                OnPropertyChanged(nameof(CanSelect));
                OnPropertyChanged(nameof(Applicable));
            }
        }

        private bool _isConflictBlocked;
        /// <summary>
        /// 是否与其他活动冲突
        /// </summary>
        public bool IsConflictBlocked
        {
            get => _isConflictBlocked;
            set
            {
                if (_isConflictBlocked == value) return;

                // This flag decides CanSelect and also switches DisplayMsg between RuleTag and
                // Msg, which changes the length test in IsMsgExceed.
                _isConflictBlocked = value;
                OnPropertyChanged(nameof(CanSelect));
                OnPropertyChanged(nameof(DisplayMsg));
                OnPropertyChanged(nameof(IsMsgExceed));
                OnPropertyChanged(nameof(IsConflictBlocked));
            }
        }

        /// <summary>
        /// 是否可选中
        /// </summary>
        public bool CanSelect => Applicable && !IsConflictBlocked;

        /// <summary>
        /// 展示的描述信息
        /// </summary>
        public string DisplayMsg => IsConflictBlocked ? RuleTag : Msg;

        /// <summary>
        /// 描述信息过长
        /// </summary>
        public bool IsMsgExceed => !string.IsNullOrEmpty(DisplayMsg) && DisplayMsg.Length > 16;

        private bool _isShowTips;
        /// <summary>
        /// 是否展示 查看详情的提示
        /// </summary>
        public bool IsShowTips
        {
            get => _isShowTips;
            set
            {
                if (_isShowTips == value) return;

                _isShowTips = value;
                OnPropertyChanged(nameof(IsShowTips));
            }
        }

        private string _activityTypeName;
        /// <summary>
        /// 活动标签文字展示
        /// 例子：【商品满减】
        /// </summary>
        public string ActivityLabelDesc
        {
            get
            {
                // Builds the label in a fixed order: user part, then threshold part, then
                // ActivityTypeName. For example, UserCondition.Type "ALL", SillCondition.Type 2
                // and a type name of 立减 give the lookups for 商品 and 按金额 followed by 立减.
                var userStr = string.Empty;
                if (UserCondition != null)
                {
                    // Any type other than "ALL", null included, takes the member branch, which
                    // uses GetString instead of GetStringByValue.
                    if (UserCondition.Type == "ALL")
                    {
                        userStr = LocalizationHelper.GetStringByValue("商品", "zh-CN");
                    }
                    else
                    {
                        userStr = LocalizationHelper.GetString("会员");
                    }
                }

                if (SillCondition != null)
                {
                    switch (SillCondition.Type)
                    {
                        case 1:
                            userStr += LocalizationHelper.GetStringByValue("无门槛", "zh-CN");
                            break;
                        case 2:
                            userStr += LocalizationHelper.GetStringByValue("按金额", "zh-CN");
                            break;
                        case 3:
                            userStr += LocalizationHelper.GetStringByValue("按件数", "zh-CN");
                            break;
                        // Any other threshold type, 0 included, appends the incomplete-rule text.
                        default:
                            userStr += LocalizationHelper.GetStringByValue("门槛规则不全", "zh-CN");
                            break;
                    }
                }
                // With both conditions null and no type name, appending null to string.Empty gives
                // "", not null.
                userStr += ActivityTypeName;
                return userStr;
            }
        }

        /// <summary>
        /// 优惠方式（促销类型）1：全场惠2：立减3： 一口价4： 特价5： 折扣6：赠品
        /// </summary>
        public string ActivityTypeName
        {
            get => _activityTypeName;
            set
            {
                // The comparison is against the stored value, which is the looked-up text rather
                // than the raw value passed in. When the lookup changes the text, setting the same
                // raw value again repeats the lookup and the notifications.
                if (string.Equals(_activityTypeName, value, StringComparison.Ordinal)) return;
                // The getter returns this looked-up text, not the value that was assigned.
                _activityTypeName = LocalizationHelper.GetStringByValue(value, "zh-CN");
                OnPropertyChanged(nameof(ActivityLabelDesc));
                OnPropertyChanged(nameof(ActivityTypeName));
            }
        }
        private bool _isGiveAct;
        /// <summary>
        /// 是否为赠送活动
        /// </summary>
        public bool IsGiveAct
        {
            get => _isGiveAct;
            set
            {
                if (_isGiveAct == value) return;

                _isGiveAct = value;
                OnPropertyChanged(nameof(IsGiveAct));
            }
        }

        /// <summary>
        /// 活动状态：1、2 为有效，新建的活动项默认有效
        /// </summary>
        public int Enable { get; set; } = 1;

        /// <summary>
        /// 活动开始时间（TimeCondition.DayRange.StartTime 13位时间戳转本地时间），无开始时间时为 DateTime.MinValue
        /// </summary>
        public DateTime StartDateTime => TimeCondition?.DayRange?.StartTime is long startTime
            ? DateTimeOffset.FromUnixTimeMilliseconds(startTime).LocalDateTime
            : DateTime.MinValue;

        private int _selectGiveProductNum;
        /// <summary>
        /// 可选择的赠送的商品数
        /// </summary>
        public int SelectGiveProductNum
        {
            get => _selectGiveProductNum;
            set
            {
                if (_selectGiveProductNum == value) return;

                _selectGiveProductNum = value;
                // The text and the full flag both compare this count with the Gifts total. For
                // example, GiftNum values 2 and 1 give a total of 3: a count of 3 reads full with
                // 已选3份, and 2 shows the 去选择 lookup. A total of 0 or null Gifts is never full.
                OnPropertyChanged(nameof(SelectGiveProductNumStr));
                OnPropertyChanged(nameof(IsSelelctFull));
                OnPropertyChanged(nameof(SelectGiveProductNum));
            }
        }
        /// <summary>
        /// 已选择的赠送商品
        /// </summary>
        public string SelectGiveProductNumStr => IsSelelctFull ? $"已选{SelectGiveProductNum}份" : LocalizationHelper.GetString("去选择");
        /// <summary>
        /// 选择是否完成
        /// </summary>
        public bool IsSelelctFull => Gifts != null &&
            Gifts.Sum(x => x.GiftNum.ToInt()) > 0 &&
            SelectGiveProductNum == Gifts.Sum(x => x.GiftNum.ToInt());

        private List<GiftProductItem> _selectGiveProducts;
        /// <summary>
        /// 用户选中的赠品
        /// </summary>

        public List<GiftProductItem> SelectGiveProducts
        {
            get => _selectGiveProducts;
            set
            {
                // Reference comparison, as for the other list properties, so changing items inside
                // the current list raises no notification.
                if (Equals(_selectGiveProducts, value)) return;

                _selectGiveProducts = value;
                OnPropertyChanged(nameof(SelectGiveProducts));
            }
        }

        /// <summary>
        /// The attribute is applied to the event's backing delegate field, so attached handlers are
        /// kept out of serializers that honor NonSerialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call does nothing when no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// 营销活动参与的商品项
    /// </summary>
    public class PromotionProductItem
    {
        /// <summary>
        /// 营销活动 Id
        /// </summary>
        public string ActivityId { get; set; }
        /// <summary>
        /// 折让
        /// </summary>
        public string DiscountFee { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName { get; set; }
        /// <summary>
        /// 优惠文案
        /// </summary>
        public string PromotionDescription { get; set; }
    }

	/// <summary>
	/// The methods take all their inputs as plain parameters, so they are called as
	/// PromotionExtensions.Method(...) and not on an instance.
	/// </summary>
	public static class PromotionExtensions
    {
        /// <summary>
        /// 促销规则详情展示文案
        /// type 类型：1商品 2购物车范围满赠
        /// sillType 门槛条件类型：1无门槛 2按金额 3按件数
        /// benefitType 优惠方式:全场惠ALL_DISCOUNT，立减FIXED_DISCOUNT，一口价ONE_PRICE，特价SPECIALS，折扣RATE_DISCOUNT,赠品DONATION
        /// </summary>
        public static string RuleDetailDescFormat(int type, int sillType, string benefitType, string key, string value, bool isDefault = true, int count = 0)
        {
            //活动设置的门槛类型
            var sillValue = sillType == 3 ? "件" : "元";
            // Example: benefitType FIXED_DISCOUNT, sillType 2, key 300, value 50 and isDefault
            // true give 满300元，活动商品减50元. With isDefault false and count 2, the product part becomes
            // 其中2件活动商品.
            var productName = isDefault ? "活动商品" : $"其中{count}件活动商品";
            switch (benefitType)
            {
                case "RATE_DISCOUNT": return $"满{key}{sillValue}，{productName}打{value}折";
                case "FIXED_DISCOUNT": return $"满{key}{sillValue}，{productName}减{value}元";
                case "SPECIALS": return $"满{key}{sillValue}，{productName}特价{value}元";
                case "ONE_PRICE": return $"满{key}{sillValue}，{productName}一口价{value}元";
                // Donation text does not use productName, so isDefault and count make no
                // difference here.
                case "DONATION": return $"满{key}{sillValue}，赠送活动商品{value}份";
                // An unknown or null benefitType falls through here and returns only the
                // threshold, for example 满300元.
                default: return "满" + key + sillValue;
            }          
        }

        public static bool IsMatchPayWay(string payWayId, List<string> payMethods)
        {
            // A null or empty method list places no payment restriction, so any payWayId matches.
            if (payMethods == null || payMethods.Count == 0) return true;
            if (payMethods.Contains("ALL")) return true;
            // Exact, case-sensitive match: with ["CASH"], "CASH" matches but "cash" does not.
            return payMethods.Contains(payWayId);
        }
    }
}
