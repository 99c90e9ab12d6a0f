/*
 * Drives a member lookup and login screen hosted in the "MemberTabRegion" tab region. The operator
 * types a phone or member number, and confirming queries a member list from MemberService. The
 * results are deserialized, filtered and split into highlighted text segments for display. Login
 * happens through MemberManager when exactly one entry remains or when the operator picks an
 * entry; success closes the mask host and publishes OnMemberChangeEvent. Navigation parameters
 * supply a button caption and two callbacks. A toggle publishes the login-and-pay setting and
 * swaps the confirm caption to match.
 */
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using Member.Main.Enums;
using Member.Main.Models;
using Member.Main.Services;
using Member.Main.Views.RegisterLogin;
using Member.Share;
using Member.Share.Event;
using Member.Share.Models;
using Member.Share.Models.Dto;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Shared.Language.Helper;

namespace Member.Main.ViewModels.RegisterLogin
{
    /// <summary>
    /// Prism view model for the login tab; also implements INavigationAware so navigation
    /// parameters can configure it each time it is shown.
    /// </summary>
    public class LoginMemberViewModel : MemberBaseViewModel, INavigationAware
    {
        private readonly IRegionManager _regionManager;
        private readonly MemberService _memberService;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Set from the "MemberPhoneAction" navigation parameter and invoked with the search text
        /// only when a query finds no member and that text is a mobile phone number.
        /// </summary>
        private Action<string> MemberPhoneAction;

        /// <summary>
        /// Set from the "SwitchTabAction" navigation parameter; invoked with
        /// RegisterMemberViewMode.Phone before navigating to the phone registration view.
        /// </summary>
        private Action<RegisterMemberViewMode> SwitchTabAction;

        private ObservableCollection<MemberMatchList> _memberList = new ObservableCollection<MemberMatchList>();

        /// <summary>
        /// Search text of the last query that returned members; SetMemberList splits every entry
        /// around it, so it must be assigned before that method runs.
        /// </summary>
        private string _searchListValue;

        private string searchValue;

        private VipShowType _showMode;

        private MemberMatchList selectMemberItem;

        private string _confirmButtonContent = LocalizationHelper.GetString("Common_Confirm");

        private bool isOpenVipLoginAndPay;

        private DelegateCommand closeCmd;

        private DelegateCommand confireCommand;

        private DelegateCommand goToPhoneRegisterCmd;

        private DelegateCommand<object> openPhoneRegisterCmd;

        public string SearchValue
        {
            get { return searchValue; }
            // Clearing the text empties the list and returns to the scan-image mode; non-empty
            // text does not search by itself, since searching only starts from the confirm
            // command.
            set
            {
                SetProperty(ref searchValue, value);
                if (string.IsNullOrEmpty(value))
                {
                    if (MemberList != null)
                    {
                        MemberList.Clear();
                    }
                    ShowMode = VipShowType.SacnImage;
                }
            }
        }

        public VipShowType ShowMode
        {
            get { return _showMode; }
            set
            {
                SetProperty(ref _showMode, value);
            }
        }

        public ObservableCollection<MemberMatchList> MemberList
        {
            get { return _memberList; }
            set
            {
                SetProperty(ref _memberList, value);
            }
        }

        public MemberMatchList SelectMemberItem
        {
            get { return selectMemberItem; }
            set
            {
                // Acts only when the selection actually changes to a non-null item. The item's
                // MemberNo, which may hold a phone number, becomes the search text and a login is
                // started without awaiting it, so its errors are handled inside SearchMemberAsync.
                if (SetProperty(ref selectMemberItem, value))
                {
                    if (value != null)
                    {
                        SearchValue = value.MemberNo;
                        SearchMemberAsync(SearchValue);
                    }
                }
            }
        }

        public string ConfirmButtonContent
        {
            get { return _confirmButtonContent; }
            set
            {
                SetProperty(ref _confirmButtonContent, value);
            }
        }

        public bool IsOpenVipLoginAndPay
        {
            get { return isOpenVipLoginAndPay; }
            set
            {
                SetProperty(ref isOpenVipLoginAndPay, value);
            }
        }

        /// <summary>
        /// Each command is created on first access and then reused.
        /// </summary>
        public ICommand CloseCmd => closeCmd ??= new DelegateCommand(OnCloseMethod);

        public ICommand ConfireCommand => confireCommand ?? (confireCommand = new DelegateCommand(OnConfireMethod));

        public ICommand GoToPhoneRegisterCmd => goToPhoneRegisterCmd ?? (goToPhoneRegisterCmd = new DelegateCommand(OnGoToPhoneRegisterMethod));

        /// <summary>
        /// The login-and-pay toggle command is stored in the openPhoneRegisterCmd field.
        /// </summary>
        public ICommand OpenVipLoginAndPayCommand => openPhoneRegisterCmd ?? (openPhoneRegisterCmd = new DelegateCommand<object>(OpenVipLoginAndPayMethod));

        public LoginMemberViewModel(IRegionManager regionManager, MemberService memberService, IEventAggregator eventAggregator)
        {
            _regionManager = regionManager;
            _memberService = memberService;
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// 切换到会员Tab 就运行LOADCMD
        /// </summary>
        public override void LoadCmdMthod()
        {
            // The view is looked up among the region's active views rather than held by the view
            // model, so the search box can take focus whenever the tab loads.
            var currentView = _regionManager.Regions["MemberTabRegion"].ActiveViews.OfType<LoginMemberView>().FirstOrDefault();
            currentView.SearchTextBox.Focus();
        }

        /// <summary>
        /// 切换会员Tab 就运行UnloadCmd
        /// </summary>
        public override void UnloadCmdMthod()
        {
            // Setting SearchValue to empty also resets ShowMode to SacnImage through its setter.
            _searchListValue = "";
            SearchValue = "";
            MemberList.Clear();
        }

        /// <summary>
        /// Runs the list query; on a failed response or an empty result it switches to the
        /// not-member mode and may hand a phone-like search text to MemberPhoneAction.
        /// </summary>
        private async Task SearchMemberListAsync(string searchValue)
        {
            try
            {
                var memberListData = await _memberService.QueryMemberList(searchValue,true);
                if (memberListData == null || !memberListData.Success || memberListData.Data == null)
                {
                    _logger.Warn("查询会员列表失败：" + memberListData?.Message);
                    ShowMode = VipShowType.NotMember;
                    if (StringUtils.IsMobilePhone(searchValue))
                    {
                        MemberPhoneAction?.Invoke(searchValue);
                    }
                    return;
                }
                // The response carries its data as a JSON string, which is deserialized into
                // member records here.
                var memberList = JsonConvert.DeserializeObject<List<MemberPosQueryMemberData>>(memberListData.Data);
                if (memberList == null || memberList.Count == 0)
                {
                    _logger.Warn("会员列表为空");
                    ShowMode = VipShowType.NotMember;
                    if (StringUtils.IsMobilePhone(searchValue))
                    {
                        MemberPhoneAction?.Invoke(searchValue);
                    }
                    return;
                }

                // 过滤会员手机号为空的数据
                memberList = memberList.Where(x => !x.Phone.IsNullOrEmpty()).ToList();
                // The search text is recorded only once members came back. Entries with an empty
                // phone were filtered out just above, so the list shown can be shorter than the
                // response or even empty.
                _searchListValue = searchValue;
                ShowMode = VipShowType.MemberList;
                SetMemberList(memberList);
                // MemberList can hold fewer entries than the filtered list because SetMemberList
                // skips some; a single remaining entry logs in at once using its displayed number.
                if (MemberList.Count == 1)
                {
                    await SearchMemberAsync(MemberList[0].MemberNo);
                }
            }
            catch (Exception e)
            {
                // Any exception from the query, parsing or login is logged and shown as a toast
                // instead of propagating to the async void caller.
                _logger.Error(e, "查询会员列表异常");
                Toast.Show(e.Message);
            }
        }

        /// <summary>
        /// Builds display rows whose text is split into left, center and right parts with match
        /// flags. For search "0000" and phone "13800001111", findIndex is 3, giving left "138",
        /// center "0000" and right "1111".
        /// </summary>
        private void SetMemberList(List<MemberPosQueryMemberData> data)
        {
            MemberList.Clear();
            for (int i = 0; i < data.Count; i++)
            {
                var item = new MemberMatchList();
                item.LeftMatch = false;
                item.CenterMatch = false;
                item.RightMatch = false;
                // 优先显示手机号
                var memberNo = !string.IsNullOrWhiteSpace(data[i].Phone) ? data[i].Phone : data[i].MemberNo;
                item.MemberNo = memberNo;
                item.NickName = data[i].NickName;
                item.LevelDesc = data[i].LevelDesc;
                item.Level = data[i].Level;
                item.LeftText = string.Empty;
                item.CenterText = string.Empty;
                item.RightText = string.Empty;

                // The separator is decided by position in the source data, not by position among
                // the rows actually added.
                item.LineIsVis = i != data.Count - 1;
                // An exact match, compared case-sensitively, puts the whole text in the
                // highlighted left part.
                if (_searchListValue.Equals(memberNo) && !string.IsNullOrWhiteSpace(_searchListValue))
                {
                    item.LeftMatch = true;
                    item.LeftText = memberNo;
                }
                else
                {
                    // Case is ignored here, so a highlighted part shows the search text as the
                    // operator typed it rather than the entry's own casing.
                    var findIndex = memberNo.IndexOf(_searchListValue, StringComparison.OrdinalIgnoreCase);
                    // No substring match: the row is still shown unhighlighted with MemberNoMatch
                    // set, but only if the record has a member number; otherwise it is skipped.
                    if (findIndex == -1)
                    {
                        if (string.IsNullOrWhiteSpace(data[i].MemberNo))
                        {
                            continue;
                        }
                        item.LeftText = memberNo;
                        item.MemberNoMatch = true;
                        MemberList.Add(item);
                        continue;
                    }
                    else if (findIndex == 0)
                    {
                        item.LeftMatch = true;
                        item.LeftText = _searchListValue;
                        item.CenterText = memberNo[_searchListValue.Length..];
                    }
                    else
                    {
                        item.CenterMatch = true;
                        // Suffix match, e.g. search "1111" on "13800001111": findIndex 7 plus
                        // length 4 equals 11, so left "1380000" and center "1111", with no right
                        // part.
                        if (findIndex + _searchListValue.Length == memberNo.Length)
                        {
                            item.LeftText = memberNo[..findIndex];
                            item.CenterText = _searchListValue;
                        }
                        else if (findIndex > 0 && findIndex < memberNo.Length)
                        {
                            item.LeftText = memberNo[..findIndex];
                            item.CenterText = _searchListValue;
                            item.RightText = memberNo[(findIndex + _searchListValue.Length)..];
                        }
                    }
                }
                MemberList.Add(item);
            }
        }

        /// <summary>
        /// Sets the current member through MemberManager with the "AUTO" argument; on true the
        /// login completes, and on false the mask just closes without publishing a member change.
        /// </summary>
        private async Task SearchMemberAsync(string keyValue)
        {
            if (keyValue.IsNullOrEmpty())
            {
                Toast.Show(LocalizationHelper.GetString("PleaseEnterMemberPhoneNumber"));
                return;
            }
            try
            {
                var isSettingData = await MemberManager.Instance.SetMember(keyValue, "AUTO");
                if (isSettingData)
                {
                    MemberLoginSuccess();
                }
                else
                {
                    OnCloseMethod();
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "登录会员出错");
                Toast.Show(e.Message);
            }
        }

        /// <summary>
        /// The mask closes first, and then OnMemberChangeEvent is published so other parts of the
        /// program can react to the new member.
        /// </summary>
        private void MemberLoginSuccess()
        {
            OnCloseMethod();
            // 会员登录成功后触发会员相关事件
            _eventAggregator.GetEvent<OnMemberChangeEvent>().Publish();
        }

        private void OnCloseMethod()
        {
            // Closing is requested through an event carrying the host name "MaskHost" rather than
            // through the view itself.
            _eventAggregator.GetEvent<CloseMaskEvent>().Publish("MaskHost");
        }

        /// <summary>
        /// Requires non-blank search text, switches the register tab to phone mode, then navigates
        /// with the text passed as the "MemberPhone" parameter.
        /// </summary>
        private void OnGoToPhoneRegisterMethod()
        {
            if (string.IsNullOrWhiteSpace(SearchValue))
            {
                Toast.Show(LocalizationHelper.GetString("PleaseEnterMemberPhoneNumber"));
                return;
            }
            SwitchTabAction?.Invoke(RegisterMemberViewMode.Phone);
            var navigationParameters = new NavigationParameters()
                    {
                        { "MemberPhone", SearchValue },
                    };
            _regionManager.RequestNavigate("MemberTabRegion", nameof(PhoneRegisterMemberView), navigationParameters);
        }

        /// <summary>
        /// async void because it backs a DelegateCommand; the awaited search handles its own
        /// exceptions.
        /// </summary>
        private async void OnConfireMethod()
        {
            if (string.IsNullOrWhiteSpace(SearchValue))
            {
                Toast.Show(LocalizationHelper.GetString("PleaseEnterMemberPhoneNumber"));
                return;
            }
            await SearchMemberListAsync(SearchValue);
        }

        private void OpenVipLoginAndPayMethod(object obj)
        {
            _logger.Info($"会员登录并支付开关:{IsOpenVipLoginAndPay}");
            // Nothing is published when the toggle already equals the global value. The global
            // value is not changed here; the event carries the new state for saving, and the
            // caption is updated immediately.
            if (IsOpenVipLoginAndPay != GlobalData.IsOpenVipLoginAndPay)
            {
                _eventAggregator.GetEvent<SaveIsOpenVipLoginAndPayEvent>().Publish(IsOpenVipLoginAndPay);
                if (IsOpenVipLoginAndPay)
                {
                    // The login-and-pay caption is two localized strings joined by a line break.
                    ConfirmButtonContent = Shared.Language.Strings.Strings.VipLogin + "\r\n" + Shared.Language.Strings.Strings.AndPay;
                }
                else
                {
                    ConfirmButtonContent = Shared.Language.Strings.Strings.Common_Confirm;
                }
            }
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (navigationContext.Parameters.ContainsKey("ConfirmButtonContent"))
            {
                // The caption passed here is replaced by the caption logic further below.
                ConfirmButtonContent = navigationContext.Parameters.GetValue<string>("ConfirmButtonContent");
            }
            if (navigationContext.Parameters.ContainsKey("MemberPhoneAction"))
            {
                // Callbacks missing from the parameters keep whatever value they were given by an
                // earlier navigation.
                MemberPhoneAction = navigationContext.Parameters.GetValue<Action<string>>("MemberPhoneAction");
            }
            if (navigationContext.Parameters.ContainsKey("SwitchTabAction"))
            {
                SwitchTabAction = navigationContext.Parameters.GetValue<Action<RegisterMemberViewMode>>("SwitchTabAction");
            }
            // Setting false first means that when the global value is true, the change from false
            // to true raises a property-change notification even if the toggle was already true.
            IsOpenVipLoginAndPay = false;
            IsOpenVipLoginAndPay = GlobalData.IsOpenVipLoginAndPay;
            if (IsOpenVipLoginAndPay)
            {
                ConfirmButtonContent = Shared.Language.Strings.Strings.VipLogin + "\r\n" + Shared.Language.Strings.Strings.AndPay;
            }
            else
            {
                ConfirmButtonContent = Shared.Language.Strings.Strings.Common_Confirm;
            }
            // The search box is focused each time the view is navigated to, matching the behaviour
            // of LoadCmdMthod.
            var currentView = _regionManager.Regions["MemberTabRegion"].ActiveViews.OfType<LoginMemberView>().FirstOrDefault();
            currentView.SearchTextBox.Focus();
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false tells Prism not to reuse this instance for a new navigation request.
            return false;
        }

        /// <summary>
        /// Nothing is reset when leaving; the search state is cleared in UnloadCmdMthod.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }


    }
}
