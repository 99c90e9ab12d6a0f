/*
 * Lets staff swap a member's physical card for a new one. Prism navigation must first hand over
 * the member in the "Member" parameter, because confirm reads its member number and current card
 * number. On load, the card number box of the view active in MaskHost_NoClose gets focus. Confirm
 * checks the typed number and sends a replace request with the loss flag. On success it closes
 * that region and publishes OnRefreshMemberInfoEvent so subscribers reload the member; on failure
 * it logs, shows a toast and leaves the dialog open for another try.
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
    public class ExchangeCardViewModel : MemberBaseViewModel, INavigationAware
    {
        public RspQueryMemberDetail MemberDetail
        {
            get => _rspQueryMemberDetail;
            set => SetProperty(ref _rspQueryMemberDetail, value);
        }

        /// <summary>
        /// Sent as Loss "1" when true and "0" when false; _isLossCard starts true, so the old card
        /// is reported lost unless the user clears the flag.
        /// </summary>
        public bool IsLossCard
        {
            get => _isLossCard;
            set => SetProperty(ref _isLossCard, value);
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
            // Finds the ExchangeCardView active in MaskHost_NoClose and focuses its card number
            // box so typing or scanning goes straight in; this needs that view to already be
            // active in the region.
            _regionManager.Regions["MaskHost_NoClose"].ActiveViews.OfType<ExchangeCardView>().FirstOrDefault().CardNoTextBox.Focus();
        }


        private DelegateCommand closeCmd;
        public ICommand CloseCmd => closeCmd ?? (closeCmd = new DelegateCommand(OnCloseMethod));

        private void OnCloseMethod()
        {
            // Closing the region removes this dialog; both the close command and a successful
            // confirm end here.
            _regionManager.CloseRegion("MaskHost_NoClose");
        }

        private DelegateCommand confirmCmd;
        public ICommand ConfirmCmd => confirmCmd ?? (confirmCmd = new DelegateCommand(OnConfirmMethod));

        private void OnConfirmMethod()
        {
            // Starts the async confirm without awaiting it, so the command returns at once and
            // outcomes reach the user only through toasts.
            OnConfirmMethodAsync();
        }

        private async Task OnConfirmMethodAsync()
        {
            // Blank or whitespace-only input stops here with a localized prompt, and no request is
            // sent.
            if (string.IsNullOrWhiteSpace(CardNo))
            {
                Toast.Show(LocalizationHelper.GetString("请输入实体卡号"));
                return;
            }

            // Combines the member loaded in OnNavigatedTo (member number and current physical card
            // as OldCardNo) with the typed number as NewCardNo.
            ReqPhysicalCardReplace replace = new ReqPhysicalCardReplace()
            {
                MemberNo = MemberDetail.MemberNo,
                NewCardNo = CardNo,
                OldCardNo = MemberDetail.PhysicalCardNo,
                Loss = IsLossCard ? "1" : "0"
            };

            var res = await _memberService.MemberPhysicalCardReplace(replace, false);
            // A null response, an unsuccessful one, or one without Data all count as failure; the
            // service message is logged and shown, with a fixed text used when there is no
            // response at all.
            if (res == null || !res.Success || res.Data == null)
            {
                _logger.Warn("换卡异常：" + res?.Message);
                Toast.Show(res?.Message ?? "换卡失败");
                return;
            }
            else
            {
                Toast.Show("发卡成功");

                // The region is closed first; the published event then tells subscribers to reload
                // the member's details.
                OnCloseMethod();

                _eventAggregator.GetEvent<OnRefreshMemberInfoEvent>().Publish();
            }
        }

        #endregion

        #region 构造函数

        public ExchangeCardViewModel(IRegionManager regionManager, MemberService memberService, IEventAggregator eventAggregator)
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
        private bool _isLossCard = true;
        /// <summary>
        /// 实体卡号
        /// </summary>
        private string _cardNo;

        #endregion

        #region INavigationAware
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism create a fresh view and view model on each navigation
            // here, so no card number or loss flag carries over.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // A missing "Member" parameter throws, since confirm cannot build a request without
            // it.
            if (!navigationContext.Parameters.ContainsKey("Member"))
                throw new System.Exception("会员信息为空");

            MemberDetail = navigationContext.Parameters.GetValue<RspQueryMemberDetail>("Member");
        }

        #endregion
    }
}
