/*
 * Holds member data for the cashier: MemberAddressVosItem, MemberLevelsItem and
 * MemberRechargeRuleDetailVosItem are plain property holders, while QueryMemberModel notifies
 * bindings of changes through RaisePropertyChanged. Some setters also push derived values:
 * createDate refreshes strCreateDate and meetingAge, expiryDate refreshes strExpiryDate,
 * birthdayYear rewrites strBirthday from birthday, and cardMedia sets cardMediaName. Computed
 * read-only members (UniqueNo, HasPassword, totalBalanceAmount, totalPoint, meetingAge) have no
 * setters, so the setters of their inputs raise their notifications. Order of assignment matters
 * in two places: birthday must be set before birthdayYear, and couponMode before faceAmount,
 * because those setters read the other value at the moment they run.
 */
using Cashier.Infrastructure.Helper;
using Cashier.Infrastructure.Model;
using Shared.Language.Strings;

namespace Cashier.Model;

/// <summary>
/// Plain auto-properties with no change notification, so editing an item does not update anything
/// bound to it.
/// </summary>
public class MemberAddressVosItem
{
  public long id { get; set; }
  public string tenantId { get; set; }
  public string createUserId { get; set; }
  public string createDate { get; set; }
  public string modifyUserId { get; set; }
  public string modifyDate { get; set; }
  public string memberId { get; set; }
  public string contactName { get; set; }
  public string contactMobile { get; set; }
  public decimal gender { get; set; }
  public string provinceId { get; set; }
  public string cityId { get; set; }
  public string cityName { get; set; }
  public string countyId { get; set; }
  public string streetId { get; set; }
  public string detailAddress { get; set; }
  public string fullAddress { get; set; }
  public decimal selected { get; set; }

}

/// <summary>
/// Plain auto-properties describing a member level; setting them raises no notifications.
/// </summary>
public class MemberLevelsItem
{
  public string createDate { get; set; }
  public string createUser { get; set; }
  public string discountMode { get; set; }
  public decimal discountRate { get; set; }
  public long id { get; set; }
  public string memo { get; set; }
  public string mlCode { get; set; }
  public bool mlIntegral { get; set; }
  public string mlName { get; set; }
  public bool mlRecharge { get; set; }
  public string modifyDate { get; set; }
  public string modifyUser { get; set; }
  public bool onlineType { get; set; }
  public long tenantId { get; set; }
}

/// <summary>
/// Every setter here compares against the stored value first and returns early when it is
/// unchanged, so assigning the same value raises no notification and triggers none of the derived
/// updates.
/// </summary>
public class QueryMemberModel : BaseModel
{
  long _id;
  public long id
  {
    get { return _id; }
    set
    {
      // The early return keeps repeated assignments from firing notifications for bindings that
      // would have nothing to redraw.
      if (_id == value)
        return;
      _id = value;
      RaisePropertyChanged(nameof(id));
    }
  }

  string _createDate;
  public string createDate
  {
    get { return _createDate; }
    set
    {
      if (string.Equals(_createDate, value, StringComparison.Ordinal))
        return;
      _createDate = value;
      // meetingAge is computed from createDate and has no setter, so this is the only place its
      // bindings learn that it changed.
      RaisePropertyChanged(nameof(meetingAge));
      RaisePropertyChanged(nameof(createDate));

      // Assigning through the property rather than the field means strCreateDate raises its own
      // notification; it is reformatted as yyyy-MM-dd from whatever DateTime StringToDateTime
      // returns.
      strCreateDate = CommonMethods.StringToDateTime(_createDate).ToString("yyyy-MM-dd");
    }
  }

  string _strCreateDate;
  public string strCreateDate
  {
    get { return _strCreateDate; }
    set
    {
      if (string.Equals(_strCreateDate, value, StringComparison.Ordinal))
        return;
      _strCreateDate = value;
      RaisePropertyChanged(nameof(strCreateDate));
    }
  }

  string _expiryDate;
  /// <summary>
  /// 会员期限
  /// </summary>
  public string expiryDate
  {
    get { return _expiryDate; }
    set
    {
      if (string.Equals(_expiryDate, value, StringComparison.Ordinal))
        return;
      _expiryDate = value;
      RaisePropertyChanged(nameof(expiryDate));
      // Here expiryDate is notified before strExpiryDate is recomputed, so a handler reacting to
      // expiryDate still sees the old formatted text.
      strExpiryDate = CommonMethods.StringToDateTime(_expiryDate).ToString("yyyy-MM-dd");
    }
  }

  string _strExpiryDate;
  /// <summary>
  /// 会员期限
  /// </summary>
  public string strExpiryDate
  {
    get
    {
      // The getter has a side effect: when the field is null or empty, the first read stores the
      // date ten years after the current day and returns it, without raising a notification.
      if (string.IsNullOrEmpty(_strExpiryDate))
      {
        // Once stored, that default stays fixed on later reads; setting the property back to null
        // or an empty string makes the next read fill it again from the current day.
        return _strExpiryDate = DateTime.Now.AddYears(10).ToString("yyyy-MM-dd");
      }
      else
      {
        return _strExpiryDate;

      }
    }
    set
    {
      if (string.Equals(_strExpiryDate, value, StringComparison.Ordinal))
        return;
      _strExpiryDate = value;
      RaisePropertyChanged(nameof(strExpiryDate));
    }
  }


  long _memberLevelId;
  /// <summary>
  /// 会员卡Id
  /// </summary>
  public long memberLevelId

  {
    get { return _memberLevelId; }
    set
    {
      if (_memberLevelId == value)
        return;
      _memberLevelId = value;
      RaisePropertyChanged(nameof(memberLevelId));
    }
  }

  string _memberLevelName;
  /// <summary>
  /// 会员等级
  /// </summary>
  public string memberLevelName
  {
    get { return _memberLevelName; }
    set
    {
      if (string.Equals(_memberLevelName, value, StringComparison.Ordinal))
        return;
      _memberLevelName = value;
      RaisePropertyChanged(nameof(memberLevelName));
    }
  }

  string _storeId;
  /// <summary>
  /// 归属门店
  /// </summary>
  public string storeId
  {
    get { return _storeId; }
    set
    {
      if (string.Equals(_storeId, value, StringComparison.Ordinal))
        return;
      _storeId = value;
      RaisePropertyChanged(nameof(storeId));
    }
  }

  string _memberNo;
  /// <summary>
  /// 会员号
  /// </summary>
  public string memberNo
  {
    get { return _memberNo; }
    set
    {
      if (string.Equals(_memberNo, value, StringComparison.Ordinal))
        return;
      _memberNo = value;
      // UniqueNo falls back to memberNo when mobile does not pass IsNotNullAndEmpty, so it must be
      // re-read whenever memberNo changes.
      RaisePropertyChanged(nameof(UniqueNo));
      RaisePropertyChanged(nameof(memberNo));
    }
  }

  int _sex;
  /// <summary>
  /// 会员性别 0:男 1:女
  /// </summary>
  public int sex
  {
    get { return _sex; }
    set
    {
      if (_sex == value)
        return;
      _sex = value;
      RaisePropertyChanged(nameof(sex));
    }
  }

  string _mobile;
  /// <summary>
  /// 会员手机
  /// </summary>
  public string mobile
  {
    get { return _mobile; }
    set
    {
      if (string.Equals(_mobile, value, StringComparison.Ordinal))
        return;
      _mobile = value;
      // A change of mobile can switch UniqueNo between the mobile number and memberNo, hence the
      // extra notification.
      RaisePropertyChanged(nameof(UniqueNo));
      RaisePropertyChanged(nameof(mobile));
    }
  }

  /// <summary>
  /// 会员唯一标识号码，手机号如果存在则返回手机号。否则返回会员卡号
  /// </summary>
  public string UniqueNo => mobile.IsNotNullAndEmpty() ? mobile : memberNo;

  string _maskedUniqueNo;
  /// <summary>
  /// Stored independently: nothing in this class derives it from UniqueNo, so changing mobile or
  /// memberNo leaves it as it was until it is assigned again.
  /// </summary>
  public string MaskedUniqueNo
  {
    get { return _maskedUniqueNo; }
    set
    {
      if (string.Equals(_maskedUniqueNo, value, StringComparison.Ordinal))
        return;
      _maskedUniqueNo = value;
      RaisePropertyChanged(nameof(MaskedUniqueNo));
    }
  }

  string _birthday;
  /// <summary>
  /// 会员生日
  /// </summary>
  public string birthday
  {
    get { return _birthday; }
    set
    {
      if (string.Equals(_birthday, value, StringComparison.Ordinal))
        return;
      _birthday = value;
      RaisePropertyChanged(nameof(birthday));
    }
  }

  string _isSolar;
  /// <summary>
  /// 阳历或农历
  /// </summary>
  public string isSolar
  {
    get { return _isSolar; }
    set
    {
      if (string.Equals(_isSolar, value, StringComparison.Ordinal))
        return;
      _isSolar = value;
      RaisePropertyChanged(nameof(isSolar));
    }
  }

  int _ageGroup;
  /// <summary>
  /// 年龄
  /// </summary>
  public int ageGroup
  {
    get { return _ageGroup; }
    set
    {
      if (_ageGroup == value)
        return;
      _ageGroup = value;
      RaisePropertyChanged(nameof(ageGroup));
    }
  }

  int _cryType;
  /// <summary>
  /// 证件类型
  /// </summary>
  public int cryType
  {
    get { return _cryType; }
    set
    {
      if (_cryType == value)
        return;
      _cryType = value;
      RaisePropertyChanged(nameof(cryType));
    }

  }

  string _cryNo;
  /// <summary>
  /// 证件号码
  /// </summary>
  public string cryNo
  {
    get { return _cryNo; }
    set
    {
      if (string.Equals(_cryNo, value, StringComparison.Ordinal))
        return;
      _cryNo = value;
      RaisePropertyChanged(nameof(cryNo));
    }
  }

  /// <summary>
  /// Starting from an empty string rather than null means HasPassword is false for a new instance.
  /// </summary>
  string _pwd = "";
  /// <summary>
  /// 会员密码
  /// </summary>
  public string pwd
  {
    get { return _pwd; }
    set
    {
      if (string.Equals(_pwd, value, StringComparison.Ordinal))
        return;
      _pwd = value;
      // HasPassword counts the value "0" as no password, so it is notified on every change of pwd,
      // including a change to or from "0".
      RaisePropertyChanged(nameof(HasPassword));
      RaisePropertyChanged(nameof(pwd));
    }
  }

  /// <summary>
  /// 会员密码是否已经被设置
  /// </summary>
  public bool HasPassword => pwd.IsNotNullAndEmpty() && pwd != "0";

  /// <summary>
  /// 门店
  /// </summary>
  string _storeName;
  public string storeName
  {
    get { return _storeName; }
    set
    {
      if (string.Equals(_storeName, value, StringComparison.Ordinal))
        return;
      _storeName = value;
      RaisePropertyChanged(nameof(storeName));
    }
  }
  /// <summary>
  /// 会员的实体卡号
  /// </summary>
  /// 
  string _cardNo;
  public string cardNo
  {
    get { return _cardNo; }
    set
    {
      if (string.Equals(_cardNo, value, StringComparison.Ordinal))
        return;
      _cardNo = value;
      RaisePropertyChanged(nameof(cardNo));
    }
  }
  /// <summary>
  /// 消费限额
  /// </summary>
  decimal _accountLimit;
  public decimal accountLimit
  {
    get { return _accountLimit; }
    set
    {
      if (decimal.Equals(_accountLimit, value))
        return;
      _accountLimit = value;
      RaisePropertyChanged(nameof(accountLimit));
    }
  }

  /// <summary>
  /// 会员的总储值金额，这个金额不包含类似活动中赠送的金额
  /// </summary>
  decimal _balanceAmount;
  /// <summary>
  /// totalBalanceAmount adds giftAmount to this value, so display code can read that sum rather
  /// than this partial amount.
  /// </summary>
  [Obsolete("这个金额不含赠送的金额，因此可能会导致会员余额显示不正确")]
  public decimal balanceAmount
  {
    get { return _balanceAmount; }
    set
    {
      if (decimal.Equals(_balanceAmount, value))
        return;
      _balanceAmount = value;
      RaisePropertyChanged(nameof(totalBalanceAmount));
      RaisePropertyChanged(nameof(balanceAmount));
    }
  }

  //会员赠送金额
  decimal _giftAmount;
  public decimal giftAmount
  {
    get { return _giftAmount; }
    set
    {
      if (decimal.Equals(_giftAmount, value))
        return;
      _giftAmount = value;
      // Both parts of totalBalanceAmount notify it; for example balanceAmount 100 and giftAmount
      // 20 give 120.
      RaisePropertyChanged(nameof(totalBalanceAmount));
      RaisePropertyChanged(nameof(giftAmount));
    }

  }

  /// <summary>
  /// 会员余额
  /// </summary>
  public decimal totalBalanceAmount => balanceAmount + giftAmount;

  /// <summary>
  /// 会员余额
  /// </summary>
  decimal _totalAmount;
  /// <summary>
  /// Stored as given; it is not tied to totalBalanceAmount or to either of its parts.
  /// </summary>
  public decimal totalAmount
  {
    get { return _totalAmount; }
    set
    {
      if (decimal.Equals(_totalAmount, value))
        return;
      _totalAmount = value;
      RaisePropertyChanged(nameof(totalAmount));
    }
  }

  /// <summary>
  /// 会员积分
  /// </summary>
  decimal _point;
  /// <summary>
  /// 会员积分
  /// <para>带小数</para>
  /// </summary>
  public decimal point
  {
    get { return _point; }
    set
    {
      if (decimal.Equals(_point, value))
        return;

      _point = value;
      // totalPoint is point plus giftPoint passed through ScaleByDigits(0) and ToIntEx, so its int
      // result is recomputed whenever either part changes.
      RaisePropertyChanged(nameof(totalPoint));
      RaisePropertyChanged(nameof(point));
    }
  }

  /// <summary>
  /// 赠送积分
  /// </summary>
  decimal _giftPoint;
  /// <summary>
  /// 赠送积分
  /// <para>带小数</para>
  /// </summary>
  public decimal giftPoint
  {
    get { return _giftPoint; }
    set
    {
      if (decimal.Equals(_giftPoint, value))
        return;
      _giftPoint = value;
      RaisePropertyChanged(nameof(totalPoint));
      RaisePropertyChanged(nameof(giftPoint));
    }
  }

  /// <summary>
  /// 总积分
  /// </summary>
  public int totalPoint => (point + giftPoint).ScaleByDigits(0).ToIntEx();

  /// <summary>
  /// 可用积分
  /// </summary>
  decimal _podecimal;
  /// <summary>
  /// The available-point values here and below are only stored; none of them is computed from point
  /// or giftPoint.
  /// </summary>
  public decimal podecimal
  {
    get { return _podecimal; }
    set
    {
      if (decimal.Equals(_podecimal, value))
        return;

      _podecimal = value;
      RaisePropertyChanged(nameof(podecimal));
    }
  }

  /// <summary>
  /// 其它可用积分
  /// </summary>
  decimal _otherPodecimal;
  public decimal otherPodecimal
  {
    get { return _otherPodecimal; }
    set
    {
      if (decimal.Equals(_otherPodecimal, value))
        return;

      _otherPodecimal = value;
      RaisePropertyChanged(nameof(otherPodecimal));
    }
  }
  /// <summary>
  /// 赠送积分可用积分
  /// </summary>
  decimal _giftPodecimal;
  public decimal giftPodecimal
  {
    get { return _giftPodecimal; }
    set
    {
      if (decimal.Equals(_giftPodecimal, value))
        return;

      _giftPodecimal = value;
      RaisePropertyChanged(nameof(giftPodecimal));
    }
  }

  /// <summary>
  /// 可用总积分
  /// </summary>
  decimal _totalPodecimal;
  /// <summary>
  /// totalPodecimal is not kept in step with podecimal, otherPodecimal or giftPodecimal; each must
  /// be assigned on its own.
  /// </summary>
  public decimal totalPodecimal
  {
    get { return _totalPodecimal; }
    set
    {
      if (decimal.Equals(_totalPodecimal, value))
        return;

      _totalPodecimal = value;
      RaisePropertyChanged(nameof(totalPodecimal));
    }
  }

  string _recordDate;
  public string recordDate
  {
    get { return _recordDate; }
    set
    {
      if (string.Equals(_recordDate, value, StringComparison.Ordinal))
        return;

      _recordDate = value;
      RaisePropertyChanged(nameof(recordDate));
    }
  }

  /// <summary>
  /// 门店类型，0门店或商超 1品牌官网 3微商
  /// </summary>
  int _siteType;
  public int siteType
  {
    get { return _siteType; }
    set
    {
      if (_siteType == value)
        return;
      _siteType = value;
      RaisePropertyChanged(nameof(siteType));
    }
  }

  string _birthdayYear;
  /// <summary>
  /// 出生年月
  /// </summary>
  public string birthdayYear
  {
    get { return _birthdayYear; }
    set
    {
      if (string.Equals(_birthdayYear, value, StringComparison.Ordinal))
        return;

      _birthdayYear = value;
      // The year value itself is only tested for being the empty string; strBirthday is always
      // built from birthday, which therefore has to be assigned first.
      RaisePropertyChanged(nameof(birthdayYear));
      // An empty year keeps only the month and day, taken as characters 5 to 9 of birthday:
      // "1990-03-15" gives "03-15". A shorter birthday is parsed as a date instead.
      if (value == "")
      {
        if (birthday != null && birthday.Length >= 10)
          strBirthday = birthday.Substring(5, 5);
        else if (DateTime.TryParse(birthday, out var shortBirthday))
          strBirthday = shortBirthday.ToString("MM-dd");
      }
      else
      {
        // Any other value, null included, takes this branch and formats the full date as
        // yyyy-MM-dd.
        DateTime dt = CommonMethods.StringToDateTime(birthday);
        strBirthday = dt.ToString("yyyy-MM-dd");
      }
    }
  }

  string _strBirthday;
  /// <summary>
  /// 出生年月
  /// </summary>
  public string strBirthday
  {
    get { return _strBirthday; }
    set
    {
      if (string.Equals(_strBirthday, value, StringComparison.Ordinal))
        return;

      _strBirthday = value;
      RaisePropertyChanged(nameof(strBirthday));


    }
  }

  List<MemberAddressVosItem> _memberAddressVos;
  public List<MemberAddressVosItem> memberAddressVos
  {
    get { return _memberAddressVos; }
    set
    {
      // object.Equals on lists compares references, so assigning a new list with the same items
      // still notifies, while adding to or removing from the current list raises nothing.
      if (object.Equals(_memberAddressVos, value))
        return;
      _memberAddressVos = value;
      RaisePropertyChanged(nameof(memberAddressVos));
    }
  }

  bool _orderFreshman = false;
  /// <summary>
  /// 是否可以参与优惠力度较大的会员专属优惠券的活动：true-可以参与，false-不可以参与
  /// </summary>
  public bool orderFreshman
  {
    get { return _orderFreshman; }
    set
    {
      if (_orderFreshman == value)
        return;
      _orderFreshman = value;
      RaisePropertyChanged(nameof(orderFreshman));
    }
  }

  string _mname;
  public string mname
  {
    get { return _mname; }
    set
    {
      if (string.Equals(_mname, value, StringComparison.Ordinal))
        return;

      _mname = value;
      RaisePropertyChanged(nameof(mname));
    }
  }

  string _mstatus;
  public string mstatus
  {
    get { return _mstatus; }
    set
    {
      if (string.Equals(_mstatus, value, StringComparison.Ordinal))
        return;

      _mstatus = value;
      RaisePropertyChanged(nameof(mstatus));
    }
  }

  decimal _addpoint;
  public decimal addpoint
  {
    get { return _addpoint; }
    set
    {
      if (decimal.Equals(_addpoint, value))
        return;
      _addpoint = value;
      RaisePropertyChanged(nameof(addpoint));
    }
  }
  string _memo;
  public string memo
  {
    get { return _memo; }
    set
    {
      if (string.Equals(_memo, value, StringComparison.Ordinal))
        return;

      _memo = value;
      RaisePropertyChanged(nameof(memo));
    }
  }
  string _email;
  public string email
  {
    get { return _email; }
    set
    {
      if (string.Equals(_email, value, StringComparison.Ordinal))
        return;

      _email = value;
      RaisePropertyChanged(nameof(email));
    }
  }
  string _weChat;
  public string weChat
  {
    get { return _weChat; }
    set
    {
      if (string.Equals(_weChat, value, StringComparison.Ordinal))
        return;

      _weChat = value;
      RaisePropertyChanged(nameof(weChat));
    }
  }

  /// <summary>
  /// Counts calendar days from the creation date up to and including today, at least 1: created
  /// today gives 1, created three days ago gives 4, and a future date still gives 1; a missing or
  /// unparseable createDate gives 0.
  /// </summary>
  public long meetingAge
  {
    get
    {
      bool succeed = TryGetCreateTime(out var createTime);

      return succeed
          ? Math.Max((DateTime.Today.AddDays(1) - createTime.Date).Days, 1)
          : 0;
    }
  }

  private bool TryGetCreateTime(out DateTime createTime)
  {
    // An out parameter must be assigned before the method returns, and the short-circuit below can
    // return without calling TryParse.
    createTime = DateTime.Now;

    // DateTime.TryParse uses the current culture; on failure it sets createTime to
    // DateTime.MinValue, but the false result makes meetingAge return 0 instead of using it.
    return createDate.IsNotNullAndEmpty()
        && DateTime.TryParse(createDate, out createTime);
  }


  /// <summary>
  /// 从接口上获得到的卡介质"1":IC卡，"2":磁条卡, "3":条码卡，如果有则更新 界面的变量 cardMediaName
  /// </summary>
  string _cardMedia;
  public string cardMedia
  {
    get { return _cardMedia; }
    set
    {
      if (string.Equals(_cardMedia, value, StringComparison.Ordinal))
        return;

      _cardMedia = value;
      RaisePropertyChanged(nameof(cardMedia));
      // Only "1", "2" and "3" are mapped; any other value, including null, leaves cardMediaName as
      // it was.
      if (value == "1")
      {
        cardMediaName = "IC卡";
      }
      else if (value == "2")
      {
        cardMediaName = "磁条卡";
      }
      else if (value == "3")
      {
        cardMediaName = "条码卡";
      }
    }
  }

  string _cardMediaName;
  public string cardMediaName
  {
    get { return _cardMediaName; }
    set
    {
      if (string.Equals(_cardMediaName, value, StringComparison.Ordinal))
        return;
      _cardMediaName = value;
      RaisePropertyChanged(nameof(cardMediaName));
    }
  }

  /// <summary>
  /// 从接口上得到的储值规则
  /// </summary>
  List<MemberRechargeRuleVosItem> _memberRechargeRuleVos;
  public List<MemberRechargeRuleVosItem> memberRechargeRuleVos
  {
    get { return _memberRechargeRuleVos; }
    set
    {
      if (object.Equals(_memberRechargeRuleVos, value))
        return;
      _memberRechargeRuleVos = value;
      RaisePropertyChanged(nameof(memberRechargeRuleVos));
    }
  }
  /// <summary>
  /// 看来系统是不记录 HasIdentifiedByMedia 这个变量的状态的
  /// 所以转而使用 系统的内存变量来控制
  /// </summary>
  bool _hasIdentifiedByMedia;
  /// <summary>
  /// Plain flag with no link to cardMedia or cardNo; it changes only when assigned.
  /// </summary>
  public bool HasIdentifiedByMedia
  {
    get { return _hasIdentifiedByMedia; }
    set
    {
      if (_hasIdentifiedByMedia == value)
        return;
      _hasIdentifiedByMedia = value;
      RaisePropertyChanged(nameof(HasIdentifiedByMedia));
    }
  }

  bool _isFixedCycleBuySpecialProduct;
  /// <summary>
  /// 是否可以购买特定商品
  /// </summary>
  public bool isFixedCycleBuySpecialProduct
  {
    get { return _isFixedCycleBuySpecialProduct; }
    set
    {
      if (_isFixedCycleBuySpecialProduct == value)
        return;
      _isFixedCycleBuySpecialProduct = value;
      RaisePropertyChanged(nameof(isFixedCycleBuySpecialProduct));
    }
  }

  int _fixedCycleBuySpecialProductType;
  /// <summary>
  /// 购买特定商品类型
  /// </summary>
  public int fixedCycleBuySpecialProductType
  {
    get { return _fixedCycleBuySpecialProductType; }
    set
    {
      if (_fixedCycleBuySpecialProductType == value)
        return;

      _fixedCycleBuySpecialProductType = value;
      RaisePropertyChanged(nameof(fixedCycleBuySpecialProductType));
    }
  }
}

/// <summary>
/// Unlike QueryMemberModel, these properties raise no notifications; the setters below only keep
/// their display strings in step.
/// </summary>
public class MemberRechargeRuleDetailVosItem
{
  public int couponId { get; set; }
  public string couponName { get; set; }
  public string createDate { get; set; }
  public string createUser { get; set; }
  public int id { get; set; }
  public int masterId { get; set; }
  public string memo { get; set; }
  public string modifyDate { get; set; }
  public string modifyUser { get; set; }
  public int tenantId { get; set; }
  public int couponMode { get; set; }
  decimal _faceAmount;
  public decimal faceAmount
  {
    get { return _faceAmount; }
    set
    {
      _faceAmount = value;
      decimal decValue = value;
      // couponMode is read when faceAmount is assigned; if faceAmount arrives first, couponMode
      // still holds its default of 0 and the amount is shown as money.
      if (couponMode == 0)
      {
        // Formatting with N and parsing back keeps the number with the culture's decimal digits;
        // with comma grouping and two decimals, 1234.5 becomes "1,234.50", parses to 1234.50 and
        // displays after the currency symbol as 1234.50.
        decValue = decimal.Parse(string.Format("{0:N}", decValue));
        strFaceAmount = $"{Strings.LocalCurrencySymbol}{decValue}";
      }
      else
      {
        // Any nonzero mode is shown as a discount: the value is divided by 10 and kept to at most
        // two decimals, so 85 gives "8.5折" and 88.88 gives "8.89折".
        decValue = decimal.Parse((value / 10).ToString("0.##"));
        strFaceAmount = $"{decValue}折";
      }
    }
  }

  public string strFaceAmount { get; set; }
  int _perPersonQty;
  public int perPersonQty
  {
    get { return _perPersonQty; }
    set
    {
      _perPersonQty = value;
      // Rebuilt on every assignment, even of the same value; 3 gives "3张".
      strPerPersonQtyoperty = $"{value}张";
    }
  }

  public string strPerPersonQtyoperty { get; set; }

}
