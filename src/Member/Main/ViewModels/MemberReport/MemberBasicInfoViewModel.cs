/*
 * Drives the member detail panel. On navigation it reads the member Id and a level list, then
 * loads the member's details from MemberService. From these it derives age, upgrade threshold,
 * remaining points and a progress percentage, and shows the detail in MemberBasicInfoRegion as
 * MemberBalanceManualView. Level data comes either as a navigation parameter or from InitLevel,
 * whose task is kept in _levelTask and awaited by LoadMemberDetail before the level lookup. Close
 * and refresh events and network reconnects all lead back into that reload path. Commands open
 * card, recharge and trade views behind permission checks; stop, enable, return and loss calls
 * reload the detail on success.
 */
using Cashier.Common;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using Cashier.UIPro.Windows;
using Member.Main.Services;
using Member.Share.Event;
using Member.Share.Models;
using Member.Share.Models.Dto;
using NLog;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Shared.Language.Helper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Member.Main.ViewModels.MemberReport
{
    /// <summary>
    /// IsNavigationTarget returns true, so one instance serves every member opened. MemberId,
    /// LevelEnumDtos and _levelTask therefore carry over from one member to the next until
    /// OnNavigatedTo overwrites them.
    /// </summary>
    public class MemberBasicInfoViewModel : MemberBaseViewModel, INavigationAware
    {
        private readonly MemberService _memberService;
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Holds the member detail last loaded, or an empty object after a failed load or after
        /// navigating away.
        /// </summary>
        private RspQueryMemberDetail _rspQueryMemberDetail;
        /// <summary>
        /// Level list used to look up the current level's threshold text. It stays null until
        /// InitLevel succeeds or a navigation parameter supplies it.
        /// </summary>
        private List<LevelEnumDto> LevelEnumDtos;
        /// <summary>
        /// Starts completed so LoadMemberDetail can await it even when levels came in as a
        /// navigation parameter. OnNavigatedTo replaces it with the running InitLevel task
        /// otherwise.
        /// </summary>
        private Task _levelTask = Task.CompletedTask; // 等级数据加载任务
        private int _thresholdScop; // 距离升级所需要的积分
        private bool _isMaxLevel;// 是否是最高等级
        private int _remainingExperience;// 剩余升级所需要的积分
        private double _progressValue; // 进度值
        private bool _isOpenCardManagement;// 是否显示卡管理弹窗
        private bool _isOpenCardOperation;// 是否显示卡操作弹窗

        /// <summary>
        /// 会员详情
        /// </summary>
        public RspQueryMemberDetail MemberDetail
        {
            get { return _rspQueryMemberDetail; }
            set { SetProperty(ref _rspQueryMemberDetail, value); }
        }
        /// <summary>
        /// 距离升级阈值
        /// </summary>
        public int ThresholdScop
        {
            get { return _thresholdScop; }
            set { SetProperty(ref _thresholdScop, value); }
        }
        /// <summary>
        /// 是否是最高等级
        /// </summary>
        public bool IsMaxLevel
        {
            get { return _isMaxLevel; }
            set { SetProperty(ref _isMaxLevel, value); }
        }
        /// <summary>
        /// 剩余多少积分升级
        /// </summary>
        public int RemainingExperience
        {
            get { return _remainingExperience; }
            set { SetProperty(ref _remainingExperience, value); }
        }
        /// <summary>
        /// 进度值
        /// </summary>
        public double ProgressValue
        {
            get { return _progressValue; }
            set { SetProperty(ref _progressValue, value); }
        }
        /// <summary>
        /// 会员管理打开操作
        /// </summary>
        public bool IsOpenCardManagement
        {
            get { return _isOpenCardManagement; }
            set { SetProperty(ref _isOpenCardManagement, value); }
        }
        /// <summary>
        /// 会员卡操作打开操作
        /// </summary>
        public bool IsOpenCardOperation
        {
            get { return _isOpenCardOperation; }
            set { SetProperty(ref _isOpenCardOperation, value); }
        }
        /// <summary>
        /// 会员信息切换编辑，还是显示模式
        /// </summary>
        public bool IsEdit
        {
            // True while MemberBasicInfoRegion shows MemberBalanceManualView. OnEditMemberMethod
            // sets it false when it swaps in MemberInfoEditView, and every
            // TzMemberBalanceManualView call sets it back to true.
            get { return _isEdit; }
            set { SetProperty(ref _isEdit, value); }
        }
        /// <summary>
        /// 关闭会员详情
        /// </summary>
        public Action action { get; set; }
        /// <summary>
        /// 会员ID
        /// </summary>
        public string MemberId { get; set; }
        /// <summary>
        /// 会员信息切换编辑，还是显示模式
        /// </summary>
        private bool _isEdit = true;

        /// <summary>
        /// Set to true by every OnNavigatedTo; nothing else in this class changes it.
        /// </summary>
        private bool _isShowRecharge;
        /// <summary>
        /// 是否显示储值功能
        /// </summary>
        public bool IsShowRecharge
        {
            get { return _isShowRecharge; }
            set { SetProperty(ref _isShowRecharge, value); }
        }

        /// <summary>
        /// Subscriptions are made once per instance. Both events and a network reconnect lead to
        /// LoadMemberDetail, which returns at once while MemberId is still empty, so signals
        /// arriving before the first navigation do nothing.
        /// </summary>
        public MemberBasicInfoViewModel(MemberService memberService, IRegionManager regionManager, IEventAggregator eventAggregator)
        {
            _memberService = memberService;
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<OnCloseMemberInfoEvent>().Subscribe(() =>
            {
                OnCloseMemberInfo();
            });
            _eventAggregator.GetEvent<OnRefreshMemberInfoEvent>().Subscribe(() =>
            {
                OnRefreshMemberInfo();
            });
            NetworkMonitorManger.Instance.Subscribe(OnConnectStatusCallback);
        }

        /// <summary>
        /// The connectivity argument is not read. A reload happens only when the monitor reports
        /// both network and internet connectivity.
        /// </summary>
        private void OnConnectStatusCallback(NLM_CONNECTIVITY nLM_)
        {
            if (NetworkMonitorManger.Instance.IsConnected && NetworkMonitorManger.Instance.IsConnectedToInternet)
            {
                OnRefreshMemberInfo();
            }
        }

        /// <summary>
        /// LoadMemberDetail is not awaited here; it catches its own exceptions. IsEdit is reset
        /// first because a completed load replaces the edit view with MemberBalanceManualView.
        /// </summary>
        private void OnRefreshMemberInfo()
        {
            IsEdit = true;
            LoadMemberDetail();
        }

        /// <summary>
        /// 关闭会员详情
        /// </summary>
        private void OnCloseMemberInfo()
        {
            // Puts the read-only view back with the detail already held, without calling the
            // service.
            IsEdit = true;
            TzMemberBalanceManualView(MemberDetail);
        }

        /// <summary>
        /// 加载会员详情
        /// </summary>
        /// <returns></returns>
        private async Task LoadMemberDetail()
        {
            // No member selected yet, for example after an event or reconnect that came before
            // navigation, so there is nothing to load.
            if (string.IsNullOrEmpty(MemberId))
            {
                return;
            }
            try
            {
                var result = await _memberService.GetMemberManageDetail(new ReqMemberInfo { Id = MemberId }, false);
                // Any failed or empty reply blanks the panel with an empty detail object rather
                // than leaving the previous member's data on screen.
                if (result is null || result.Success == false || result.Data is null)
                {
                    _logger.Warn("获取会员详情异常：" + result?.Message);
                    MemberDetail = new RspQueryMemberDetail();
                    TzMemberBalanceManualView(MemberDetail);
                    return;
                }
                // Data is a JSON string, deserialized here into the detail model.
                MemberDetail = Newtonsoft.Json.JsonConvert.DeserializeObject<RspQueryMemberDetail>(result.Data);
                // Age is computed locally only when the server left it empty but sent a birthday.
                // Convert.ToDateTime throws on a birthday it cannot parse; the catch below logs
                // it, and the level fields and region view stay as they were.
                if (string.IsNullOrEmpty(MemberDetail.Age) && !string.IsNullOrEmpty(MemberDetail.Birthday))
                {
                    MemberDetail.Age = CalculateAge(Convert.ToDateTime(MemberDetail.Birthday)).ToString();
                    // Age was set on the existing object, which does not go through the
                    // MemberDetail setter. The DeepClone result is assigned back through the
                    // setter.
                    MemberDetail = MemberDetail.DeepClone();
                }
                // Must complete before LevelEnumDtos is read, since InitLevel may still be running
                // from OnNavigatedTo. If InitLevel returned early, LevelEnumDtos keeps its
                // previous value. When that value is null, the Where call below throws into the
                // catch, so threshold, progress and the region view are not updated.
                await _levelTask;
                // A level missing from the list gives null, which GetThreshold turns into 0.
                var thresholdScop = LevelEnumDtos.Where(x => x.Level == MemberDetail.Level).FirstOrDefault()?.ThresholdScop;
                ThresholdScop = GetThreshold(thresholdScop); //  距离升级阈值
                // Example: threshold text "500-1000" gives ThresholdScop 1000. With Experience
                // 300, RemainingExperience is 700 and IsMaxLevel is false, and ProgressValue below
                // is 300 / 1000 * 100 = 30.
                RemainingExperience = ThresholdScop - MemberDetail.Experience; // 剩余升级所需要的积分
                // Zero or negative remaining points count as the top level. This includes the
                // threshold of 0 returned for a missing or unparseable range, whenever Experience
                // is 0 or more.
                if (RemainingExperience <= 0)
                {
                    IsMaxLevel = true;
                }
                else
                {
                    IsMaxLevel = false;
                }
                // This is double division, so a ThresholdScop of 0 yields Infinity, or NaN when
                // Experience is also 0, instead of throwing. The result is a percentage rounded to
                // four decimals.
                ProgressValue = Math.Round((double)MemberDetail.Experience / (double)ThresholdScop * 100, 4);
                // Reached only after a successful load; shows the refreshed detail in the
                // read-only view.
                TzMemberBalanceManualView(MemberDetail);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "加载会员详情时发生异常", ex);
            }
        }

        /// <summary>
        /// 计算出生日期和当前日期的周岁年龄。
        /// </summary>
        /// <param name="birthDate">出生日期</param>
        /// <returns>周岁年龄</returns>
        public int CalculateAge(DateTime birthDate)
        {
            DateTime currentDate = DateTime.Today; // 获取当前日期
            // Example: someone born in June, with today in March of a year 24 years later. The
            // year difference is 24, the 24th birthday still lies after today, so the result is
            // 23. A 29 February birthday becomes 28 February in non-leap years through AddYears.
            int age = currentDate.Year - birthDate.Year; // 计算年份差
            // 如果当前日期在生日之前，说明还未到生日，年龄需要减1
            if (currentDate < birthDate.AddYears(age))
            {
                age--;
            }
            // 确保年龄大于等于0
            return age < 0 ? 0 : age;
        }

        /// <summary>
        /// Turns a level's threshold text into an int. A range such as "500-1000" yields the part
        /// after the first '-', here 1000, and a plain number parses as is. Null, blank, "1000-"
        /// (empty second part) or non-numeric text yield 0. Only parts[1] is read, so "1-2-3" gives
        /// 2.
        /// </summary>
        private int GetThreshold(string thresholdScop)
        {
            if (string.IsNullOrEmpty(thresholdScop))
            {
                return 0;
            }
            string trimmed = thresholdScop.Trim();
            if (string.IsNullOrEmpty(trimmed)) return 0;
            if (trimmed.Contains('-'))
            {
                string[] parts = trimmed.Split('-');
                trimmed = parts[1].Trim();
            }
            if (int.TryParse(trimmed, out int result))
            {
                return result;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Each command below is created on the first read of its property and then reused, so
        /// bindings always get the same instance.
        /// </summary>
        private DelegateCommand closeCmd;
        public ICommand CloseCmd
        {
            get
            {
                if (closeCmd == null)
                    closeCmd = new DelegateCommand(OnCloseMethod);
                return closeCmd;
            }
        }

        private DelegateCommand showMemberStoredInfoViewCmd;
        public ICommand ShowMemberStoredInfoViewCmd
        {
            get
            {
                if (showMemberStoredInfoViewCmd == null)
                    showMemberStoredInfoViewCmd = new DelegateCommand(OnShowMemberStoredInfoViewMethod);
                return showMemberStoredInfoViewCmd;
            }
        }

        private DelegateCommand showMemberScoreInfoViewCmd;
        public ICommand ShowMemberScoreInfoViewCmd
        {
            get
            {
                if (showMemberScoreInfoViewCmd == null)
                    showMemberScoreInfoViewCmd = new DelegateCommand(OnShowMemberScoreInfoViewMethod);
                return showMemberScoreInfoViewCmd;
            }
        }

        private DelegateCommand memberManagementCmd;
        /// <summary>
        /// 会员管理
        /// </summary>
        public ICommand MemberManagementCmd
        {
            get
            {
                if (memberManagementCmd == null)
                    memberManagementCmd = new DelegateCommand(OnMemberManagementMethod);
                return memberManagementCmd;
            }
        }

        private DelegateCommand cardOperationCmd;
        /// <summary>
        /// 会员卡操作
        /// </summary>
        public ICommand CardOperationCmd
        {
            get
            {
                if (cardOperationCmd == null)
                    cardOperationCmd = new DelegateCommand(OnCardOperationMethod);
                return cardOperationCmd;
            }
        }

        /// <summary>
        /// Takes an option string from the view; only "0" is acted on, in CardManagementOperator.
        /// </summary>
        private DelegateCommand<string> cardManagementOperatorCmd;
        /// <summary>
        /// 会员管理操作
        /// </summary>
        public ICommand CardManagementOperatorCmd
        {
            get
            {
                if (cardManagementOperatorCmd == null)
                    cardManagementOperatorCmd = new DelegateCommand<string>(OnCardManagementOperatorMethod);
                return cardManagementOperatorCmd;
            }
        }

        private DelegateCommand editMemberCmd;
        /// <summary>
        /// 编辑会员信息
        /// </summary>
        public ICommand EditMemberCmd
        {
            get
            {
                if (editMemberCmd == null)
                    editMemberCmd = new DelegateCommand(OnEditMemberMethod);
                return editMemberCmd;
            }
        }

        private DelegateCommand memberRechargeCmd;
        /// <summary>
        /// 会员储值
        /// </summary>
        public ICommand MemberRechargeCmd
        {
            get
            {
                if (memberRechargeCmd == null)
                    memberRechargeCmd = new DelegateCommand(OnMemberRechargeMethod);
                return memberRechargeCmd;
            }
        }

        private DelegateCommand showMemberRechargeTradeViewCmd;
        /// <summary>
        /// 展示会员储值记录
        /// </summary>
        public ICommand ShowMemberRechargeTradeViewCmd
        {
            get
            {
                if (showMemberRechargeTradeViewCmd == null)
                    showMemberRechargeTradeViewCmd = new DelegateCommand(OnShowMemberRechargeTradeViewMethod);
                return showMemberRechargeTradeViewCmd;
            }
        }

        private DelegateCommand showMemberBalanceTradeViewCmd;
        /// <summary>
        /// 展示会员储值余额交易记录
        /// </summary>
        public ICommand ShowMemberBalanceTradeViewCmd
        {
            get
            {
                if (showMemberBalanceTradeViewCmd == null)
                    showMemberBalanceTradeViewCmd = new DelegateCommand(OnShowMemberBalanceTradeViewMethod);
                return showMemberBalanceTradeViewCmd;
            }
        }

        private DelegateCommand sendCardCmd;
        /// <summary>
        /// 发卡
        /// </summary>
        public ICommand SendCardCmd
        {
            get
            {
                if (sendCardCmd == null)
                    sendCardCmd = new DelegateCommand(OnSendCardMethod);
                return sendCardCmd;
            }
        }
        /// <summary>
        /// Opens SendCardView in MaskHost_NoClose with the current detail object.
        /// Mouse.Capture(null) releases any mouse capture still held by the control that raised the
        /// command.
        /// </summary>
        private void OnSendCardMethod()
        {
            NavigationParameters navigationParameters = new NavigationParameters();
            navigationParameters.Add("Member", MemberDetail);
            _regionManager.RequestNavigate("MaskHost_NoClose", "SendCardView", navigationParameters);
            Mouse.Capture(null);
        }

        private DelegateCommand exchangeCardCmd;
        /// <summary>
        /// 换卡
        /// </summary>
        public ICommand ExchangeCardCmd
        {
            get
            {
                if (exchangeCardCmd == null)
                    exchangeCardCmd = new DelegateCommand(OnExchangeCardMethod);
                return exchangeCardCmd;
            }
        }


        /// <summary>
        /// Same pattern as card issuing, but opens ExchangeCardView.
        /// </summary>
        private void OnExchangeCardMethod()
        {
            NavigationParameters navigationParameters = new NavigationParameters();
            navigationParameters.Add("Member", MemberDetail);
            _regionManager.RequestNavigate("MaskHost_NoClose", "ExchangeCardView", navigationParameters);
            Mouse.Capture(null);
        }

        /// <summary>
        /// Takes "0" for card return; any other value means loss reporting.
        /// </summary>
        private DelegateCommand<string> unBindOrLossCmd;
        /// <summary>
        /// 解绑或者挂失
        /// </summary>
        public ICommand UnBindOrLossCmd
        {
            get
            {
                if (unBindOrLossCmd == null)
                    unBindOrLossCmd = new DelegateCommand<string>(OnUnBindOrLossMethod);
                return unBindOrLossCmd;
            }
        }


        /// <summary>
        /// actionType "0" means card return; any other value, including null, is treated as loss
        /// reporting, both here and in UnBindOrLoss. The request is sent only after the user
        /// confirms the dialog.
        /// </summary>
        private void OnUnBindOrLossMethod(string actionType)
        {
            var isConfirm = false;
            if (actionType == "0")
            {
                isConfirm = CyMessageBox.Show_WarningModel(LocalizationHelper.GetString("Member_ConfirmCancellation"), LocalizationHelper.GetString("Member_ConfirmCancellation_Msg"), LocalizationHelper.GetString("Member_ConfirmCardCancellation"));
            }
            else
            {
                isConfirm = CyMessageBox.Show_WarningModel(LocalizationHelper.GetString("Member_ConfirmCardLossReporting"), LocalizationHelper.GetString("Member_ConfirmCardLossReporting_Msg"), LocalizationHelper.GetString("Member_ConfirmLossReporting"));
            }
            if (!isConfirm)
            {
                return;
            }
            // Not awaited; UnBindOrLoss shows its own toasts and reloads the detail.
            UnBindOrLoss(actionType);
            Mouse.Capture(null);
        }

        private async Task UnBindOrLoss(string actionType)
        {
            // Member and card numbers come from the detail currently shown. ActionType maps "0" to
            // RETURN and anything else to LOSS.
            var request = new ReqPhysicalCardUnBindOrLoss
            {
                MemberNo = MemberDetail.MemberNo,
                CardNo = MemberDetail.PhysicalCardNo,
                ActionType = actionType == "0" ? "RETURN" : "LOSS"
            };
            string actionTypeMessage = actionType == "0" ? "退卡" : "挂失";
            var result = await _memberService.MemberPhysicalCardUnBindOrLoss(request, false);
            if (result is null || result.Success == false || result.Data is null)
            {
                // Falls back to a local message when the reply carries none.
                Toast.Show(result?.Message ?? actionTypeMessage + "异常", MessageBoxImage.None);
                _logger.Warn(actionTypeMessage + "异常：" + result?.Message);
                return;
            }
            Toast.Show(actionTypeMessage + "成功", MessageBoxImage.Information);
            // Reloads so the panel shows the card's new state.
            await LoadMemberDetail();
        }

        private void OnShowMemberBalanceTradeViewMethod()
        {
            // Opens only for users with the member transaction menu. MemberTradeInfoView chooses
            // its inner view from the View parameter.
            if (!PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.member_transaction, true))
            {
                return;
            }
            NavigationParameters navigationParameters = new NavigationParameters();
            navigationParameters.Add("MemberId", MemberId);
            navigationParameters.Add("View", "MemberBalanceTradeView");
            _regionManager.RequestNavigate("MaskHost_NoClose", "MemberTradeInfoView", navigationParameters);
        }

        private void OnShowMemberRechargeTradeViewMethod()
        {
            // Same as the balance trade view, but gated by the recharge menu and asking for
            // MemberRechargeTradeView.
            if (!PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.member_recharge, true))
            {
                return;
            }
            NavigationParameters navigationParameters = new NavigationParameters();
            navigationParameters.Add("MemberId", MemberId);
            navigationParameters.Add("View", "MemberRechargeTradeView");
            _regionManager.RequestNavigate("MaskHost_NoClose", "MemberTradeInfoView", navigationParameters);
        }

        /// <summary>
        /// 会员充值
        /// </summary>
        private void OnMemberRechargeMethod()
        {
            // Recharge needs the memberRecharge resource and a member that is not Disabled. The
            // recharge view receives only the phone number.
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.memberRecharge, true))
            {
                return;
            }
            if (MemberDetail.MemberStatus == (int)Member.Share.Enums.MemberStatus.Disabled)
            {
                Toast.Show(LocalizationHelper.GetString("UserDeactivatedUnableToRecharge"), MessageBoxImage.Warning);
                return;
            }
            NavigationParameters navigationParameters = new NavigationParameters();
            navigationParameters.Add("MemberPhone", MemberDetail.Phone);
            _regionManager.RequestNavigate("MaskHost_NoClose", "MemberRechargeView", navigationParameters);
        }

        /// <summary>
        /// 编辑会员信息
        /// </summary>
        private void OnEditMemberMethod()
        {
            // Swaps the read-only view in MemberBasicInfoRegion for the edit view and marks edit
            // mode. TzMemberBalanceManualView restores both.
            IsEdit = false;
            NavigationParameters navigationParameters = new NavigationParameters();
            navigationParameters.Add("MemberDetail", MemberDetail);
            _regionManager.RequestNavigate("MemberBasicInfoRegion", "MemberInfoEditView", navigationParameters);
        }

        /// <summary>
        /// Permission is checked here, not when the popup opens. The popup is closed before the
        /// operation starts, and the operation is not awaited.
        /// </summary>
        private void OnCardManagementOperatorMethod(string str)
        {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.memberPhysicalCardOperation, true))
            {
                return;
            }
            IsOpenCardManagement = false;
            CardManagementOperator(str);
        }


        private async Task CardManagementOperator(string str)
        {
            // Only option "0" is handled, and it toggles the member between Normal and Disabled.
            // Any other option or member status does nothing.
            if (str == "0")
            {
                if (MemberDetail.MemberStatus == (int)Member.Share.Enums.MemberStatus.Normal)
                {
                    // Stopping asks for confirmation first; enabling below does not.
                    var confirm = CyMessageBox.Show_WarningModel("确定停用该会员?", "停用后，储值金额、积分及会员权益都将同步锁定，将无法继续使用", "确认");
                    if (!confirm)
                    {
                        return;
                    }
                    var result = await _memberService.StopMember(new ReqMemberInfo { Id = MemberId }, true);
                    if (result is null || result.Success == false || result.Data is null)
                    {
                        Toast.Show(result?.Message ?? "停用会员异常", MessageBoxImage.None);
                        _logger.Warn("停用会员异常：" + result?.Message);
                        return;
                    }
                    Toast.Show(LocalizationHelper.GetString("Member_Deactivated"), MessageBoxImage.Information);// 停用成功
                    // Reloads so the new status and the locked or unlocked state are shown.
                    await LoadMemberDetail();
                }
                else if (MemberDetail.MemberStatus == (int)Member.Share.Enums.MemberStatus.Disabled)
                {
                    var result = await _memberService.EnableMember(new ReqMemberInfo { Id = MemberId }, true);
                    if (result is null || result.Success == false || result.Data is null)
                    {
                        Toast.Show(result?.Message ?? "启用会员异常", MessageBoxImage.None);
                        _logger.Warn("启用会员异常：" + result?.Message);
                        return;
                    }
                    Toast.Show(LocalizationHelper.GetString("已启用"), MessageBoxImage.Information);
                    await LoadMemberDetail();
                }
            }
        }

        /// <summary>
        /// 会员管理
        /// </summary>
        private void OnMemberManagementMethod()
        {
            // Opening the management popup needs no permission; the operation chosen in it is
            // checked in OnCardManagementOperatorMethod.
            IsOpenCardManagement = true;
        }

        /// <summary>
        /// 会员卡操作
        /// </summary>
        private void OnCardOperationMethod()
        {
            // Unlike the management popup, the card operation popup is gated when it opens.
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.memberPhysicalCardOperation, true))
            {
                return;
            }
            IsOpenCardOperation = true;
        }

        /// <summary>
        /// 会员积分详情
        /// </summary>
        private void OnShowMemberScoreInfoViewMethod()
        {
            NavigationParameters navigationParameters = new NavigationParameters();
            // Keyed by the loaded detail's Id, not by MemberId from navigation.
            navigationParameters.Add("Id", MemberDetail.Id);
            _regionManager.RequestNavigate("ThirdRegion", "MemberScoreInfoView", navigationParameters);
        }

        private void OnShowMemberStoredInfoViewMethod()
        {
            NavigationParameters navigationParameters = new NavigationParameters();
            navigationParameters.Add("Id", MemberDetail.Id);
            _regionManager.RequestNavigate("ThirdRegion", "MemberStoredInfoView", navigationParameters);
            // Also closes the management popup, which the score view does not do.
            IsOpenCardManagement = false;
        }

        /// <summary>
        /// 关闭会员信息
        /// </summary>
        private void OnCloseMethod()
        {
            // Closes the whole overlay, then runs the callback passed in the Action navigation
            // parameter, if any.
            _regionManager.CloseRegion("OverlayRegion");
            action?.Invoke();
        }

        #region 导航实现

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true makes Prism reuse this instance for every navigation to the view
            // instead of creating a new one.
            return true;
        }

        /// <summary>
        /// 销毁之前，重置会员信息
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Clears the detail and pushes the empty object into the region, so the next member
            // opened does not show the last one's data while loading.
            IsEdit = true;
            MemberDetail = new RspQueryMemberDetail();
            TzMemberBalanceManualView(MemberDetail);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Both Id and MemberNo must be present; a missing key throws out of navigation.
            if (!navigationContext.Parameters.ContainsKey("Id"))
            {
                throw new Exception("会员Id为空");
            }
            MemberId = navigationContext.Parameters.GetValue<string>("Id");
            // Without a level list, levels are fetched and the task is stored so LoadMemberDetail
            // waits for it. With one, _levelTask keeps its previous value.
            if (!navigationContext.Parameters.ContainsKey("LevelEnumDto"))
            {
                _levelTask = InitLevel();
            }
            else
            {
                LevelEnumDtos = navigationContext.Parameters.GetValue<ObservableCollection<LevelEnumDto>>("LevelEnumDto").ToList();
            }
            if (!navigationContext.Parameters.ContainsKey("MemberNo"))
            {
                throw new Exception("会员编码为空");
            }
            navigationContext.Parameters.GetValue<string>("MemberNo");
            action = navigationContext.Parameters.GetValue<Action>("Action");
            IsShowRecharge = true;

            // Not awaited; it waits for the level task itself and catches its own exceptions.
            LoadMemberDetail();
        }

        /// <summary>
        /// 初始化等级数据
        /// </summary>
        private async Task InitLevel()
        {
            var result = await _memberService.GetLevel(false);
            // On a failed reply or an empty list, LevelEnumDtos keeps its previous value.
            if (result is null || result.Success == false || result.Data is null)
            {
                _logger.Warn("获取会员等级异常：" + result?.Message);
                return;
            }
            var level = Newtonsoft.Json.JsonConvert.DeserializeObject<List<LevelEnumDto>>(result.Data);
            if (level == null || level.Count == 0)
            {
                _logger.Warn("会员等级为空");
                return;
            }

            LevelEnumDtos = level;
        }

        /// <summary>
        /// Shows the given detail in the read-only view of MemberBasicInfoRegion. It also resets
        /// IsEdit to true, keeping the flag in step with the view shown.
        /// </summary>
        private void TzMemberBalanceManualView(RspQueryMemberDetail MemberDetail)
        {
            NavigationParameters navigationParameters = new NavigationParameters();
            navigationParameters.Add("MemberDetail", MemberDetail);
            _regionManager.RequestNavigate("MemberBasicInfoRegion", "MemberBalanceManualView", navigationParameters);
            IsEdit = true;
        }

        #endregion
    }
}
