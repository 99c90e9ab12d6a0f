/*
 * Lets a user edit a member's details. On navigation in, it takes a member detail parameter and
 * keeps a deep clone of it to edit. Confirm checks the phone, sends an edit request through
 * MemberService, shows a toast, and on success publishes a refresh event. The birthday command
 * registers a static callback on MemberSelectDateTimeViewModel before navigating to the date
 * picker. Cancel closes the basic-info region and publishes a close event.
 */
using Member.Main.Extensions;
using Member.Main.Services;
using Member.Share.Event;
using Member.Share.Models;
using Member.Share.Models.Dto;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Shared.Language.Helper;
using System;
using System.Threading.Tasks;
using static Cashier.Common.Toast.Toast;

namespace Member.Main.ViewModels.MemberReport
{
    public class MemberInfoEditViewModel : MemberBaseViewModel, INavigationAware
    {
        private MemberService _memberService;

        private IRegionManager _regionManager;
        public IRegionManager TRegionManager => _regionManager;

        private readonly IEventAggregator _eventAggregator;

        private RspQueryMemberDetail _rspQueryMemberDetail;
        /// <summary>
        /// Holds the clone made in OnNavigatedTo, so bindings change this copy rather than the
        /// object the caller passed in.
        /// </summary>
        public RspQueryMemberDetail QueryMemberDetail
        {
            get => _rspQueryMemberDetail;
            set => SetProperty(ref _rspQueryMemberDetail, value);
        }

        private DelegateCommand confirmCommand;
        public System.Windows.Input.ICommand ConfirmCommand => confirmCommand ?? (confirmCommand = new DelegateCommand(OnConfirmMethod));

        private DelegateCommand cancelCommand;
        public System.Windows.Input.ICommand CancelCommand => cancelCommand ?? (cancelCommand = new DelegateCommand(OnCancelMethod));


        private DelegateCommand dateTimeCommand;
        public System.Windows.Input.ICommand DateTimeCommand => dateTimeCommand ?? (dateTimeCommand = new DelegateCommand(OnDateTimeMethod));

        public MemberInfoEditViewModel(IEventAggregator eventAggregator, MemberService memberService, IRegionManager regionManager)
        {
            _memberService = memberService;
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
        }

        private void OnConfirmMethod()
        {
            // The phone is the only field checked here; an empty phone shows a toast and sends
            // nothing.
            if(string.IsNullOrEmpty(QueryMemberDetail.Phone))
            {
                Show(LocalizationHelper.GetString("手机号不能为空"), System.Windows.MessageBoxImage.None);
                return;
            }

            // The returned task is not awaited, so the command returns while the request is still
            // running.
            EditMemberManage();
        }

        private async Task EditMemberManage()
        {
            // Only these six fields are copied from the edited clone into the request.
            var query = new ReqEditMember()
            {
                Id = QueryMemberDetail.Id,
                Phone = QueryMemberDetail.Phone,
                NickName = QueryMemberDetail.NickName,
                Sex = QueryMemberDetail.Sex,
                Birthday = QueryMemberDetail.Birthday,
                Remark = QueryMemberDetail.Remark,
            };

            var res = await _memberService.MemberManageEdit(query, true);

            // A null response, a false Success flag or null Data all count as failure; the
            // server's message is shown if there is one, otherwise the localized fallback.
            if (res == null || !res.Success || res.Data == null)
            {
                _logger.Warn($"编辑会员异常：{res?.Message}");
                Show(res?.Message ?? LocalizationHelper.GetString("编辑会员异常"), System.Windows.MessageBoxImage.None);
            }
            else
            {
                Show(LocalizationHelper.GetString("编辑会员成功"), System.Windows.MessageBoxImage.Information);
                // Only sent after a successful edit, so listeners reload member info only when the
                // server accepted the change.
                _eventAggregator.GetEvent<OnRefreshMemberInfoEvent>().Publish();
            }
        }

        private void OnDateTimeMethod()
        {
            // ComfirmAction is static, so this assignment replaces any callback set earlier.
            MemberSelectDateTimeViewModel.ComfirmAction = (time) =>
            {
                QueryMemberDetail.Birthday = time;
                // Raised for the whole object so bindings on QueryMemberDetail re-read it after
                // the nested Birthday change.
                RaisePropertyChanged(nameof(QueryMemberDetail));
            };

            // The current birthday goes under the "selectdatatime" key of the navigation
            // parameters.
            var para = new NavigationParameters()
            {
                { "selectdatatime",  QueryMemberDetail.Birthday },
            };

            _regionManager.RequestNavigate("PayResultRegion", "MemberSelectDateTimeView", para);
        }

        private void OnCancelMethod()
        {
            _regionManager.CloseRegion("MemberBasicInfoRegion", null, null, false);

            _eventAggregator.GetEvent<OnCloseMemberInfoEvent>().Publish();
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism create a new instance for each navigation instead of
            // reusing this one.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Without the "MemberDetail" parameter there is nothing to edit, so navigation fails
            // with an exception.
            if (!navigationContext.Parameters.ContainsKey("MemberDetail"))
            {
                throw new Exception("会员信息为空");
            }

            var memberDetail = navigationContext.Parameters.GetValue<RspQueryMemberDetail>("MemberDetail");
            QueryMemberDetail = memberDetail.DeepClone();
        }
    }
}
