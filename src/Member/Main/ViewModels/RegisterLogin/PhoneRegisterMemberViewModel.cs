/*
 * Registers a new member from a phone number, then makes that member the current one and closes
 * the mask. The user enters name, phone, sex, birthday, level, physical card number and remark.
 * MemberService.RegisterMember creates the member, MemberManager.SetMember loads it, and
 * MemberLoginSuccess publishes events before closing the mask. LoadCmdMthod fetches the level list
 * and the SMS balance. OnNavigatedTo resets the form and reads an optional phone and
 * IsInsertMember. It also subscribes to RefreshSmsCountEvent, which OnNavigatedFrom removes. The
 * _init flag stays true during OnNavigatedTo, so seeding IsSendSms there does not publish
 * SaveIsSMSAlertEvent.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Toast;
using Cashier.UIPro.Controls;
using Mapster;
using Member.Main.Models;
using Member.Main.Services;
using Member.Main.Views.RegisterLogin;
using Member.Share;
using Member.Share.Event;
using Member.Share.Helper;
using Member.Share.Models;
using Member.Share.Models.Dto;
using Member.Share.Servers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Commands;
using Prism.Common;
using Prism.Events;
using Prism.Regions;
using Shared.Language;
using Shared.Language.Helper;
using Shared.Language.Strings;
using Shared.Util;
using Infrastructure.Enums;

namespace Member.Main.ViewModels.RegisterLogin;

public class PhoneRegisterMemberViewModel : MemberBaseViewModel, INavigationAware
{
    #region Ctor
    public PhoneRegisterMemberViewModel(IRegionManager regionManager, MemberService memberService, IEventAggregator eventAggregator,
        INavRegionManager navRegionManager)
    {
        _regionManager = regionManager;
        _memberService = memberService;
        _eventAggregator = eventAggregator;
        _navRegionManager = navRegionManager;
        // Resetting here means the bound text properties start as empty strings rather than null
        // before the first navigation.
        Clear();
    }

    private void Clear()
    {
        MemberName = string.Empty;
        MemberPhone = string.Empty;
        MemberBirthday = string.Empty;
        // Sex is reset to the string "1" rather than empty, so every registration request carries
        // a sex value unless the user changes it.
        Sex = "1";
        PhysicalCardNo = "";
        Remark = string.Empty;
    }
    #endregion

    #region Properties
    private readonly IRegionManager _regionManager;
    private readonly MemberService _memberService;
    private readonly IEventAggregator _eventAggregator;
    private readonly INavRegionManager _navRegionManager;

    public IRegionManager TRegionManager => _regionManager;
    /// <summary>
    /// True only while OnNavigatedTo runs; it keeps the IsSendSms setter from publishing during
    /// programmatic seeding.
    /// </summary>
    private bool _init = false;
    private string _memberPhone;
    private string _memberName;
    private string _sex;
    private string _memberBirthday;
    private string _remark;
    private bool _isShowRecharge;
    private ObservableCollection<CyEnumItem> _memberAllLevelList;
    private CyEnumItem selectedLevel;
    private string physicalCardNo;
    /// <summary>
    /// Starting brush for the SMS count; GetQuerySmsCount replaces it with the value returned by
    /// the service.
    /// </summary>
    private System.Windows.Media.Brush _smsNumForeground = new SolidColorBrush((Color)(System.Windows.Media.ColorConverter.ConvertFromString("#666666"))); // 发送次数前景色    

    public string MemberPhone { get => _memberPhone; set => SetProperty(ref _memberPhone, value); }
    public string MemberName { get => _memberName; set => SetProperty(ref _memberName, value); }
    public string Sex { get => _sex; set => SetProperty(ref _sex, value); }
    public string MemberBirthday { get => _memberBirthday; set => SetProperty(ref _memberBirthday, value); }
    public string Remark { get => _remark; set => SetProperty(ref _remark, value); }
    public bool IsShowRecharge { get => _isShowRecharge; set => SetProperty(ref _isShowRecharge, value); }
    public ObservableCollection<CyEnumItem> MemberAllLevelList { get => _memberAllLevelList; set => SetProperty(ref _memberAllLevelList, value); }
    public CyEnumItem SelectedLevel
    {
        get { return selectedLevel; }
        set { SetProperty(ref selectedLevel, value); }
    }
    public string PhysicalCardNo
    {
        get { return physicalCardNo; }
        set { this.SetProperty(ref physicalCardNo, value); }
    }

    private bool _isSendSms;
    public bool IsSendSms
    {
        get { return _isSendSms; }
        set
        {
            // The SetProperty result is ignored, so outside initialisation the event is published
            // on every assignment, even when the value is unchanged.
            SetProperty(ref _isSendSms, value);
            if (!_init)
            {
                OnIsSendSmsChange();
            }
        }
    }
    public System.Windows.Media.Brush SmsNumForeground
    {
        get => _smsNumForeground;
        set { SetProperty(ref _smsNumForeground, value); }
    }

    private int _smsCount;
    public int SmsCount
    {
        get { return _smsCount; }
        set { SetProperty(ref _smsCount, value); }
    }

    private bool _isSHowSms;
    public bool IsSHowSms
    {
        get { return _isSHowSms; }
        set { SetProperty(ref _isSHowSms, value); }
    }

    private string _productSpuCode;
    public string ProductSpuCode
    {
        get { return _productSpuCode; }
        set { SetProperty(ref _productSpuCode, value); }
    }

    private int _buyFlag;

    public int BuyFlag
    {
        get { return _buyFlag; }
        set { SetProperty(ref _buyFlag, value); }
    }

    /// <summary>
    /// 0 会员管理新增 1 收银完成后智能新增
    /// </summary>
    private bool IsInsertMember = false;

    #region Commands

    /// <summary>
    /// 生日点击
    /// </summary>
    private DelegateCommand dateTimeCommand;
    public ICommand DateTimeCommand => dateTimeCommand ?? (dateTimeCommand = new DelegateCommand(OnDateTimeMethod));
    private void OnDateTimeMethod()
    {
        // ComfirmAction is set through the type name before navigating, so the date picker writes
        // the chosen string back into MemberBirthday.
        MemberSelectDateTimeViewModel.ComfirmAction = time =>
        {
            MemberBirthday = time;
        };

        NavigationParameters prames = new NavigationParameters();
        // The current birthday is passed as "selectdatatime" so the picker can open on it.
        prames.Add("selectdatatime",MemberBirthday);
        _regionManager.RequestNavigate(RegionNames.PayResultRegion, "MemberSelectDateTimeView", prames);
    }

    /// <summary>
    /// 取消
    /// </summary>
    private DelegateCommand cancelCommand;
    public ICommand CancelCommand => cancelCommand ?? (cancelCommand = new DelegateCommand(OnCancelMethod));
    private void OnCancelMethod()
    {
        _eventAggregator.GetEvent<CloseMaskEvent>().Publish(RegionNames.MaskHost);
    }
    private DelegateCommand confirmCommand;
    public ICommand ConfirmCommand => confirmCommand ?? (confirmCommand = new DelegateCommand(OnConfirmMethod));
    private void OnConfirmMethod()
    {
        // The returned task is not awaited; Confirm reports its own failures through toasts and
        // the logger.
        Confirm();
    }

    /// <summary>
    /// Registration runs in two steps: create the member on the server, then load it by phone with
    /// SetMember. Only when both succeed are the success events raised and the success toast shown.
    /// </summary>
    private async Task<bool> Confirm()
    {
        try
        {
            if (!await RegisterMember())
            {
                return false;
            }

            // By this point the member already exists on the server, so a failure here shows the
            // registration-failed toast after creation has succeeded.
            if (!await MemberManager.Instance.SetMember(MemberPhone, "AUTO"))
            {
                Toast.Show(LocalizationHelper.GetString("会员注册失败"));
                return false;
            }

            MemberLoginSuccess();

            string tipMsg = Strings.RegisterMemTip18;
            // The SMS note is appended only when both global flags are true; IsShowSendUserText is
            // set from SmsCount > 0 in GetQuerySmsCount.
            if (GlobalData.IsShowSendUserText && GlobalData.IsSendSmsMember)
            {
                tipMsg += ","+Strings.Member_SMSSentCustomer;
            }
            Toast.Show(tipMsg, MessageBoxImage.Information);
        }
        catch (System.Exception ex)
        {

            _logger.Error(ex, "注册会员异常");
            Toast.Show(LocalizationHelper.GetString("注册会员异常"));
        }

        return true;
    }

    private async Task<bool> RegisterMember()
    {
        // The phone is validated before any request is built; an invalid number shows
        // RegisterMemTip11 and stops registration.
        if (ValidatorHelper.IsMobile(MemberPhone) == false)
        {
            Toast.Show(LocalizationHelper.GetString("RegisterMemTip11"));
            return false;
        }
        ReqMemberCreate memberInfo = new ReqMemberCreate();
        memberInfo.Phone = MemberPhone;
        // When no name is entered, the nickname becomes the localized word for member plus the
        // last four characters of the phone. For example, phone 13800001234 gives that word
        // followed by 1234.
        memberInfo.NickName = (!string.IsNullOrEmpty(MemberName)) ? MemberName : LocalizationHelper.GetString("会员") + MemberPhone.Substring(MemberPhone.Length - 4);
        memberInfo.Sex = Sex;
        // An empty birthday leaves the request's Birthday untouched instead of sending an empty
        // string.
        if (!string.IsNullOrEmpty(MemberBirthday))
        {
            memberInfo.Birthday = MemberBirthday;
        }
        if (SelectedLevel != null)
        {
            // The level is sent as the text of CyEnumItem.Index, which InitEnumData filled from
            // LevelEnumDto.Level.
            memberInfo.Level = SelectedLevel.Index.ToString();
        }
        memberInfo.PhysicalCardNo = PhysicalCardNo;
        memberInfo.Remark = Remark;
        memberInfo.SendSmsFlag = IsSendSms.ToBoolInt();

        var response = await _memberService.RegisterMember(memberInfo);
        // A null response, Success false or null Data all count as failure. The toast shows the
        // server message, or "未知错误" when there is none.
        if (response == null || !response.Success || response.Data == null)
        {
            string exMessage = response?.Message ?? "未知错误";
            _logger.Warn("注册会员失败：" + exMessage);
            Toast.Show(exMessage);
            return false;
        }

        return true;
    }

    private void MemberLoginSuccess()
    {
        // The member page is refreshed only outside the insert flow, but the cashier page is
        // always notified. OnCancelMethod then closes MaskHost.
        if (!IsInsertMember)
        {
            //会员页面赋值
            _eventAggregator.GetEvent<OnMemberChangeEvent>().Publish();
        }
        //给收银开单页面赋值
        _eventAggregator.GetEvent<OnMemberRegisterSuccessEvent>().Publish();
        OnCancelMethod();
    }

    /// <summary>
    /// 开通会员
    /// </summary>
    private DelegateCommand memberRechargeCmd;
    public ICommand MemberRechargeCmd => memberRechargeCmd ?? (memberRechargeCmd = new DelegateCommand(OnMemberRechargeMethod));
    private void OnMemberRechargeMethod()
    {
        if (PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.MemberRegistrationAddedView, isThrowEx: true) == false)
        {
            return;
        }
        MemberRecharge();
    }

    private async Task<bool> MemberRecharge()
    {
        try
        {
            // The permission check is repeated here, after the same check in
            // OnMemberRechargeMethod.
            if (PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.MemberRegistrationAddedView, isThrowEx: true) == false)
            {
                return false;
            }

            if (!await RegisterMember())
            {
                return false;
            }

            if (!await MemberManager.Instance.SetMember(MemberPhone, "AUTO"))
            {
                Toast.Show(LocalizationHelper.GetString("会员注册失败"));
                return false;
            }

            MemberLoginSuccess();
            string tipMsg = Strings.RegisterMemTip18;
            if (GlobalData.IsShowSendUserText && GlobalData.IsSendSmsMember)
            {
                tipMsg += "," + Strings.Member_SMSSentCustomer;
            }
            Toast.Show(tipMsg, MessageBoxImage.Information);

            // After the success events have closed MaskHost, the recharge view opens in
            // NotClose_MaskHost with the new member's phone.
            NavigationParameters param = new NavigationParameters();
            param.Add("MemberPhone", MemberPhone);
            _regionManager.RequestNavigate(RegionNames.NotClose_MaskHost, "MemberRechargeView", param);
        }
        catch (System.Exception ex)
        {

            _logger.Error(ex, "注册会员异常");
            Toast.Show(LocalizationHelper.GetString("注册会员异常"));
        }

        return true;
    }


    /// <summary>
    /// 会员卡号读卡
    /// </summary>
    private DelegateCommand readCardCmd;
    public ICommand ReadCardCmd => readCardCmd ?? (readCardCmd = new DelegateCommand(OnReadCardMethod));
    private void OnReadCardMethod()
    {
        // Looks up the active PhoneRegisterMemberView in MemberTabRegion and moves focus to its
        // card number box, so the next input fills PhysicalCardNo.
        var registerMemberView = _regionManager.Regions[MemberRegionManager.MemberTabRegion].ActiveViews.OfType<PhoneRegisterMemberView>().FirstOrDefault();
        registerMemberView.PhysicalCardNo.Focus();
    }
    private DelegateCommand buyCommand;
    /// <summary>
    /// 购买会员服务
    /// </summary>
    public ICommand BuyCommand => buyCommand ?? (buyCommand = new DelegateCommand(OnBuyMethod));
    private void OnBuyMethod()
    {
        NavigationParameters param = new NavigationParameters();
        // IsRefreshSmsCount and CloseRegion are handed to BuyServiceView. This view reloads its
        // SMS balance whenever RefreshSmsCountEvent fires while it is navigated to.
        param.Add("productSpuCode", ProductSpuCode);
        param.Add("CloseRegion", RegionNames.PayResultRegion);
        param.Add("IsRefreshSmsCount", true);
        _regionManager.RequestNavigate(RegionNames.PayResultRegion, ViewNames.BuyServiceView, param);
    }

    #endregion

    #endregion

    #region enum

    /// <summary>
    /// Fills MemberAllLevelList from the service and selects its first entry as the default level.
    /// </summary>
    private async Task InitEnumData()
    {
        try
        {
            var result = await _memberService.GetLevel();
            // On a failed or empty response the existing list is kept and only a warning is
            // logged.
            if (result == null || !result.Success || result.Data == null)
            {
                _logger.Warn("获取会员等级异常：" + result?.Message);
            }
            else
            {
                // Data holds a JSON array; each LevelEnumDto maps Level to Index and LevelName to
                // Name.
                var list = JsonConvert.DeserializeObject<List<LevelEnumDto>>(result.Data);
                if (list == null || list.Count == 0)
                {
                    _logger.Warn("会员等级为空");
                    MemberAllLevelList = new ObservableCollection<CyEnumItem>();
                }
                else
                {
                    MemberAllLevelList = new ObservableCollection<CyEnumItem>();
                    MemberAllLevelList.AddRange(list.Select(a => new CyEnumItem()
                    {
                        Index = a.Level,
                        Name = a.LevelName
                    }).ToList());
                }
            }
        }
        catch (System.Exception ex)
        {
            _logger.Error(ex, "会员等级查询异常");
            MemberAllLevelList = new ObservableCollection<CyEnumItem>();
        }
        SelectedLevel = MemberAllLevelList.First();
    }
    #endregion

    public override void LoadCmdMthod()
    {
        // The phone box gets focus first. The level and SMS-count loads are then started without
        // awaiting, so they run alongside each other.
        var registerMemberView = _regionManager.Regions[MemberRegionManager.MemberTabRegion].ActiveViews.OfType<PhoneRegisterMemberView>().FirstOrDefault();
        registerMemberView.txtPhone.Focus();
        InitEnumData();
        GetQuerySmsCount();
    }

    /// <summary>
    /// Copies the four SMS fields from the service result. A positive SmsCount turns on
    /// GlobalData.IsShowSendUserText, which decides whether the success toasts mention the customer
    /// SMS.
    /// </summary>
    private async void GetQuerySmsCount()
    {
        var smscountinfo = await _memberService.GetQuerySmsCount();
        SmsCount = smscountinfo.SmsCount;
        SmsNumForeground = smscountinfo.SmsNumForeground;
        ProductSpuCode = smscountinfo.ProductSpuCode;
        BuyFlag = smscountinfo.BuyFlag;
        GlobalData.IsShowSendUserText = SmsCount > 0;
    }

    private void OnIsSendSmsChange()
    {
        //是否发送短信
        _eventAggregator.GetEvent<SaveIsSMSAlertEvent>().Publish(IsSendSms);
    }

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        _init = true;
        // Subscribed for the lifetime of this navigation and removed in OnNavigatedFrom.
        _eventAggregator.GetEvent<RefreshSmsCountEvent>().Subscribe(GetQuerySmsCount);
        if (navigationContext.Parameters.ContainsKey("IsInsertMember"))
        {
            // IsInsertMember stays as set by the previous navigation's OnNavigatedFrom (false)
            // when the parameter is absent.
            IsInsertMember = navigationContext.Parameters.GetValue<bool>("IsInsertMember");
        }

        // Clear runs before MemberPhone is read from the parameters, so a passed phone survives
        // the reset.
        Clear();
        if (navigationContext.Parameters.ContainsKey("MemberPhone"))
        {
            MemberPhone = navigationContext.Parameters.GetValue<string>("MemberPhone");
        }
        IsShowRecharge = true;
        // Seeded while _init is true, so the global preference is shown without republishing it.
        IsSendSms = GlobalData.IsSendSmsMember;
        // The SMS option is hidden only for the AlipayMini app type.
        if (GlobalData.Instance.CurAppType != AppChannelType.AlipayMini)
        {
            IsSHowSms = true;
        }
        else
        {
            IsSHowSms = false;
        }

        _init = false;
    }

    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        // Returning true lets Prism reuse this instance for every navigation to the view.
        return true;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
        _eventAggregator.GetEvent<RefreshSmsCountEvent>().Unsubscribe(GetQuerySmsCount);
        // Reset so that a later navigation without the parameter starts in the member-management
        // flow.
        IsInsertMember = false;
    }
}
