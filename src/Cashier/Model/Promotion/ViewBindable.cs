/*
 * Holds the cart's promotion state for UI binding, along with the request and response shapes used
 * for a discount calculation. CartActivityContext raises PropertyChanged only when a value really
 * changes. Setters that feed a formatted string (JoinActNumStr, BestPromoAmtStr, MorePromoAmtStr)
 * also raise that string's name, so bound views refresh it. DiscountInput gathers environment,
 * user, cart, gift and activity data, and DiscountOutput carries back calculated cart lines, gifts
 * and per-activity reports, wrapped by DiscountResult. PromInParamsDetail bundles a DiscountInput
 * with the ShoppingCartItem list and the selected item it goes with. Input amounts are decimals,
 * while most output amounts are strings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Cashier.Model.ViewBindable;
using Newtonsoft.Json;

namespace Cashier.Model.Promotion;

/// <summary>
/// Bindable promotion summary for one cart: counts of activities, promotion amounts and the current
/// calculation output.
/// </summary>
public class CartActivityContext : INotifyPropertyChanged
{
    /// <summary>
    /// Starts true, so a new context begins with automatic activity use switched on until a view
    /// sets it false.
    /// </summary>
    private bool isAutoUseAct = true;
    private bool isExpandPromo;
    private int canJoinActNum;
    private int joinedActNum;
    /// <summary>
    /// Both collections start empty rather than null, so bindings can enumerate them before any
    /// result arrives; productPromotionOutput and memberPromotionActs start null.
    /// </summary>
    private ObservableCollection<PromotionActivityItem> joinedActivityItems =
        new ObservableCollection<PromotionActivityItem>();
    private decimal bestPromoAmt;
    private decimal morePromoAmt;
    private decimal maxDiscount;
    private ObservableCollection<PromotionActivityItem> productPromotionInfos = new ObservableCollection<PromotionActivityItem>();
    private DiscountOutput productPromotionOutput;
    private List<MemberPromotionAct> memberPromotionActs;

    public event PropertyChangedEventHandler PropertyChanged;

    public bool IsAutoUseAct
    {
        get => isAutoUseAct;
        set
        {
            // The equality guard skips the event when the value is unchanged, which keeps two-way
            // bindings from re-raising changes for a value they just wrote.
            if (isAutoUseAct == value)
            {
                return;
            }
            isAutoUseAct = value;
            OnPropertyChanged(nameof(IsAutoUseAct));
        }
    }

    public bool IsExpandPromo
    {
        get => isExpandPromo;
        set
        {
            if (isExpandPromo == value)
            {
                return;
            }
            isExpandPromo = value;
            OnPropertyChanged(nameof(IsExpandPromo));
        }
    }

    public int CanJoinActNum
    {
        get => canJoinActNum;
        set
        {
            if (canJoinActNum == value)
            {
                return;
            }
            canJoinActNum = value;
            // JoinActNumStr is computed from both counts, so a change to either count has to raise
            // it as well, or the bound text would stay stale.
            OnPropertyChanged(nameof(JoinActNumStr));
            OnPropertyChanged(nameof(CanJoinActNum));
        }
    }

    public int JoinedActNum
    {
        get => joinedActNum;
        set
        {
            if (joinedActNum == value)
            {
                return;
            }
            joinedActNum = value;
            OnPropertyChanged(nameof(JoinActNumStr));
            OnPropertyChanged(nameof(JoinedActNum));
        }
    }

    public ObservableCollection<PromotionActivityItem> JoinedActivityItems
    {
        get => joinedActivityItems;
        set
        {
            // ObservableCollection does not override Equals, so this compares references.
            // Assigning a different collection with the same items still raises the event, and
            // adding items to the current collection raises nothing here; that change reaches the
            // view only through the collection's own CollectionChanged.
            if (Equals(joinedActivityItems, value))
            {
                return;
            }
            joinedActivityItems = value;
            OnPropertyChanged(nameof(JoinedActivityItems));
        }
    }

    public decimal BestPromoAmt
    {
        get => bestPromoAmt;
        set
        {
            if (bestPromoAmt == value)
            {
                return;
            }
            bestPromoAmt = value;
            // BestPromoAmtStr has no setter of its own, so this is the only place that tells views
            // it changed.
            OnPropertyChanged(nameof(BestPromoAmtStr));
            OnPropertyChanged(nameof(BestPromoAmt));
        }
    }

    /// <summary>
    /// Two fixed decimals in the current culture: 12.5 becomes "12.50" and 0 becomes "0.00".
    /// </summary>
    public string BestPromoAmtStr => BestPromoAmt.ToString("F2");

    public decimal MorePromoAmt
    {
        get => morePromoAmt;
        set
        {
            if (morePromoAmt == value)
            {
                return;
            }
            morePromoAmt = value;
            OnPropertyChanged(nameof(MorePromoAmtStr));
            OnPropertyChanged(nameof(MorePromoAmt));
        }
    }

    public string MorePromoAmtStr => MorePromoAmt.ToString("F2");

    public decimal MaxDiscount
    {
        get => maxDiscount;
        set
        {
            if (maxDiscount == value)
            {
                return;
            }
            maxDiscount = value;
            // No derived string depends on MaxDiscount, so only its own name is raised.
            OnPropertyChanged(nameof(MaxDiscount));
        }
    }

    public string JoinActNumStr
    {
        get
        {
            // A joined count wins over the can-join count. With Joined=0 and CanJoin=3 this gives
            // "可参与3个活动". With Joined=2 it gives "已参与2个活动" whatever CanJoin is. With both at 0, or
            // CanJoin below 1, it gives an empty string.
            if (JoinedActNum == 0)
            {
                return CanJoinActNum > 0 ? $"可参与{CanJoinActNum}个活动" : string.Empty;
            }
            else
            {
                return $"已参与{JoinedActNum}个活动";
            }
        }
    }

    public ObservableCollection<PromotionActivityItem> ProductPromotionInfos
    {
        get => productPromotionInfos;
        set
        {
            if (Equals(productPromotionInfos, value))
            {
                return;
            }
            productPromotionInfos = value;
            OnPropertyChanged(nameof(ProductPromotionInfos));
        }
    }

    public DiscountOutput ProductPromotionOutput
    {
        get => productPromotionOutput;
        set
        {
            // Equals here uses DiscountOutput's default reference equality, so a freshly
            // deserialized output always raises the event, even when its content matches the old
            // one.
            if (Equals(productPromotionOutput, value))
            {
                return;
            }
            productPromotionOutput = value;
            OnPropertyChanged(nameof(ProductPromotionOutput));
        }
    }

    public List<MemberPromotionAct> MemberPromotionActs
    {
        get => memberPromotionActs;
        set
        {
            if (Equals(memberPromotionActs, value))
            {
                return;
            }
            memberPromotionActs = value;
            OnPropertyChanged(nameof(MemberPromotionActs));
        }
    }

    /// <summary>
    /// The null-conditional call allows having no subscribers, and handlers run on the thread that
    /// called the setter.
    /// </summary>
    protected void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}

/// <summary>
/// Besides the defaults noted below, ManualSelectActivityId has no initializer and stays null until
/// assigned, unlike the other lists here.
/// </summary>
public class DiscountInput
{
    /// <summary>
    /// 环境信息
    /// </summary>
    public PromotionEnvInfo Env { get; set; } = new PromotionEnvInfo();

    /// <summary>
    /// 行业 1:餐饮 2:商超
    /// </summary>
    public int IndustryId { get; set; }

    /// <summary>
    /// 人工选择参与的活动
    /// </summary>
    public List<string> ManualSelectActivityId { get; set; }

    /// <summary>
    /// 用户信息
    /// </summary>
    public PromotionUserInfo UserInfo { get; set; } = new PromotionUserInfo();

    /// <summary>
    /// 可用门店支付渠道
    /// </summary>
    public List<string> PayModelList { get; set; } = new List<string>();

    /// <summary>
    /// 开启自动选择活动
    /// </summary>
    public bool AutoSwitch { get; set; } = true;

    /// <summary>
    /// 订单渠道 
    /// </summary>
    public string OrderChannel { get; set; } = "";

    /// <summary>
    /// 订单类型 1:堂食 2:外卖 3:自提
    /// </summary>
    public string OrderType { get; set; } = "1";

    /// <summary>
    /// 商品下单类型
    /// </summary>
    public string PlaceType { get; set; } = "instant";

    /// <summary>
    /// 购物车列表
    /// </summary>
    public List<PromotionCartItem> CartItems { get; set; } = new List<PromotionCartItem>();

    /// <summary>
    /// 赠品
    /// </summary>
    public List<PromotionCartItem> GiftItems { get; set; } = new List<PromotionCartItem>();

    /// <summary>
    /// 活动
    /// </summary>
    public List<ActivityItemInfo> ActivityInfo { get; set; } = new List<ActivityItemInfo>();
}

/// <summary>
/// CurTime is a plain string that starts empty; its format is set by whoever fills it.
/// </summary>
public class PromotionEnvInfo
{
    /// <summary>
    /// 当前机器时间
    /// </summary>
    public string CurTime { get; set; } = "";

    /// <summary>
    /// 是否佩海 0-否 1-是
    /// </summary>
    public int IsPH { get; set; }
}

/// <summary>
/// Vip defaults to "0", and VipLevel has no default, so it is null until set.
/// </summary>
public class PromotionUserInfo
{
    /// <summary>
    /// 会员是否 0非会员 1会员
    /// </summary>
    public string Vip { get; set; } = "0";

    /// <summary>
    /// 会员等级
    /// </summary>
    public string VipLevel { get; set; }

    /// <summary>
    /// 会员标签
    /// </summary>
    public List<string> Tag { get; set; } = new List<string>();

    /// <summary>
    /// 活动参与记录
    /// </summary>
    public List<PromotionActivityRecord> ActivityRecord { get; set; } = new List<PromotionActivityRecord>();
}

/// <summary>
/// Every usage count here is a string, while MemberPromotionAct keeps the same kinds of counts as
/// ints.
/// </summary>
public class PromotionActivityRecord
{
    /// <summary>
    /// 活动id
    /// </summary>
    public string ActivityId { get; set; }

    /// <summary>
    /// 今日使用次数
    /// </summary>
    public string ToDayNum { get; set; }

    /// <summary>
    /// 本周使用次数
    /// </summary>
    public string WeekNum { get; set; }

    /// <summary>
    /// 本月使用次数
    /// </summary>
    public string MonthNum { get; set; }

    /// <summary>
    /// 总使用次数
    /// </summary>
    public string Total { get; set; }
}

public class PromotionCartItem
{
    /// <summary>
    /// NullValueHandling.Include writes "memberPrice": null for a missing price, even when
    /// serializer settings would otherwise drop null values.
    /// </summary>
    [JsonProperty("memberPrice", NullValueHandling = NullValueHandling.Include)]
    public decimal? MemberPrice { get; set; }
    public string ProductSaleNo { get; set; }
    public string ProductId { get; set; }
    public string SpecId { get; set; }
    public string CartNo { get; set; } = "";
    public string OrderProductNo { get; set; } = "";
    public List<string> PType { get; set; }
    public decimal OriginAmount { get; set; }
    public decimal Discount { get; set; }
    public string CategoryId { get; set; }
    //已售数量（用于折扣类、优惠券-低于成本最大优惠时）
    public decimal SalesNum { get; set; }
    public string BrandId { get; set; } = "";
    public decimal XjAmount { get; set; }
    public string GiftProductRuleIndex { get; set; }
}

/// <summary>
/// ActivityRules starts as a new PromotionActivity, so reading it is never null unless null is
/// assigned.
/// </summary>
public class ActivityItemInfo
{
    /// <summary>
    /// 活动Id
    /// </summary>
    public string ActivityId { get; set; } = "";

    /// <summary>
    /// 活动规则
    /// </summary>
    public PromotionActivity ActivityRules { get; set; } = new PromotionActivity();

    /// <summary>
    /// 已经使用的数量
    /// </summary>
    public int TotalUsedCount { get; set; }
    public int TotalUsedBudget { get; set; }
}

/// <summary>
/// IsSuccess and Output are set independently, so Output can be null, or left over, whatever
/// IsSuccess says.
/// </summary>
public class DiscountResult 
{
    public bool IsSuccess { get; set; }
    public DiscountOutput Output { get; set; }
    //是否是确认下单的试算
    public bool IsConfirm { get; set; }
}

public class DiscountOutput
{
    /// <summary>
    /// The maximum discount comes back as text and must be parsed before any arithmetic.
    /// </summary>
    public string MaxDiscount { get; set; }

    /// <summary>
    /// 购物车列表
    /// </summary>
    public List<CalculatedCartItem> CartItems { get; set; } = new List<CalculatedCartItem>();

    /// <summary>
    /// 赠品
    /// </summary>
    public List<CalculatedCartItem> GiftItems { get; set; } = new List<CalculatedCartItem>();

    /// <summary>
    /// 活动
    /// </summary>
    public List<ActivityReport> ActivityArrats { get; set; } = new List<ActivityReport>();
}

/// <summary>
/// Every amount and count here is a string. RuleDetail has no initializer and may be null, unlike
/// PType and PrivilegeDetails.
/// </summary>
public class CalculatedCartItem 
{
    public string CartNo { get; set; } = "";
    public string OrderProductNo { get; set; } = "";
    public string ProductSaleNo { get; set; }
    public string ProductId { get; set; } = "";
    public string ProductName { get; set; } = "";
    public string SpecId { get; set; } = "";
    public string BrandId { get; set; } = "";
    public List<string> PType { get; set; } = new List<string>();
    public string OriginAmount { get; set; }
    public string VipPrice { get; set; }
    public string Discount { get; set; }
    public string XjAmount { get; set; }
    public string FinalSaleAmount { get; set; }
    public string CategoryId { get; set; } = "";
    public string SalesNum { get; set; }
    public string GiftProductRuleIndex { get; set; }
    public List<RuleDetail> RuleDetail { get; set; }

    /// <summary>
    /// 赠品行的规则
    /// </summary>
    public CartItemRule Rule { get; set; } = new CartItemRule();

    /// <summary>
    /// 享受的优惠
    /// </summary>
    public List<PrivilegeDetail> PrivilegeDetails { get; set; } = new List<PrivilegeDetail>();
}

/// <summary>
/// A rule line carries both DiscountFee as text and DiscountValue as a decimal.
/// </summary>
public class RuleDetail
{
    public string ActivityId { get; set; } = "";
    public string ActivityType { get; set; }
    public string ActivityName { get; set; }
    public string RuleTag { get; set; } = "";
    public int RuleTagType { get; set; }
    public string DiscountFee { get; set; }
    public decimal DiscountValue { get; set; }
    public bool DiscountCommodity { get; set; }

    /// <summary>
    /// 是否赠品
    /// </summary>
    public bool IsGift { get; set; }

    /// <summary>
    /// 赠品数量
    /// </summary>
    public int SalesNum { get; set; }
    
}

public class ActivityReport 
{
    public string  ActivityId { get; set; } = "";
    public string  ActivityType { get; set; }
    /// <summary>
    /// 活动优惠总额
    /// </summary>
    public string DiscountFee { get; set; } = "";

    /// <summary>
    /// 是否可用
    /// </summary>
    public string Applicable { get; set; } = "0";
    /// <summary>
    /// 不可用原因
    /// </summary>
    public string Msg { get; set; } = "";

    /// <summary>
    /// 赠品集合
    /// </summary>
    public List<GiftItem> Gifts { get; set; }
    /// <summary>
    /// 没有算折扣的商品集合
    /// </summary>
    public List<CalculatedCartItem> RawCandidates { get; set; }

    /// <summary>
    /// True only for the exact text "1". Values such as "0", "", null or " 1" all give false.
    /// </summary>
    public bool Enabled => Applicable == "1";
}
public class GiftItem 
{
    public string Text { get; set; }
    public string GiftNum { get; set; }
    public List<GiftProduct> ProductInfo { get; set; }
    public string GiftProductRuleIndex { get; set; }
}

public class GiftProduct
{
    public string GiftProductId { get; set; } = "";
    public string GiftSpecId { get; set; } = "";
}

/// <summary>
/// Two DateTime bounds with no check that StartTime comes before EndTime.
/// </summary>
public class HolidayTime
{

    public DateTime StartTime { get; set; }

    public DateTime EndTime { get; set; }

}

/// <summary>
/// Lower-case property names with int counts. CartActivityContext.MemberPromotionActs holds a list
/// of these.
/// </summary>
public class MemberPromotionAct
{
    public string activityId { get; set; }
    public int total { get; set; }
    public int todayNum { get; set; }
    public int weekNum { get; set; }
    public int monthNum { get; set; }
    public string memberNo { get; set; }
}

public class PromInParamsDetail
{
    /// <summary>
    /// Leaves every default in place: a new DiscountInput, an empty list and a new
    /// ShoppingCartItem.
    /// </summary>
    public PromInParamsDetail()
    {
        
    }

    /// <summary>
    /// Assigns the arguments as given, so a null argument replaces its default with null. The list
    /// is stored by reference, so later changes to it show through Lst.
    /// </summary>
    public PromInParamsDetail(bool hasPromotionProduct, DiscountInput inPara, List<ShoppingCartItem> lst, ShoppingCartItem selectItem)
    {
        HasPromotionProduct = hasPromotionProduct;
        InPara = inPara;
        Lst = lst;
        SelectItem = selectItem;
    }

    public DiscountInput InPara { get; set; } = new DiscountInput();

    public List<ShoppingCartItem> Lst { get; set; } = new List<ShoppingCartItem>();
    public bool HasPromotionProduct { get; set; }
    public ShoppingCartItem SelectItem { get; set; } = new ShoppingCartItem();
    
}
