/*
 * Hosts the register/login tab strip and swaps the view shown in MemberTabRegion between login,
 * phone registration and QR-code registration. OnNavigatedTo reads the "Type",
 * "ConfirmButtonContent" and "shopcartExistsProduct" parameters to pick the starting tab and the
 * login button text, then calls OnSwitchTabMethod. The login view gets two callbacks, one storing
 * a phone in MemberPhone and one switching tabs. Through them it can hand a phone to the phone
 * tab, which receives it once. SetSelectedTab keeps ViewMode and the three Is* flags consistent.
 */
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cashier.Common.Event;
using Cashier.Common;
using Infrastructure.Enums;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Member.Main.Enums;
using Prism.Common;
using Shared.Language;
using Shared.Language.Helper;
using Member.Share.Servers;
using Member.Main.Extensions;

namespace Member.Main.ViewModels.RegisterLogin;

public class RegisterMemberTabViewModel : MemberBaseViewModel, INavigationAware
{
    #region Ctor
    public RegisterMemberTabViewModel(IRegionManager regionManager, IEventAggregator ea, Member.Share.Servers.INavRegionManager navRegionManager)
    {
        _regionManager = regionManager;
        _ea = ea;
        _navRegionManager = navRegionManager;
    }
    #endregion
    
    #region Properties
    private readonly IRegionManager _regionManager;
    private readonly IEventAggregator _ea;
    private readonly INavRegionManager _navRegionManager;
    /// <summary>
    /// Login is the default tab whenever no "Type" parameter selects another.
    /// </summary>
    private RegisterMemberViewMode viewMode = RegisterMemberViewMode.LoginMember;
    private bool isLoginMember;
    private bool isScanQrCode = false;
    private bool isPhone = false;
    /// <summary>
    /// Initial button text; the navigation parameters in OnNavigatedTo can replace it before it is
    /// passed to the login view.
    /// </summary>
    private string confirmButtonContent = LocalizationHelper.GetString("Common_Confirm");


    /// <summary>
    /// 0 会员管理新增 1 收银完成后智能新增
    /// </summary>
    private bool isInsertMember = false;
    /// <summary>
    /// Filled by the login view's MemberPhoneAction callback and forwarded once to the phone
    /// registration tab.
    /// </summary>
    private string MemberPhone { get; set; }

    /// <summary>
    /// 当前显示视图
    /// </summary>
    public RegisterMemberViewMode ViewMode { get => viewMode; set => SetProperty(ref viewMode, value); }
    /// <summary>
    /// 是否显示登录视图
    /// </summary>
    public bool IsLoginMember { get => isLoginMember; set => SetProperty(ref isLoginMember, value); }
    /// <summary>
    /// 是否显示扫码注册视图
    /// </summary>
    public bool IsScanQrCode { get => isScanQrCode; set => SetProperty(ref isScanQrCode, value); }
    /// <summary>
    /// 是否显示手机号注册视图
    /// </summary>
    public bool IsPhone { get => isPhone; set => SetProperty(ref isPhone, value); }
    /// <summary>
    /// 是否会员管理界面注册
    /// </summary>
    public bool IsInsertMember { get => isInsertMember; set => SetProperty(ref isInsertMember, value); }
    #endregion
    #region Command

    /// <summary>
    /// 关闭
    /// </summary>
    private DelegateCommand closeCmd;
    public ICommand CloseCmd => closeCmd ?? (closeCmd = new DelegateCommand(OnCloseMethod));
    /// <summary>
    /// 切换选项卡
    /// </summary>
    private DelegateCommand<RegisterMemberViewMode?>? switchTabCommand;
    public ICommand SwitchTabCommand => switchTabCommand ?? (switchTabCommand = new DelegateCommand<RegisterMemberViewMode?>(OnSwitchTabMethod));
    #endregion
    #region INavigationAware
    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        return true;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
        IsInsertMember = false;
        // Leaving while the QR-code tab is shown sends the customer-facing screen a MemberReg
        // message with the payload false and null.
        if (ViewMode == RegisterMemberViewMode.ScanQrCode)
        {
            _ea.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.MemberReg, new object[] { false, null }));
        }
    }

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        // Both values are reset on every navigation, so nothing carries over from the previous
        // opening.
        IsInsertMember = false;
        MemberPhone = "";
        if (navigationContext.Parameters.ContainsKey("Type"))
        {
            var type = navigationContext.Parameters.GetValue<string>("Type");
            // Only the exact string "InsertMember" enables insert mode and opens the phone tab;
            // any other Type opens the login tab.
            IsInsertMember = type == "InsertMember";
            ViewMode = IsInsertMember ? RegisterMemberViewMode.Phone : RegisterMemberViewMode.LoginMember;
        }
        else
        {
            ViewMode = RegisterMemberViewMode.LoginMember;
        }

        if (navigationContext.Parameters.ContainsKey("ConfirmButtonContent"))
        {
            confirmButtonContent = navigationContext.Parameters.GetValue<string>("ConfirmButtonContent");
        }

        // Checked after ConfirmButtonContent, so when present it overrides that parameter. The
        // two-line VipLogin/AndPay text is used only when the cart has products and
        // GlobalData.IsOpenVipLoginAndPay is on; otherwise the text is Common_Confirm.
        if (navigationContext.Parameters.ContainsKey("shopcartExistsProduct"))
        {
            if (navigationContext.Parameters.GetValue<bool>("shopcartExistsProduct") && GlobalData.IsOpenVipLoginAndPay)
            {
                confirmButtonContent = Shared.Language.Strings.Strings.VipLogin + "\r\n" + Shared.Language.Strings.Strings.AndPay;
            }
            else
            {
                confirmButtonContent = Shared.Language.Strings.Strings.Common_Confirm;
            }
        }
        OnSwitchTabMethod(ViewMode);
    }
    #endregion
    #region MyRegion

    private void OnCloseMethod()
    {
        _ea.GetEvent<CloseMaskEvent>().Publish(RegionNames.MaskHost);
    }

    private void OnSwitchTabMethod(RegisterMemberViewMode? viewMode)
    {
        // A null mode is treated as the login tab.
        if (viewMode == null || viewMode == RegisterMemberViewMode.LoginMember)
        {
            Action<string> memberPhoneActionMethod = phone => { MemberPhone = phone; };
            Action<RegisterMemberViewMode> switchTabActionMethod = mode => SetSelectedTab(mode);


            NavigationParameters tabRegionParam = new NavigationParameters();
            tabRegionParam.Add("ConfirmButtonContent", confirmButtonContent);
            // The callbacks let the login view pass a phone back into MemberPhone and switch tabs
            // through SetSelectedTab.
            tabRegionParam.Add("MemberPhoneAction", memberPhoneActionMethod);
            tabRegionParam.Add("SwitchTabAction", switchTabActionMethod);
            _regionManager.RequestNavigate(global::Member.Share.Helper.MemberRegionManager.MemberTabRegion, ViewNames.LoginMemberView, tabRegionParam);
        }
        else if (viewMode == RegisterMemberViewMode.Phone)
        {
            NavigationParameters tabRegionParam = new NavigationParameters();
            tabRegionParam.Add("IsInsertMember", IsInsertMember);
            tabRegionParam.Add("MemberPhone", MemberPhone);
            // Cleared right after being added, so a stored phone pre-fills the phone tab only
            // once.
            MemberPhone = "";
            _regionManager.RequestNavigate(global::Member.Share.Helper.MemberRegionManager.MemberTabRegion, ViewNames.PhoneRegisterMemberView, tabRegionParam);

        }
        else if (viewMode == RegisterMemberViewMode.ScanQrCode)
        {
            NavigationParameters tabRegionParam = new NavigationParameters();
            _regionManager.RequestNavigate(global::Member.Share.Helper.MemberRegionManager.MemberTabRegion, ViewNames.ScanQrCodeRegisterMemberView, tabRegionParam);
        }


        // The tab flags are updated from the requested mode, with null mapped to LoginMember,
        // matching the branch that handled it.
        SetSelectedTab(viewMode ?? RegisterMemberViewMode.LoginMember);
    }
    /// <summary>
    /// For each of the three modes exactly one of IsLoginMember, IsPhone and IsScanQrCode ends up
    /// true.
    /// </summary>
    private void SetSelectedTab(RegisterMemberViewMode selectedViewMode)
    {
        ViewMode = selectedViewMode;
        IsLoginMember = selectedViewMode == RegisterMemberViewMode.LoginMember;
        IsPhone = selectedViewMode == RegisterMemberViewMode.Phone;
        IsScanQrCode = selectedViewMode == RegisterMemberViewMode.ScanQrCode;
    }
    #endregion

}
