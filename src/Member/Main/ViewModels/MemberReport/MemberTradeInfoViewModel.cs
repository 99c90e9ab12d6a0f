/*
 * Hosts a member trade detail dialog whose content is another view shown in an inner region.
 * Navigation must supply MemberId and View: the View name picks the title, and that same view is
 * then navigated to in MemberTradeInfoRegion with MemberId passed along. The close command closes
 * the MaskHost_NoClose region that holds the dialog.
 */
using Cashier.Common.Global;
using Member.Main.Extensions;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using Shared.Language.Helper;
using System;
using System.Text;
using System.Windows.Input;

namespace Member.Main.ViewModels.MemberReport
{
    /// <summary>
    /// 会员交易详情
    /// </summary>
    public class MemberTradeInfoViewModel : MemberBaseViewModel, INavigationAware
    {
        private readonly IRegionManager _regionManager;

        public MemberTradeInfoViewModel(IRegionManager regionManager)
        {
            _regionManager = regionManager;
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        private DelegateCommand closeCmd;
        public ICommand CloseCmd => closeCmd ?? (closeCmd = new DelegateCommand(OnCloseMethod));

        private void OnCloseMethod()
        {
            _regionManager.CloseRegion("MaskHost_NoClose");
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse this instance, so OnNavigatedTo runs again with the
            // new parameters and renavigates the inner region.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Each required parameter is checked before it is read; a missing one throws and no
            // inner navigation happens.
            if (!navigationContext.Parameters.ContainsKey("MemberId"))
                throw new Exception("查询条件为空");

            var MemberId = navigationContext.Parameters.GetValue<string>("MemberId");

            if (!navigationContext.Parameters.ContainsKey("View"))
                throw new Exception("查询界面为空");

            var view = navigationContext.Parameters.GetValue<string>("View");

            // Only these two view names set a title; any other name keeps the previous Title but
            // is still navigated to.
            if (view == nameof(Main.Views.MemberReport.MemberRechargeTradeView))
            {
                Title = LocalizationHelper.GetString("Member_RechargeDetails");
            }
            else if (view == nameof(Main.Views.MemberReport.MemberBalanceTradeView))
            {
                Title = LocalizationHelper.GetString("Member_TransactionDetails");
            }

            NavigationParameters parameters = new NavigationParameters()
            {
                { "MemberId",MemberId}
            };

            // The View string goes straight to RequestNavigate, so it must be the name of a view
            // registered for navigation; only MemberId is forwarded to it.
            _regionManager.RequestNavigate("MemberTradeInfoRegion", view, parameters);
        }
    }
}
