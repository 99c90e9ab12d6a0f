/*
 * Shows a member's points summary for the "Id" passed in navigation, and CloseCmd closes
 * "ThirdRegion". OnNavigatedTo starts GetMemberManageSummary without awaiting it, so the
 * navigation call returns before data arrives. The response JSON is deserialized, the expired and
 * used point counts are made non-negative, and the object is reassigned through the MemberSummary
 * setter.
 */
using Cashier.Common.Enums;
using Cashier.Common.Toast;
using Member.Main.Extensions;
using Member.Main.Services;
using Member.Share.Models.Dto;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Regions;
using System.Windows;
using System.Windows.Input;

namespace Member.Main.ViewModels.MemberReport
{
    /// <summary>
    /// 会员积分详情
    /// </summary>
    public class MemberScoreInfoViewModel : MemberBaseViewModel, INavigationAware
    {
        private readonly IRegionManager _regionManager;
        private readonly MemberService _memberService;
        /// <summary>
        /// 会员积分信息
        /// </summary>
        private RspQueryMemberSummary _memberSummary;
        public RspQueryMemberSummary MemberSummary
        {
            get { return _memberSummary; }
            set { SetProperty(ref _memberSummary, value); }
        }

        private DelegateCommand closeCmd;
        public ICommand CloseCmd =>
            closeCmd ?? (closeCmd = new DelegateCommand(OnCloseMethod));

        private void OnCloseMethod() => _regionManager.CloseRegion("ThirdRegion");

        public MemberScoreInfoViewModel(IRegionManager regionManager, MemberService memberService)
        {
            _regionManager = regionManager;
            _memberService = memberService;
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <exception cref="Exception"></exception>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (!navigationContext.Parameters.ContainsKey("Id"))
            {
                throw new Exception("会员Id为空");
            }
            var Id = navigationContext.Parameters.GetValue<string>("Id");
            // Not awaited, so navigation completes immediately and the summary appears when the
            // request finishes.
            GetMemberManageSummary(Id);
        }

        /// <summary>
        /// 查询会员积分概要
        /// </summary>
        /// <returns></returns>
        private async Task GetMemberManageSummary(string Id)
        {
            ReqMemberInfo request = new ReqMemberInfo()
            {
                Id = Id
            };
            var response = await _memberService.GetMemberManageSummary(request, true);
            // On any failure, only a warning is logged, and MemberSummary keeps its previous
            // value.
            if (response == null || !response.Success || response.Data == null)
            {
                _logger.Warn($"获取会员等级异常：{response?.Message}");
                return;
            }
            MemberSummary = JsonConvert.DeserializeObject<RspQueryMemberSummary>(response.Data);

            // Math.Abs turns negative counts positive; for example, an int value of -20 is stored
            // as "20".
            MemberSummary.ExpireScore = Math.Abs(MemberSummary.ExpireScore.ToInt(0)).ToString();
            MemberSummary.UseScore = Math.Abs(MemberSummary.UseScore.ToInt(0)).ToString();

            // The edits above change fields on the instance already assigned, without going
            // through the setter; assigning the DeepClone result passes a new object through
            // SetProperty so bindings can refresh.
            MemberSummary = MemberSummary.DeepClone();
        }
    }
}
