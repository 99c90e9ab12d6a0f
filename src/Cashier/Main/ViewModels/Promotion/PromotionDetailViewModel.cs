/*
 * Backs a promotion detail screen with three sub-views: activity details, applicable products and
 * a rule table. The PromotionDetaiView property switches between them. OnNavigatedTo reads a
 * PromotionActivityItem from the "Activity" navigation parameter into activityContext. Its setter
 * raises change notices for every text and visibility property, because those are recomputed from
 * the activity on each read and fall back to "-" when data is missing. RuleDetailsCmd builds an
 * ActRuleDetailTable through InitRuleData, which picks a ladder, cycle or per-scope table and
 * looks up product, category and brand names through services. ProductDetailsCmd loads rows from
 * ShoppingCartService, CloseCommand steps back or closes the mask, and private helpers filter cart
 * items by the activity's scope, exclusions and threshold.
 */
using System;
using Cashier.Common;
using Cashier.Common.Extens;
using Cashier.Common.Model;
using Prism.Commands;
using Cashier.Common.Toast;
using Cashier.Dtos.Order;
using Cashier.Infrastructure;
using Cashier.Interfaces;
using Cashier.Main.Business;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Goods;
using Cashier.Model.Promotion;
using Cashier.Model.ViewBindable;
using Cashier.Service;
using Cashier.Service.Interface;
using Cashier.Service.Sys;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Infrastructure.DTO.Category;
using Infrastructure.DTO.Product;
using Infrastructure.Product;
using Prism.Regions;
using Shared.Language.Helper;
using Shared.Util;

namespace Cashier.Main.ViewModels.Promotion
{
    /// <summary>
    /// 促销详情ViewModel 1：活动详情 2：商品详情
    /// </summary>
    public class PromotionDetailViewModel : MiveDorViewModelBase, INavigationAware
    {
        #region Model

        private readonly IPromotionService _promotionService;
        private readonly ShoppingCartService _shoppingCartService;
        private readonly NavManager _navManager;
        private readonly IProductService _productService;
        /// <summary>
        /// Which rule table layout is shown. InitRuleData sets it to Special for the ladder and
        /// cycle tables and to Normal for the scope-based tables.
        /// </summary>
        private RuleDetaiView _ruleDetaiView;
        private PromotionDetaiView promotionDetaiView;
        /// <summary>
        /// Starts as an empty table so the rule view has a non-null source before RuleDetailsCmd
        /// replaces it.
        /// </summary>
        private ActRuleDetailTable _actRuleDetailTable = new ActRuleDetailTable();

        /// <summary>
        /// Read only by PayMethodsDesc, which asks it for the full pay master list each time that
        /// text is read.
        /// </summary>
        private PayConfigService _payConfigService = new PayConfigService();

        /// <summary>
        /// 促销活动1：活动详情 2：商品详情 3:规则详情
        /// </summary>
        public PromotionDetaiView PromotionDetaiView
        {
            get { return promotionDetaiView; }

            set
            {
                // Assigning the current view again returns early, so Name and CloseCommand are not
                // announced again.
                if (promotionDetaiView == value)
                {
                    return;
                }

                // After the view changes, the title from Name is announced again. CloseCommand
                // builds a new DelegateCommand on every read, so the notice below makes bindings
                // fetch it again.
                this.SetProperty(ref this.promotionDetaiView, value, "PromotionDetaiView");
                this.RaisePropertyChanged(nameof(Name));
                //返回按钮和关闭按钮定义为一样的
                OnPropertyChanged(nameof(CloseCommand));
            }
        }

        /// <summary>
        /// The activity being shown. It starts as an empty item so the text getters can dereference
        /// it before navigation supplies a real one.
        /// </summary>
        private PromotionActivityItem activity = new PromotionActivityItem();

        /// <summary>
        /// 促销活动
        /// </summary>
        public PromotionActivityItem activityContext
        {
            get { return activity; }
            set
            {
                // Uses object.Equals, so a value that compares equal to the current one raises no
                // notices at all.
                if (Equals(activity, value))
                {
                    return;
                }

                activity = value;
                // Every text, visibility and command property announced here reads activityContext
                // on each get and has no backing field. If one were left out, its binding would
                // keep showing the previous activity's text.
                OnPropertyChanged(nameof(ActivityRuleDesc));
                OnPropertyChanged(nameof(HasActivityRule));
                OnPropertyChanged(nameof(ActivityRuleDescVisibility));
                OnPropertyChanged(nameof(IsShowRuleDetaiButton));
                OnPropertyChanged(nameof(ActivityTimeDesc));
                OnPropertyChanged(nameof(ActivityTimeDescVisibility));
                OnPropertyChanged(nameof(AvailableCycleDesc));
                OnPropertyChanged(nameof(AvailableCycleDescVisibility));
                OnPropertyChanged(nameof(AvailableTimeSlotDesc));
                OnPropertyChanged(nameof(AvailableTimeSlotDescVisibility));
                OnPropertyChanged(nameof(UnavailableDateDesc));
                OnPropertyChanged(nameof(UnavailableDateDescVisibility));
                OnPropertyChanged(nameof(UserRestrictionDesc));
                OnPropertyChanged(nameof(UserRestrictionDescVisibility));
                OnPropertyChanged(nameof(PayMethodsDesc));
                OnPropertyChanged(nameof(PayMethodsDescVisibility));
                OnPropertyChanged(nameof(LimitBuyRuleDesc));
                OnPropertyChanged(nameof(LimitBuyRuleDescVisibility));
                OnPropertyChanged(nameof(MutexRuleDesc));
                OnPropertyChanged(nameof(MutexRuleDescVisibility));
                // The command getters create new DelegateCommand instances, so announcing them
                // makes bound buttons pick up fresh commands for the new activity.
                OnPropertyChanged(nameof(RuleDetailsCmd));
                OnPropertyChanged(nameof(ProductDetailsCmd));

                OnPropertyChanged(nameof(activityContext));
            }
        }

        private List<ActProductDetail> _productItems = new List<ActProductDetail>();
        /// <summary>
        /// Product rows for the ApplicableProducts view, filled by ProductDetailsCmd from the
        /// shopping cart service.
        /// </summary>
        public List<ActProductDetail> ProductItems
        {
            get { return _productItems; }

            set
            {
                // object.Equals on a List compares references, so assigning the same list instance
                // raises nothing. ProductDetailsCmd therefore raises the notice again itself after
                // assigning.
                if (object.Equals(_productItems, value))
                {
                    return;
                }

                _productItems = value;
                OnPropertyChanged(nameof(ProductItems));

            }
        }

        /// <summary>
        /// Data for the PromotionRules view. RuleDetailsCmd replaces the whole table with the
        /// result of InitRuleData instead of editing rows in place.
        /// </summary>
        public ActRuleDetailTable ActRuleDetailTable
        {
            get { return _actRuleDetailTable; }

            set
            {
                if (Equals(_actRuleDetailTable, value))
                {
                    return;
                }

                SetProperty(ref _actRuleDetailTable, value);
            }
        }

        /// <summary>
        /// Set as a side effect inside InitRuleData: the ladder and cycle builders choose Special,
        /// and the category, SKU and brand builders choose Normal.
        /// </summary>
        public RuleDetaiView RuleDetaiView
        {
            get { return _ruleDetaiView; }

            set
            {
                if (_ruleDetaiView == value)
                {
                    return;
                }

                SetProperty(ref _ruleDetaiView, value);
            }
        }

        /// <summary>
        /// 指定页名
        /// </summary>
        public string Name
        {
            get
            {
                // Title for the current sub-view. None and any value not listed give an empty
                // title.
                switch (PromotionDetaiView)
                {
                    case PromotionDetaiView.ActivityDetails:
                        return LocalizationHelper.GetString("促销活动详情");
                    case PromotionDetaiView.ApplicableProducts:
                        return LocalizationHelper.GetString("适用商品详情");
                    case PromotionDetaiView.PromotionRules:
                        return LocalizationHelper.GetString("促销规则详情");
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// 活动规则描述（如"单笔订单满200，立减5元"）。
        /// 根据阶梯/周期规则或优惠类型拼接。
        /// </summary>
        public string ActivityRuleDesc
        {
            get
            {
                // Tries three sources in order. The ladder rule and then the cycle rule are tried
                // only when Benefit.DiscountValue is empty; after that comes a flat text chosen by
                // benefit type. A null SillCondition type becomes 0, which the formatters treat as
                // an amount threshold because only 3 selects the piece unit.
                var benefitType = activityContext.Benefit?.Type;
                var discountVal = activityContext.Benefit?.DiscountValue;
                var sillType = activityContext.SillCondition?.Type;

                if (string.IsNullOrEmpty(discountVal))
                {
                    var ladder = activityContext.Benefit?.SillDiscountRule?.LadderDiscount;
                    if (ladder != null)
                    {
                        // Only one ladder step is described: the one with the highest DiscountNum.
                        // For steps {Key "100", Value "5", DiscountNum 0} and {Key "200", Value
                        // "10", DiscountNum 2}, the second is chosen. OrderByDescending is stable,
                        // so on a tie the earlier step wins. The full list appears only in the
                        // rule table.
                        var ladderStep = ladder.OrderByDescending(x => x.DiscountNum.ToDecimal())
                            .FirstOrDefault();
                        if (ladderStep != null)
                        {
                            var key      = ladderStep.Key;
                            var value    = ladderStep.Value;
                            var isDefault = ladderStep.AllDiscountSwitch;
                            var dNum     = ladderStep.DiscountNum;
                            // A chosen step with an empty Key or Value does not end the search;
                            // control falls through to the cycle check and then to the flat text.
                            if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
                            {
                                return FormatLadderRuleDesc(
                                    sillType ?? 0, benefitType, key, value, isDefault, dNum);
                            }
                        }
                    }
                }

                if (string.IsNullOrEmpty(discountVal))
                {
                    var cycle = activityContext.Benefit?.SillDiscountRule?.CycleDiscount;
                    // The cycle rule is used only when both Key and Value are present.
                    // SillCondition.Mode is passed on so FormatCycleRuleDesc can pick the
                    // same-goods or different-goods wording.
                    if (cycle != null && !string.IsNullOrEmpty(cycle.Key) &&
                        !string.IsNullOrEmpty(cycle.Value))
                    {
                        return FormatCycleRuleDesc(
                            sillType ?? 0, benefitType, cycle.Key, cycle.Value,
                            cycle.AllDiscountSwitch, cycle.DiscountNum,
                            activityContext.SillCondition?.Mode);
                    }
                }

                // A missing DishCondition counts as whole-store scope, so the store-wide texts are
                // used. Any other scope value gets the specified-goods keys.
                if (activityContext.DishCondition == null ||
                    activityContext.DishCondition.Scope == "ALL")
                {
                    // discountVal is inserted as given. When a ladder or cycle description could
                    // not be built it may be null or empty here, and string.Format then inserts
                    // nothing in its place.
                    switch (benefitType)
                    {
                        case "RATE_DISCOUNT":
                            return string.Format(LocalizationHelper.GetString("全场N折"), discountVal);
                        case "FIXED_DISCOUNT":
                            return string.Format(LocalizationHelper.GetString("全场立减X元"), discountVal);
                        case "ONE_PRICE":
                            return string.Format(LocalizationHelper.GetString("全场特价X元"), discountVal);
                        case "DONATION":
                            return LocalizationHelper.GetString("满赠");
                        case "SPECIALS":
                            return LocalizationHelper.GetString("PromotionDetail_Specials");
                    }
                }
                else
                {
                    switch (benefitType)
                    {
                        case "RATE_DISCOUNT":
                            return string.Format(LocalizationHelper.GetString("PromotionDetail_SpecifiedRateDiscount"), discountVal);
                        case "FIXED_DISCOUNT":
                            return string.Format(LocalizationHelper.GetString("PromotionDetail_SpecifiedFixedDiscount"), discountVal);
                        case "ONE_PRICE":
                            return string.Format(LocalizationHelper.GetString("PromotionDetail_SpecifiedSpecialPrice"), discountVal);
                        case "DONATION":
                            return LocalizationHelper.GetString("PromotionDetail_SpecifiedDonation");
                        case "SPECIALS":
                            return LocalizationHelper.GetString("PromotionDetail_Specials");
                    }
                }

                // Unknown or null benefit types end here. "-" makes HasActivityRule false and
                // makes RowVis collapse the row.
                return "-";
            }
        }

        /// <summary>
        /// 阶梯档数 ≥ 2 或指定商品范围时，活动规则行后显示「促销规则详情」按钮
        /// </summary>
        public bool IsShowRuleDetaiButton
        {
            get
            {
                // GetRuleCount returns the ladder length, or 1 for a cycle rule. A three-step
                // ladder therefore shows the button whatever the scope, while a cycle rule alone
                // shows it only when the scope is limited.
                if (GetRuleCount() >= 2)
                {
                    return true;
                }

                // A null DishCondition is treated as whole-store scope here too, so it hides the
                // button.
                return activityContext.DishCondition != null &&
                       activityContext.DishCondition.Scope != "ALL";
            }
        }

        /// <summary>
        /// 活动规则绑定值判空，避免出现 "-"。
        /// </summary>
        public bool HasActivityRule
        {
            get
            {
                // Applies the same test as RowVis to the same text: true only when a description
                // other than "-" was built. The getter runs the full description logic on each
                // evaluation.
                return !string.IsNullOrEmpty(ActivityRuleDesc) && ActivityRuleDesc != "-";
            }
        }

        // 活动时间段 文案
        public string ActivityTimeDesc
        {
            get
            {
                // DayRange comes from TimeCondition. PERMANENT gives a fixed text and RANGE needs
                // both ends; every other case, including an unknown type, falls through to "-".
                var dayRange = activityContext.TimeCondition?.DayRange;
                if (dayRange == null)
                {
                    return "-";
                }

                switch (dayRange.Type)
                {
                    case "PERMANENT":
                        return LocalizationHelper.GetString("永久有效");
                    case "RANGE":
                        if (dayRange.StartTime.HasValue && dayRange.EndTime.HasValue)
                        {
                            // Both nullable ends go through ToLong and ToDateTimeByUnixTime to
                            // become display text before filling the localized range format.
                            string startTime = dayRange.StartTime.ToLong().ToDateTimeByUnixTime();
                            string endTime = dayRange.EndTime.ToLong().ToDateTimeByUnixTime();
                            return string.Format(LocalizationHelper.GetString("PromotionDetail_TimeRangeFormat"), startTime, endTime);
                        }

                        break;
                }

                return "-";
            }
        }

        // 可用周期 文案
        public string AvailableCycleDesc
        {
            get
            {
                var cycle = activityContext?.TimeCondition?.Cycle;
                if (cycle == null)
                {
                    return "-";
                }

                // DAY needs no detail and WEEK and MONTH format their day lists. Any other type,
                // or a missing cycle, shows "-" and collapses the row.
                return cycle.Type switch
                {
                    "DAY" => LocalizationHelper.GetString("PromotionDetail_DailyAvailable"),
                    "WEEK" => FormatWeekCycleDesc(cycle.DaysOfWeek),
                    "MONTH" => FormatMonthCycleDesc(cycle.DaysOfMonth),
                    _ => "-"
                };
            }
        }

        private static string FormatWeekCycleDesc(List<string> daysOfWeek)
        {
            if (daysOfWeek == null || daysOfWeek.Count == 0)
            {
                return "-";
            }

            // Maps "1" to "7" onto Monday through Sunday. Values outside the map are shown as
            // given, and blank entries are dropped. For example, ["1", "3", " ", "9"] gives
            // Monday, Wednesday and 9, joined by the localized separator.
            var weekMap = new Dictionary<string, string>
            {
                ["1"] = LocalizationHelper.GetString("周一"),
                ["2"] = LocalizationHelper.GetString("周二"),
                ["3"] = LocalizationHelper.GetString("周三"),
                ["4"] = LocalizationHelper.GetString("周四"),
                ["5"] = LocalizationHelper.GetString("周五"),
                ["6"] = LocalizationHelper.GetString("周六"),
                ["7"] = LocalizationHelper.GetString("周日"),
            };

            var dayNames = daysOfWeek
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .Select(x => weekMap.TryGetValue(x, out var name) ? name : x)
                .ToList();

            // Returns "-" when the list held only blank entries, so the row collapses instead of
            // showing an empty list.
            if (dayNames.Count == 0)
            {
                return "-";
            }

            return string.Format(
                LocalizationHelper.GetString("PromotionDetail_WeekAvailableFormat"),
                string.Join(LocalizationHelper.GetString("PromotionDetail_ListSeparator"), dayNames));
        }

        private static string FormatMonthCycleDesc(List<string> daysOfMonth)
        {
            if (daysOfMonth == null || daysOfMonth.Count == 0)
            {
                return "-";
            }

            // Each non-blank day number goes through the day-suffix format. Numbers are neither
            // checked nor sorted, so ["15", "1"] keeps that order.
            var monthDays = daysOfMonth
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .Select(x => string.Format(LocalizationHelper.GetString("PromotionDetail_DaySuffixFormat"), x))
                .ToList();

            if (monthDays.Count == 0)
            {
                return "-";
            }

            return string.Format(
                LocalizationHelper.GetString("PromotionDetail_MonthAvailableFormat"),
                string.Join(LocalizationHelper.GetString("PromotionDetail_ListSeparator"), monthDays));
        }

        // 可用时段 文案
        public string AvailableTimeSlotDesc
        {
            get
            {
                // A missing or empty list collapses the row. Otherwise each range becomes one
                // entry built from its Start and End as they are.
                var timeRanges = activityContext?.TimeCondition?.TimeRanges;
                if (timeRanges == null || !timeRanges.Any())
                {
                    return "-";
                }

                // Entries are joined with a comma and a line break so each time slot sits on its
                // own line.
                return string.Join(",\r\n", timeRanges.Select(r => string.Format(LocalizationHelper.GetString("PromotionDetail_TimeSlotFormat"), r.Start, r.End)));
            }
        }

        // 不可用日期 文案
        public string UnavailableDateDesc
        {
            get
            {
                // Uses the same layout as the time slots, but with the date-range format. Start
                // and End are inserted without the Unix-time conversion that ActivityTimeDesc
                // applies.
                var excludeDates = activityContext?.TimeCondition?.ExcludeDates;
                if (excludeDates == null || !excludeDates.Any())
                {
                    return "-";
                }

                return string.Join(",\r\n", excludeDates.Select(d => string.Format(LocalizationHelper.GetString("PromotionDetail_TimeRangeFormat"), d.Start, d.End)));
            }
        }

        // 用户限制 文案
        public string UserRestrictionDesc
        {
            get
            {
                // Only ALL and MEMBER have texts. Any other type, or no user condition, collapses
                // the row through "-".
                if (activityContext?.UserCondition == null)
                {
                    return "-";
                }

                if (activityContext.UserCondition.Type == "ALL")
                {
                    return LocalizationHelper.GetString("全部用户");
                }
                else if (activityContext.UserCondition.Type == "MEMBER")
                {
                    return LocalizationHelper.GetString("全部会员");
                }
                return "-";
            }
        }

        // 支付方式 文案
        public string PayMethodsDesc
        {
            get
            {
                // A missing limit, an empty list, or any entry equal to "ALL" means no payment
                // restriction. The unrestricted text is then shown even when other methods are
                // listed beside "ALL".
                if (activityContext.LimitCondition == null || 
                    activityContext.LimitCondition.PayMethods == null || 
                    activityContext.LimitCondition.PayMethods.Count == 0 || 
                    activityContext.LimitCondition.PayMethods.Any(x => x == "ALL"))
                {
                    return LocalizationHelper.GetString("不限");
                }

                // Copies the id list so the lookups below work on a separate list.
                List<string> payMethods = new List<string>(activityContext.LimitCondition.PayMethods);
                // The pay master list is fetched again on each read of this property, including
                // the read made by PayMethodsDescVisibility.
                var payModeList = _payConfigService.GetAllPayMasterList();
                // With no pay masters the text is empty, which RowVis treats as a collapsed row.
                if (payModeList == null || payModeList.Count == 0)
                {
                    return string.Empty;
                }

                // 枚举词典
                var payItemDict = payModeList.ToDictionary(k => k.Id.ToString(), v => v.PmName);

                // 根据枚举词典和支付方式编号合集获取勾选支付方式名称
                var selectedPayMethods = payMethods.Where(id => payItemDict.ContainsKey(id))
                    .Select(id => payItemDict[id])
                    .ToList();

                // Ids are matched as strings against each master's Id in ToString form, and ids
                // with no match are dropped. When none match, a single space is returned. RowVis
                // counts that as non-empty, so the row stays visible but blank.
                if (selectedPayMethods.Count <= 0)
                {
                    return " ";
                }

                // Names keep the order of the activity's id list and are joined with the Chinese
                // enumeration comma.
                return string.Join("、", selectedPayMethods);
            }
        }

        // 限购规则 文案
        public string LimitBuyRuleDesc 
        {
            get
            {
                // Shows the server-provided limit text as is. Only null falls back to "-"; an
                // empty string also collapses the row through RowVis.
                return activityContext.LimitCondition?.LimitDesc ?? "-";
            }
        }

        // 互斥规则 文案
        public string MutexRuleDesc
        {
            get
            {
                // Same pass-through rule for the mutual-exclusion text taken from SharePriceDesc.
                return activityContext.LimitCondition?.SharePriceDesc ?? "-";
            }
        }

        // Visibility 绑定属性
        private static Visibility RowVis(string val) =>
            !string.IsNullOrEmpty(val) && val != "-" ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// RowVis collapses a row whose text is null, empty or "-" and shows it otherwise. Each
        /// visibility recomputes its text on read and is announced only by the activityContext
        /// setter.
        /// </summary>
        public Visibility ActivityRuleDescVisibility => RowVis(ActivityRuleDesc);
        public Visibility ActivityTimeDescVisibility => RowVis(ActivityTimeDesc);
        public Visibility AvailableCycleDescVisibility => RowVis(AvailableCycleDesc);
        public Visibility AvailableTimeSlotDescVisibility => RowVis(AvailableTimeSlotDesc);
        public Visibility UnavailableDateDescVisibility => RowVis(UnavailableDateDesc);
        public Visibility UserRestrictionDescVisibility => RowVis(UserRestrictionDesc);
        public Visibility PayMethodsDescVisibility => RowVis(PayMethodsDesc);
        public Visibility LimitBuyRuleDescVisibility => RowVis(LimitBuyRuleDesc);
        public Visibility MutexRuleDescVisibility => RowVis(MutexRuleDesc);
        #endregion

        #region Command
        public ICommand CloseCommand
        {
            get
            {
                // A new command is built on each read, and its action checks the view when it
                // runs. From activity details it closes the "PayResultRegion" mask. From any other
                // view, including None, it returns to activity details, so it also works as a back
                // button.
                return new DelegateCommand(() =>
                    {
                        if (PromotionDetaiView == PromotionDetaiView.ActivityDetails)
                        {
                            _navManager.CloseMask("PayResultRegion");
                        }
                        else
                        {
                            PromotionDetaiView = PromotionDetaiView.ActivityDetails;
                        }
                    });
            }
        }

        /// <summary>
        /// 规则详情
        /// </summary>
        public ICommand RuleDetailsCmd
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // The view switches first and the table is built second. InitRuleData also
                    // sets RuleDetaiView as a side effect, so both layout and data change within
                    // this one action.
                    PromotionDetaiView = PromotionDetaiView.PromotionRules;
                    ActRuleDetailTable = this.InitRuleData();
                });
            }
        }

        /// <summary>
        /// 查看商品详情
        /// </summary>
        public ICommand ProductDetailsCmd
        {
            get
            {
                return new DelegateCommand(() =>
                    {
                        // The cart service call runs on the calling thread between showing and
                        // closing the loading window. A null ActivityId is passed through as is.
                        LoadingWindowHelper.ShowLoading("");
                        ProductItems = _shoppingCartService.GetActProductDetail(activityContext?.ActivityId);
                        LoadingWindowHelper.CloseLoading();
                        // Raised explicitly because the ProductItems setter skips notices when the
                        // service returns the same list instance.
                        RaisePropertyChanged(nameof(ProductItems));
                        // The view switches only after the items are in place, so the products
                        // view opens with its rows already loaded.
                        PromotionDetaiView = PromotionDetaiView.ApplicableProducts;
                    });
            }
        }
        #endregion

        #region private method

        /// <summary>
        /// 最低门槛 key：门槛类型为空或 1 时为 0，周期取 CycleDiscount.Key，阶梯取最低档。
        /// </summary>
        private double GetMinSillKey()
        {
            // Returns the lowest threshold key. That is 0 when the sill type is missing or 1, the
            // parsed cycle Key when RuleType is "cycle", and otherwise the smallest positive
            // ladder Key. Ladder keys "200", "100" and "0" give 100.
            if ((activityContext?.SillCondition?.Type ?? 1) == 1)
            {
                return 0;
            }

            var sillDiscount = activityContext?.Benefit?.SillDiscountRule;
            if (sillDiscount?.RuleType == "cycle")
            {
                // A missing or unparsable cycle Key gives 0 through TryParseDouble.
                return TryParseDouble(sillDiscount?.CycleDiscount?.Key);
            }

            var ladder = sillDiscount?.LadderDiscount;
            if (ladder != null && ladder.Count > 0)
            {
                // double.MaxValue means no positive step has been seen yet. If it survives the
                // loop, for example with keys that are all zero or unparsable, 0 is returned.
                var minKey = double.MaxValue;
                foreach (var step in ladder)
                {
                    var stepThreshold = TryParseDouble(step?.Key);
                    if (stepThreshold > 0 && stepThreshold < minKey)
                    {
                        minKey = stepThreshold;
                    }
                }

                return minKey != double.MaxValue ? minKey : 0;
            }

            return 0;
        }

        /// <summary>
        /// Null, empty and unparsable strings all map to 0, so callers cannot tell a real "0" from
        /// bad input. double.TryParse here uses the current culture.
        /// </summary>
        private static double TryParseDouble(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return 0;
            }

            return double.TryParse(s, out var v) ? v : 0;
        }

        /// <summary>
        /// 满件/满额是否达到门槛（SillType: 2 额度、3 件数）。
        /// </summary>
        private static bool IsSillAmountOrCountReached(int sillType, List<ShoppingCartItem> cartItems, double threshold)
        {
            // Type 3 compares the total quantity and type 2 compares the sum of price times
            // quantity. Any other type, or an empty cart, never counts as reached. Items at 50 × 2
            // and 30 × 1 give 130, which meets a type-2 threshold of 100.
            if (cartItems == null || cartItems.Count == 0)
            {
                return false;
            }

            if (sillType == 3)
            {
                return (double)cartItems.Sum(x => x.SaleQuantity) >= threshold;
            }

            if (sillType == 2)
            {
                return (double)cartItems.Sum(x => x.ProdPrice * x.SaleQuantity) >= threshold;
            }

            return false;
        }

        /// <summary>
        /// 筛选行上 DiscountList 含当前活动 ActivityNumber 的购物车项。
        /// </summary>
        private List<ShoppingCartItem> GetUsedActivityCartItems(List<ShoppingCartItem> cartItems)
        {
            // Keeps items whose DiscountList has an entry whose ActivityNumber equals this
            // activity's ActivityId. Items without a DiscountList are skipped, and a missing
            // ActivityId gives an empty list.
            if (cartItems == null || string.IsNullOrEmpty(activityContext?.ActivityId))
            {
                return new List<ShoppingCartItem>();
            }

            return cartItems.Where(x =>
                    x.DiscountList != null &&
                    x.DiscountList.Any(d => d.ActivityNumber == activityContext.ActivityId))
                .ToList();
        }

        /// <summary>从购物车筛选符合活动的商品</summary>
        private List<ShoppingCartItem> GetConditionMatchedCartItems(List<ShoppingCartItem> cartItems)
        {
            // Exclusions are applied first, so an excluded SKU or category is dropped even when
            // the scope is ALL or there is no DishCondition.
            var dish = activityContext?.DishCondition;
            cartItems = ExcludeProducts(cartItems, dish);
            if (dish == null || dish.Scope == "ALL")
            {
                return cartItems;
            }

            if (dish.Scope == "CATEGORY")
            {
                // Include ids that do not parse as longs are ignored. If none are left, the result
                // is empty rather than the whole cart; brands and SKUs below follow the same rule.
                var categoryIds = (dish.IncludeCategories ?? new List<string>())
                    .Where(x => long.TryParse(x, out _))
                    .Select(x => long.Parse(x))
                    .Distinct()
                    .ToList();
                if (categoryIds.Count == 0) return new List<ShoppingCartItem>();
                return cartItems.Where(x => categoryIds.Contains(x.CategoryId)).ToList();
            }
            if (dish.Scope == "BRAND")
            {
                var brandIds = (dish.IncludeBrands ?? new List<string>())
                    .Where(x => long.TryParse(x, out _))
                    .Select(x => long.Parse(x))
                    .Distinct()
                    .ToList();
                if (brandIds.Count == 0) return new List<ShoppingCartItem>();
                return cartItems.Where(x => brandIds.Contains(x.BrandId)).ToList();
            }

            if (dish.Scope == "SKU")
            {
                var specIds = (dish.IncludeSkus ?? new List<Sku>())
                    .Where(x => x != null && long.TryParse(x.SpecId, out _))
                    .Select(x => long.Parse(x.SpecId))
                    .Distinct()
                    .ToList();
                if (specIds.Count == 0) return new List<ShoppingCartItem>();

                return cartItems.Where(x => specIds.Contains(x.SpecId)).ToList();
            }

            // Any scope other than ALL, CATEGORY, BRAND or SKU matches nothing.
            return new List<ShoppingCartItem>();
        }

        /// <summary>从DishCondition获取不包含的商品</summary>
        private static List<ShoppingCartItem> ExcludeProducts(List<ShoppingCartItem> cartItems, DishCondition dish)
        {
            // A null dish leaves the cart as given, and a null cart becomes an empty list. Callers
            // therefore always get a non-null list back.
            if (cartItems == null || dish is null)
            {
                return cartItems ?? new List<ShoppingCartItem>();
            }

            // Excluded SKUs are compared by SpecId and excluded categories by CategoryId. Both use
            // the same rule: skip any id that does not parse as a long.
            var excludeSpecIds = (dish.ExcludeSkus ?? new List<Sku>())
                .Where(x => x != null && long.TryParse(x.SpecId, out _))
                .Select(x => long.Parse(x.SpecId))
                .Distinct()
                .ToList();

            if (excludeSpecIds.Count > 0)
            {
                cartItems = cartItems.Where(x => !excludeSpecIds.Contains(x.SpecId)).ToList();
            }

            var excludeCategoryIds = (dish.ExcludeCategories ?? new List<string>())
                .Where(x => long.TryParse(x, out _))
                .Select(x => long.Parse(x))
                .Distinct()
                .ToList();

            if (excludeCategoryIds.Count > 0)
            {
                cartItems = cartItems.Where(x => !excludeCategoryIds.Contains(x.CategoryId)).ToList();
            }
            
            return cartItems;
        }

        /// <summary>获取当前购物车项</summary>
        private static List<ShoppingCartItem> GetCartItems()
        {
            // Reads the cart from the ShoppingCartViewModel resolved from GlobalContainer. Null
            // entries and promotion gift items are left out, and a missing view model or list
            // gives an empty list.
            var vm = GlobalContainer.Resolve<ShoppingCartViewModel>();
            return vm?.ShoppingCartItems?.Where(x => x != null && !x.IsPromoGiveProduct).ToList()
                   ?? new List<ShoppingCartItem>();
        }

        // 转成List<ActProductDetail>
        private static List<ActProductDetail> ToProductDetails(IEnumerable<ShoppingCartItem> items)
            => items?.GroupBy(x => new { x.ProductId, x.SpecId })
                .Select(x => x.First())
                .Select(x => new ActProductDetail
                {
                    ProductName = !string.IsNullOrEmpty(x.ShowName) ? x.ShowName : x.ProductName,
                    SpectName = x.SpecName
                })
                .ToList()
            ?? new List<ActProductDetail>();

        /// <summary>
        /// Maps SelectProductModelDto items one to one, with pName as the product name and SubNo as
        /// the spec column. The cart-item overload above instead keeps the first item of each
        /// ProductId and SpecId pair and prefers ShowName over ProductName.
        /// </summary>
        private static List<ActProductDetail> ToProductDetails(IEnumerable<SelectProductModelDto> items)
            => items?.Select(x => new ActProductDetail
                {
                    ProductName = x.pName,
                    SpectName = x.SubNo
                })
                .ToList()
               ?? new List<ActProductDetail>();

        /// <summary>
        /// Maps product info DTOs one to one, using SpecName for the spec column. A null source
        /// gives an empty list.
        /// </summary>
        private static List<ActProductDetail> ToProductDetails(IEnumerable<global::Infrastructure.DTO.Product.ProductInfoDto> items)
            => items?.Select(x => new ActProductDetail
                {
                    ProductName = x.pName,
                    SpectName = x.SpecName
                })
                .ToList()
               ?? new List<ActProductDetail>();

        #endregion
        /// <summary>
        /// 构造方法
        /// </summary>
        public PromotionDetailViewModel(NavManager navManager, IPromotionService promotionService, IProductService productService, ShoppingCartService shoppingCartService) : base(null)
        {
            _promotionService = promotionService;
            _shoppingCartService = shoppingCartService;
            _navManager = navManager;
            _productService = productService;
        }

        #region INavigationAware

        /// <summary>
        /// Returning true lets Prism reuse this instance for every navigation to the view.
        /// OnNavigatedTo therefore has to reset the activity and the view each time.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Without an "Activity" parameter the screen gets an empty activity and the None view.
            // Every text then falls back to "-" and the title is empty.
            if (navigationContext.Parameters.ContainsKey("Activity"))
            {
                // activityContext is set before the view, so its notices refresh all texts before
                // the ActivityDetails view and its title appear.
                activityContext = navigationContext.Parameters.GetValue<PromotionActivityItem>("Activity");
                PromotionDetaiView = PromotionDetaiView.ActivityDetails;
            }
            else
            {
                activityContext = new PromotionActivityItem();
                PromotionDetaiView = PromotionDetaiView.None;
            }
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Leaving resets the view to None. activityContext keeps the last activity until the
            // next OnNavigatedTo replaces it.
            PromotionDetaiView = PromotionDetaiView.None;
        }

        /// <summary>
        /// Ladder rules win over cycle rules, and both win over benefit type and scope. With
        /// neither, a null DishCondition gives an empty table; otherwise the benefit type and scope
        /// pick a category, SKU or brand table. A combination with no match returns the empty table
        /// and leaves RuleDetaiView as it was.
        /// </summary>
        public ActRuleDetailTable InitRuleData()
        {
            var table = new ActRuleDetailTable();

            // 阶梯规则优先，其次周期规则
            if (this.HasLadderRule())
            {
                // The ladder and cycle builders fill the table passed in and return that same
                // object.
                return this.LadderRuleDataTable(table);
            }
            if (this.HasCycleRule())
            {
                return this.CycleRuleDataTable(table);
            }

            // Past this point DishCondition is dereferenced without further checks, so the code
            // below depends on this guard.
            if (activityContext.DishCondition is null)
            {
                return table;
            }
            // RATE_DISCOUNT uses discount columns and FIXED_DISCOUNT uses deduction columns.
            // ONE_PRICE and SPECIALS share the special-price tables for category and SKU scopes.
            // Each brand call passes its own title and value format keys.
            if (activityContext.Benefit?.Type == "RATE_DISCOUNT")
            {
                if (activityContext.DishCondition.Scope == "CATEGORY")
                {
                    this.RuleDetaiView = RuleDetaiView.Normal;
                    return this.DiscountCategoryDataTable();
                }
                else if (activityContext.DishCondition.Scope == "SKU")
                {
                    this.RuleDetaiView = RuleDetaiView.Normal;
                    return this.DiscountProductDataTable();
                }
                else if (activityContext.DishCondition.Scope == "BRAND")
                {
                    this.RuleDetaiView = RuleDetaiView.Normal;
                    return this.BrandDataTable("PromotionDetail_DiscountTitle", "PromotionDetail_DiscountFormat");
                }
            }
            else if (activityContext.Benefit?.Type == "FIXED_DISCOUNT")
            {
                if (activityContext.DishCondition.Scope == "CATEGORY")
                {
                    this.RuleDetaiView = RuleDetaiView.Normal;
                    return this.DeductionCategoryDataTable();
                }
                else if (activityContext.DishCondition.Scope == "SKU")
                {
                    this.RuleDetaiView = RuleDetaiView.Normal;
                    return this.DeductionProductDataTable();
                }
                else if (activityContext.DishCondition.Scope == "BRAND")
                {
                    this.RuleDetaiView = RuleDetaiView.Normal;
                    return this.BrandDataTable("PromotionDetail_SpecialPriceAmount", "PromotionDetail_CurrencyFormat");
                }
            }
            else if (activityContext.Benefit?.Type == "ONE_PRICE")
            {
                if (this.HasLadderRule())
                {
                    return this.LadderRuleDataTable(table);
                }
                else if (activityContext.DishCondition.Scope == "CATEGORY")
                {
                    this.RuleDetaiView = RuleDetaiView.Normal;
                    return this.SpecialPriceCategoryDataTable();
                }
                else if (activityContext.DishCondition.Scope == "SKU")
                {
                    this.RuleDetaiView = RuleDetaiView.Normal;
                    return this.SpecialPriceProductDataTable();
                }
                else if (activityContext.DishCondition.Scope == "BRAND")
                {
                    this.RuleDetaiView = RuleDetaiView.Normal;
                    return this.BrandDataTable("PromotionDetail_SpecialPriceAmount", "PromotionDetail_CurrencyFormat");
                }
            }
            else if (activityContext.Benefit?.Type == "SPECIALS")
            {
                if (this.HasLadderRule())
                {
                    return this.LadderRuleDataTable(table);
                }
                else if (activityContext.DishCondition.Scope == "CATEGORY")
                {
                    this.RuleDetaiView = RuleDetaiView.Normal;
                    return this.SpecialPriceCategoryDataTable();
                }
                else if (activityContext.DishCondition.Scope == "BRAND")
                {
                    this.RuleDetaiView = RuleDetaiView.Normal;
                    return this.BrandDataTable("PromotionDetail_SpecialPriceAmount", "PromotionDetail_CurrencyFormat");
                }
                else if (activityContext.DishCondition.Scope == "SKU")
                {
                    this.RuleDetaiView = RuleDetaiView.Normal;
                    return this.SpecialPriceProductDataTable();
                }
            }

            return table;
        }

        /// <summary>梯度/周期规则档数(≥2 时活动二级页才显示「规则详情」)。</summary>
        private int GetRuleCount()
        {
            // The ladder count wins whenever the ladder list exists, even when it is empty and the
            // count is 0. A cycle rule alone counts as 1, and no rule as 0.
            var sd = activityContext.Benefit?.SillDiscountRule;
            if (sd?.LadderDiscount != null) return sd.LadderDiscount.Count;
            if (sd?.CycleDiscount != null) return 1;
            return 0;
        }

        private bool HasLadderRule()
        {
            // True for a non-empty ladder list, or when RuleType is "steps". In the second case
            // the list may be null, and LadderRuleDataTable then returns no rows.
            var sd = activityContext?.Benefit?.SillDiscountRule;
            if (sd?.LadderDiscount != null && sd.LadderDiscount.Count > 0)
            {
                return true;
            }
            return sd?.RuleType == "steps";
        }

        private bool HasCycleRule()
        {
            // True when a cycle object exists or RuleType is "cycle". CycleRuleDataTable handles
            // the missing-object case with an empty row list.
            var sd = activityContext?.Benefit?.SillDiscountRule;
            if (sd?.CycleDiscount != null)
            {
                return true;
            }
            return sd?.RuleType == "cycle";
        }

        private ActRuleDetailTable CycleRuleDataTable(ActRuleDetailTable table)
        {
            // The layout is set to Special before the null check, so even an empty cycle table
            // uses it.
            this.RuleDetaiView = RuleDetaiView.Special;
            // Benefit and SillDiscountRule are dereferenced directly. The only caller runs this
            // after HasCycleRule, which is false when either is missing.
            var cycle = activityContext.Benefit.SillDiscountRule.CycleDiscount;
            if (cycle == null)
            {
                table.RowDatas = new List<ActRuleDetailRowData>();
                return table;
            }

            // A cycle rule always produces exactly one row, numbered 1.
            table.RowDatas = new List<ActRuleDetailRowData>
            {
                new ActRuleDetailRowData
                {
                    Col1ContentValue = string.Format(LocalizationHelper.GetString("PromotionDetail_RuleIndexFormat"), 1),
                    Col2ContentValue = FormatCycleRuleDesc(
                        activityContext.SillCondition?.Type ?? 0,
                        activityContext.Benefit?.Type,
                        cycle.Key,
                        cycle.Value,
                        cycle.AllDiscountSwitch,
                        cycle.DiscountNum,
                        activityContext.SillCondition?.Mode)
                }
            };

            return table;
        }

        /// <summary>
        /// Fills one of the ladder format keys with the threshold Key, its unit, a goods-scope
        /// phrase and the benefit Value. Donation omits the scope phrase, and an unknown benefit
        /// type shows only the threshold and unit.
        /// </summary>
        private static string FormatLadderRuleDesc(
            int sillType,
            string benefitType,
            string key,
            string value,
            bool isDefault = true,
            int count = 0)
        {
            // Only sill type 3 counts in pieces. Type 2, 0 and any other value use the currency
            // unit.
            string sillUnit = sillType == 3 ? LocalizationHelper.GetString("PromotionDetail_UnitPiece") : LocalizationHelper.GetString("PromotionDetail_UnitYuan");
            // When AllDiscountSwitch is false, the scope phrase adds DiscountNum. A count of 2,
            // for example, goes into the partial-goods format ahead of the active-goods text.
            string goodsScope = isDefault ? LocalizationHelper.GetString("PromotionDetail_ActiveGoods") : string.Format(LocalizationHelper.GetString("PromotionDetail_PartialGoodsFormat"), count, LocalizationHelper.GetString("PromotionDetail_ActiveGoods"));

            switch (benefitType)
            {
                case "RATE_DISCOUNT":
                    return string.Format(LocalizationHelper.GetString("PromotionDetail_LadderRateFormat"), key, sillUnit, goodsScope, value);
                case "FIXED_DISCOUNT":
                    return string.Format(LocalizationHelper.GetString("PromotionDetail_LadderFixedFormat"), key, sillUnit, goodsScope, value);
                case "SPECIALS":
                    return string.Format(LocalizationHelper.GetString("PromotionDetail_LadderSpecialFormat"), key, sillUnit, goodsScope, value);
                case "ONE_PRICE":
                    return string.Format(LocalizationHelper.GetString("PromotionDetail_LadderOnePriceFormat"), key, sillUnit, goodsScope, value);
                case "DONATION":
                    return string.Format(LocalizationHelper.GetString("PromotionDetail_LadderDonationFormat"), key, sillUnit, value);
                default:
                    return string.Format(LocalizationHelper.GetString("PromotionDetail_LadderDefaultFormat"), key, sillUnit);
            }
        }

        private static string FormatCycleRuleDesc(
            int sillType,
            string benefitType,
            string key,
            string value,
            bool isDefault = true,
            int count = 0,
            string mode = null)
        {
            string sillUnit = sillType == 3 ? LocalizationHelper.GetString("PromotionDetail_UnitPiece") : LocalizationHelper.GetString("PromotionDetail_UnitYuan");
            // Only the exact mode "DIFF" selects the different-goods phrase. Null or any other
            // mode reads as same goods.
            string sameOrDiff = mode == "DIFF" ? LocalizationHelper.GetString("PromotionDetail_DifferentActiveGoods") : LocalizationHelper.GetString("PromotionDetail_SameActiveGoods");
            // The scope phrase is built like the ladder one, but it wraps the same-goods or
            // different-goods text.
            string goodsScope = isDefault ? sameOrDiff : string.Format(LocalizationHelper.GetString("PromotionDetail_PartialGoodsFormat"), count, sameOrDiff);

            switch (benefitType)
            {
                case "RATE_DISCOUNT":
                    return string.Format(LocalizationHelper.GetString("PromotionDetail_CycleRateFormat"), key, sillUnit, goodsScope, value);
                case "FIXED_DISCOUNT":
                    return string.Format(LocalizationHelper.GetString("PromotionDetail_CycleFixedFormat"), key, sillUnit, goodsScope, value);
                case "SPECIALS":
                    return string.Format(LocalizationHelper.GetString("PromotionDetail_CycleSpecialFormat"), key, sillUnit, goodsScope, value);
                case "ONE_PRICE":
                    return string.Format(LocalizationHelper.GetString("PromotionDetail_CycleOnePriceFormat"), key, sillUnit, goodsScope, value);
                case "DONATION":
                    return string.Format(LocalizationHelper.GetString("PromotionDetail_CycleDonationFormat"), key, sillUnit, value);
                default:
                    return string.Format(LocalizationHelper.GetString("PromotionDetail_CycleDefaultFormat"), key, sillUnit);
            }
        }

        private ActRuleDetailTable LadderRuleDataTable(ActRuleDetailTable table)
        {
            this.RuleDetaiView = RuleDetaiView.Special;
            // Same direct dereference as the cycle builder. Every caller checks HasLadderRule
            // first, which is false when SillDiscountRule is missing.
            var ladderRules = activityContext.Benefit.SillDiscountRule.LadderDiscount;
            var rowDatas = new List<ActRuleDetailRowData>();
            if (ladderRules == null)
            {
                table.RowDatas = rowDatas;
                return table;
            }
            // Rows follow the stored ladder order and are numbered from 1 with the loop index.
            // Unlike ActivityRuleDesc, no step is dropped or reordered.
            for (var i = 1; i <= ladderRules.Count; i++)
            {
                var step = ladderRules[i - 1];
                var content = FormatLadderRuleDesc(
                    activityContext.SillCondition?.Type ?? 0,
                    activityContext.Benefit?.Type,
                    step.Key,
                    step.Value,
                    step.AllDiscountSwitch,
                    step.DiscountNum);

                rowDatas.Add(new ActRuleDetailRowData
                {
                    Col1ContentValue = string.Format(LocalizationHelper.GetString("PromotionDetail_RuleIndexFormat"), i),
                    Col2ContentValue = content
                });
            }

            table.RowDatas = rowDatas;
            return table;
        }

        private ActRuleDetailTable DiscountCategoryDataTable()
        {
            var table = new ActRuleDetailTable();

            table.Col1HeaderTitle = LocalizationHelper.GetString("PromotionDetail_CategoryName");
            table.Col2HeaderTitle = LocalizationHelper.GetString("PromotionDetail_DiscountTitle");
            var itemsDiscount = activityContext.Benefit?.ItemsDiscount;
            if (itemsDiscount != null && itemsDiscount.Any())
            {
                // Category names are fetched in one batch for all ids before rows are built. Rows
                // with a null Id are skipped, and an id without a name shows the unknown-category
                // text.
                var categoryNameDict = GetCategoryNameDict(itemsDiscount.Select(x => x.Id));
                table.RowDatas = itemsDiscount
                    .Where(x => x.Id != null)
                    .Select(item => new ActRuleDetailRowData
                    {
                        Col1ContentValue = GetCategoryName(categoryNameDict, item.Id),
                        Col2ContentValue = string.Format(LocalizationHelper.GetString("PromotionDetail_DiscountFormat"), item.Value)
                    })
                    .ToList();
            }

            return table;
        }

        private ActRuleDetailTable DiscountProductDataTable()
        {
            var table = new ActRuleDetailTable();

            table.Col1HeaderTitle = LocalizationHelper.GetString("PromotionDetail_ProductName");
            table.Col2HeaderTitle = LocalizationHelper.GetString("PromotionDetail_OriginPrice");
            table.Col3HeaderTitle = LocalizationHelper.GetString("PromotionDetail_DiscountPrice");
            table.Col4HeaderTitle = LocalizationHelper.GetString("PromotionDetail_DiscountTitle");
            var itemsDiscount = activityContext.Benefit?.ItemsDiscount;
            if (itemsDiscount != null && itemsDiscount.Any())
            {
                // Products are looked up by SpecId, while rows are filtered on Id. An item whose
                // SpecId finds no product gets an empty name and an origin price of 0.
                var productDict = GetRuleProductDict(itemsDiscount);
                table.RowDatas = itemsDiscount
                    .Where(x => x.Id != null)
                    .Select(item =>
                    {
                        productDict.TryGetValue(item.SpecId ?? string.Empty, out var product);
                        var origin = product?.SalePrice ?? 0m;
                        var discount = item.Value.ToDecimal();
                        // Value is on a ten-point scale: an origin of 20 with Value "8" gives 20 ×
                        // 8 / 10 = 16.
                        var discountPrice = origin * discount / 10m;

                        return new ActRuleDetailRowData
                        {
                            Col1ContentValue = product?.pName ?? string.Empty,
                            Col2ContentValue = string.Format(LocalizationHelper.GetString("PromotionDetail_CurrencyFormat"), origin.ToDecimalWithoutTrailingZero()),
                            Col3ContentValue = string.Format(LocalizationHelper.GetString("PromotionDetail_CurrencyFormat"), discountPrice.ToDecimalWithoutTrailingZero()),
                            Col4ContentValue = string.Format(LocalizationHelper.GetString("PromotionDetail_DiscountFormat"), item.Value)
                        };
                    })
                    .ToList();
            }

            return table;
        }

        private ActRuleDetailTable DeductionCategoryDataTable()
        {
            var table = new ActRuleDetailTable();

            table.Col1HeaderTitle = LocalizationHelper.GetString("PromotionDetail_CategoryName");
            table.Col2HeaderTitle = LocalizationHelper.GetString("PromotionDetail_DiscountAmount");
            var itemsDiscount = activityContext.Benefit?.ItemsDiscount;
            if (itemsDiscount != null && itemsDiscount.Any())
            {
                var categoryNameDict = GetCategoryNameDict(itemsDiscount.Select(x => x.Id));
                table.RowDatas = itemsDiscount
                    .Where(x => x.Id != null)
                    .Select(item => new ActRuleDetailRowData
                    {
                        Col1ContentValue = GetCategoryName(categoryNameDict, item.Id),
                        Col2ContentValue = string.Format(LocalizationHelper.GetString("PromotionDetail_CurrencyFormat"), item.Value)
                    })
                    .ToList();
            }

            return table;
        }

        private ActRuleDetailTable DeductionProductDataTable()
        {
            var table = new ActRuleDetailTable();

            table.Col1HeaderTitle = LocalizationHelper.GetString("PromotionDetail_ProductName");
            table.Col2HeaderTitle = LocalizationHelper.GetString("PromotionDetail_OriginPrice");
            table.Col3HeaderTitle = LocalizationHelper.GetString("PromotionDetail_DeductedPrice");
            table.Col4HeaderTitle = LocalizationHelper.GetString("PromotionDetail_DiscountAmount");
            var itemsDiscount = activityContext.Benefit?.ItemsDiscount;
            if (itemsDiscount != null && itemsDiscount.Any())
            {
                var productDict = GetRuleProductDict(itemsDiscount);
                table.RowDatas = itemsDiscount
                    .Where(x => x.Id != null)
                    .Select(item =>
                    {
                        productDict.TryGetValue(item.SpecId ?? string.Empty, out var product);
                        var origin = product?.SalePrice ?? 0m;
                        var discount = item.Value.ToDecimal();
                        // The deducted price is the origin minus the amount, so 20 with Value "5"
                        // gives 15. The last column shows the raw Value in currency format.
                        var discountPrice = origin - discount;

                        return new ActRuleDetailRowData
                        {
                            Col1ContentValue = product?.pName ?? string.Empty,
                            Col2ContentValue = string.Format(LocalizationHelper.GetString("PromotionDetail_CurrencyFormat"), origin.ToDecimalWithoutTrailingZero()),
                            Col3ContentValue = string.Format(LocalizationHelper.GetString("PromotionDetail_CurrencyFormat"), discountPrice.ToDecimalWithoutTrailingZero()),
                            Col4ContentValue = string.Format(LocalizationHelper.GetString("PromotionDetail_CurrencyFormat"), item.Value)
                        };
                    })
                    .ToList();
            }

            return table;
        }

        /// <summary>
        /// Shows the stored Value as the special price next to the looked-up origin price; no price
        /// is computed here.
        /// </summary>
        private ActRuleDetailTable SpecialPriceProductDataTable()
        {
            var table = new ActRuleDetailTable();

            table.Col1HeaderTitle = LocalizationHelper.GetString("PromotionDetail_ProductName");
            table.Col2HeaderTitle = LocalizationHelper.GetString("PromotionDetail_OriginPrice");
            table.Col3HeaderTitle = LocalizationHelper.GetString("PromotionDetail_SpecialPriceAmount");
            var itemsDiscount = activityContext.Benefit?.ItemsDiscount;
            if (itemsDiscount != null && itemsDiscount.Any())
            {
                var productDict = GetRuleProductDict(itemsDiscount);
                table.RowDatas = itemsDiscount
                    .Where(x => x.Id != null)
                    .Select(item =>
                    {
                        productDict.TryGetValue(item.SpecId ?? string.Empty, out var product);
                        var origin = product?.SalePrice ?? 0m;
                        return new ActRuleDetailRowData
                        {
                            Col1ContentValue = product?.pName ?? string.Empty,
                            Col2ContentValue = string.Format(LocalizationHelper.GetString("PromotionDetail_CurrencyFormat"), origin.ToDecimalWithoutTrailingZero()),
                            Col3ContentValue = string.Format(LocalizationHelper.GetString("PromotionDetail_CurrencyFormat"), item.Value)
                        };
                    })
                    .ToList();
            }

            return table;
        }

        /// <summary>
        /// Category form of the special-price table: category name and Value in currency format. It
        /// uses the same batch name lookup and null-Id skip as the other category tables.
        /// </summary>
        private ActRuleDetailTable SpecialPriceCategoryDataTable()
        {
            var table = new ActRuleDetailTable();

            table.Col1HeaderTitle = LocalizationHelper.GetString("PromotionDetail_CategoryName");
            table.Col2HeaderTitle = LocalizationHelper.GetString("PromotionDetail_SpecialPriceAmount");
            var itemsDiscount = activityContext.Benefit?.ItemsDiscount;
            if (itemsDiscount != null && itemsDiscount.Any())
            {
                var categoryNameDict = GetCategoryNameDict(itemsDiscount.Select(x => x.Id));
                table.RowDatas = itemsDiscount
                    .Where(x => x.Id != null)
                    .Select(item => new ActRuleDetailRowData
                    {
                        Col1ContentValue = GetCategoryName(categoryNameDict, item.Id),
                        Col2ContentValue = string.Format(LocalizationHelper.GetString("PromotionDetail_CurrencyFormat"), item.Value)
                    })
                    .ToList();
            }
            return table;
        }

        private ActRuleDetailTable BrandDataTable(string valueTitle, string valueFormat)
        {
            var table = new ActRuleDetailTable();

            table.Col1HeaderTitle = LocalizationHelper.GetString("PromotionDetail_BrandName");
            table.Col2HeaderTitle = LocalizationHelper.GetString(valueTitle);

            var itemsDiscount = activityContext.Benefit?.ItemsDiscount;
            if (itemsDiscount != null && itemsDiscount.Any())
            {
                // Brand info is fetched once for all ids. Rows follow the itemsDiscount order.
                var brandIds = itemsDiscount.Select(x => x.Id.ToLong());
                var brands = _productService.GetBrandInfo(brandIds);

                table.RowDatas = new List<ActRuleDetailRowData>();
                // Each discount entry searches the whole brand list, so an entry listed twice
                // produces two rows.
                foreach (var item in itemsDiscount)
                {
                    var brand = brands.Where(x => x.BrandId == item.Id.ToLong()).FirstOrDefault();
                    // An entry whose brand was not returned gets no row, so the table can have
                    // fewer rows than itemsDiscount.
                    if (brand is null)
                    {
                        continue;
                    }

                    table.RowDatas.Add(new ActRuleDetailRowData
                    {
                        Col1ContentValue = brand.BrandName,
                        Col2ContentValue = string.Format(LocalizationHelper.GetString(valueFormat), item.Value)
                    });
                }
            }

            return table;
        }

        // specId 词典：规则里填的是 SpecId(sku级)，不能按 ProductId 查，否则同商品多规格会相互覆盖、甚至查不到。
        private Dictionary<string, global::Infrastructure.DTO.Product.ProductInfoDto> GetRuleProductDict(
            IEnumerable<ItemDiscount> itemsDiscount)
        {
            // Returns an empty dictionary when there is no service, no items, or no SpecId that
            // parses as a long.
            if (_productService is null || itemsDiscount is null)
            {
                return new Dictionary<string, global::Infrastructure.DTO.Product.ProductInfoDto>();
            }

            var productIds = itemsDiscount
                .Where(x => x != null && long.TryParse(x.SpecId, out _))
                .Select(x => long.Parse(x.SpecId))
                .Distinct()
                .ToList();
            if (productIds.Count == 0)
            {
                return new Dictionary<string, global::Infrastructure.DTO.Product.ProductInfoDto>();
            }

            var products = _productService.GetProductByIds(productIds);
            if (products == null) products = new List<global::Infrastructure.DTO.Product.ProductInfoDto>();
            var dict = new Dictionary<string, global::Infrastructure.DTO.Product.ProductInfoDto>();
            foreach (var p in products)
            {
                if (p is null)
                {
                    continue;
                }
                // 同 SpecId 去重；string 键与规则 SpecId 字符串比较
                if (dict.Keys.Contains(p.SpecId.ToString())) continue;
                // Keys are the SpecId in ToString form. For duplicates, the first product returned
                // wins.
                dict.Add(p.SpecId.ToString(), p);
            }

            return dict;
        }

        private Dictionary<string, string> GetCategoryNameDict(IEnumerable<string> ids)
        {
            if (ids == null) return new Dictionary<string, string>();
            var categoryIds = ids.Where(x => long.TryParse(x, out _))
                                 .Select(x => long.Parse(x))
                                 .Distinct()
                                 .ToList();
            if (categoryIds.Count == 0) return new Dictionary<string, string>();

            // The category service is resolved from GlobalContainer on each call. A missing
            // service or a null result gives an empty dictionary, and the row builders then show
            // the unknown-category text.
            var categoryService = GlobalContainer.Resolve<IProductCategoryService>();
            if (categoryService is null) return new Dictionary<string, string>();

            var categories = categoryService.GetCategoriesByIds(categoryIds);
            if (categories == null) return new Dictionary<string, string>();
            // Keyed by the category's string Id so it can be matched against the rule's string Id.
            // Entries with a null or empty Id are skipped.
            return categories.Where(x => x != null && !string.IsNullOrEmpty(x.Id))
                             .ToDictionary(x => x.Id, x => x.PcName);
        }

        private static string GetCategoryName(Dictionary<string, string> categoryNameDict, string id)
        {
            if (categoryNameDict != null
                && !string.IsNullOrEmpty(id)
                && categoryNameDict.TryGetValue(id, out var categoryName)
                && !string.IsNullOrEmpty(categoryName))
            {
                return categoryName;
            }

            // Reached for a null dictionary, a blank id, an id not found, or an empty name; all of
            // these show the localized unknown-category text.
            return LocalizationHelper.GetString("PromotionDetail_UnknownCategory");
        }
        #endregion

    }
}
