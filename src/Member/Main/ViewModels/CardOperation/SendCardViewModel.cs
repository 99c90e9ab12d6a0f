/*
 * Issues a physical card to a member who has none bound. Navigation must pass the member under
 * "Member", and load focuses the card number box of the SendCardView active in MaskHost_NoClose.
 * Confirm rejects a blank number and sends an issue request pairing the typed card number with the
 * member number. On success it closes the region and publishes OnRefreshMemberInfoEvent so other
 * views reload the member. On failure it logs the service message, shows it and leaves the dialog
 * open.
 */
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Print;
using Cashier.Common.Toast;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using HandyControl.Tools;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using HandyControl.Controls;
using Cashier.Common.Enums;
using Shared.Language.Helper;
using Member.Share.Event;
using Member.Main.Extensions;
using Member.Share.Models.Dto;
using Member.Main.Services;
using Member.Main.Enums;
using Member.Main.Views.CardOperation;

namespace Member.Main.ViewModels.CardOperation
{
    /// <summary>
    /// Its three services come from the container through the constructor and are used only by the
    /// load, close and confirm paths.
    /// </summary>
    public class SendCardViewModel : MemberBaseViewModel, INavigationAware
    {

        /// <summary>
        /// 会员详情
        /// </summary>
        public RspQueryMemberDetail MemberDetail
        {
            get => _rspQueryMemberDetail;
            set => SetProperty(ref _rspQueryMemberDetail, value);
        }

        //门店名称
        public string StaoreName { get; set; } = ((LoginConfirmResultData)Global.UserInfo).user_info.storeName;

        public string CardNo
        {
            get => _cardNo;
            set => SetProperty(ref _cardNo, value);
        }

        #region 命令

        /// <summary>
        ///  初始化命令
        /// </summary>
        public override void LoadCmdMthod()
        {
            // Focus goes to the card box of the first SendCardView active in MaskHost_NoClose;
            // that view must already be in the region when this runs.
            _regionManager.Regions["MaskHost_NoClose"].ActiveViews.OfType<SendCardView>().FirstOrDefault().CardNoTextBox.Focus();
        }


        private DelegateCommand closeCmd;
        public ICommand CloseCmd => closeCmd ?? (closeCmd = new DelegateCommand(OnCloseMethod));

        private void OnCloseMethod()
        {
            // Shared by the close command and the success path; it closes the whole
            // MaskHost_NoClose region, not just this view.
            _regionManager.CloseRegion("MaskHost_NoClose");
        }

        private DelegateCommand confirmCmd;
        public ICommand ConfirmCmd => confirmCmd ?? (confirmCmd = new DelegateCommand(OnConfirmMethod));

        private void OnConfirmMethod()
        {
            // The task is not awaited, so the command returns immediately while the request runs.
            OnConfirmMethodAsync();
        }

        private async Task OnConfirmMethodAsync()
        {
            // An empty or whitespace card number ends here with a localized prompt and no service
            // call.
            if (string.IsNullOrWhiteSpace(CardNo))
            {
                Toast.Show(LocalizationHelper.GetString("请输入实体卡号"));
                return;
            }

            // Unlike a card swap, only the new card number and the member number are sent; no old
            // card or loss flag is involved.
            ReqPhysicalCardIssue issue = new ReqPhysicalCardIssue()
            {
                CardNo = CardNo,
                MemberNo = MemberDetail.MemberNo,
            };

            var res = await _memberService.MemberPhysicalCardIssue(issue, false);

            // Treats a missing response, Success false, or null Data as failure, and falls back to
            // a fixed message when res itself is null.
            if (res == null || !res.Success || res.Data == null)
            {
                _logger.Warn("发卡异常：" + res?.Message);
                Toast.Show(res?.Message ?? "发卡失败");
                return;
            }
            else
            {
                Toast.Show("发卡成功");

                // The dialog closes before the refresh event goes out, then subscribers reload the
                // member's details.
                OnCloseMethod();

                _eventAggregator.GetEvent<OnRefreshMemberInfoEvent>().Publish();
            }
        }

        #endregion

        #region 构造函数

        public SendCardViewModel(IRegionManager regionManager, MemberService memberService, IEventAggregator eventAggregator)
        {
            _regionManager = regionManager;
            _memberService = memberService;
            _eventAggregator = eventAggregator;
        }

        #endregion

        #region 属性

        private readonly IRegionManager _regionManager;
        private readonly MemberService _memberService;
        private readonly IEventAggregator _eventAggregator;
        private RspQueryMemberDetail _rspQueryMemberDetail = null;

        /// <summary>
        /// 实体卡号
        /// </summary>
        private string _cardNo;

        #endregion

        #region INavigationAware
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // False means Prism never reuses an existing instance, so each opening starts with an
            // empty card number.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Navigating here without "Member" throws instead of opening a dialog that could not
            // submit.
            if (!navigationContext.Parameters.ContainsKey("Member"))
                throw new System.Exception("会员信息为空");

            MemberDetail = navigationContext.Parameters.GetValue<RspQueryMemberDetail>("Member");
        }

        #endregion
    }
}
