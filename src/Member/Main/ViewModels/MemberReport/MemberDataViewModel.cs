/*
 * Hosts the member report tabs (member list, recharge trades, balance trades, points trades) and
 * navigates MemberRegion to the view named after the chosen MemberReportViewMode. menuDic is
 * filled once in the constructor and maps each mode's name to the menu permission that guards it.
 * On arrival, the first permitted entry picks the starting tab. Later switches are checked against
 * the same map, and a refused switch restores the selection flag of the tab that stays current.
 */
using Cashier.Common;
using Cashier.Common.Enums.Permissions;

namespace Member.Main.ViewModels.MemberReport
{
    using global::Member.Main.Enums;
    using Prism.Commands;
    using Prism.Regions;
    using System.Collections.Generic;
    using System.Windows.Input;

    public class MemberDataViewModel : MemberBaseViewModel, INavigationAware
    {
        private readonly IRegionManager _regionManager;
        /// <summary>
        /// Keys are MemberReportViewMode names, so a mode's permission is found through ToString.
        /// The same names are used as the view names navigated to.
        /// </summary>
        private Dictionary<string, MenuAuthKey> menuDic = new();
        private bool _isMemberList = true;
        /// <summary>
        /// 当前模式标识符
        /// </summary>
        public MemberReportViewMode CurrentMode { get; set; }

        /// <summary>
        /// 会员资料
        /// </summary>
        public MemberDataViewModel(IRegionManager regionManager)
        {
            _regionManager = regionManager;
            InitMenuDic();
        }

        public bool IsMemberList
        {
            get { return _isMemberList; }
            set { SetProperty(ref _isMemberList, value); }
        }
        private bool _isRechargeDetails;
        /// <summary>
        /// 储值详情
        /// </summary>
        public bool IsRechargeDetails
        {
            get { return _isRechargeDetails; }
            set { SetProperty(ref _isRechargeDetails, value); }
        }

        private bool _isTransactionDetails;
        /// <summary>
        /// 储值交易详情
        /// </summary>
        public bool IsTransactionDetails
        {
            get { return _isTransactionDetails; }
            set { SetProperty(ref _isTransactionDetails, value); }
        }

        private bool _isPointsDetails;
        /// <summary>
        /// 积分详情
        /// </summary>
        public bool IsPointsDetails
        {
            get { return _isPointsDetails; }
            set { SetProperty(ref _isPointsDetails, value); }
        }

        private DelegateCommand<MemberReportViewMode?> switchTabCommand { get; set; } // 切换Tab标签
        /// <summary>
        /// 切换Tab标签
        /// </summary>
        public ICommand SwitchTabCommand
        {
            get
            {
                if (switchTabCommand == null)
                    switchTabCommand = new DelegateCommand<MemberReportViewMode?>(OnSwitchTabMethod);
                return switchTabCommand;
            }
        }
        #region 导航实现
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            IsMemberList = true;
            MemberReportViewMode viewMode = MemberReportViewMode.MemberListView;
            // The loop stops at the first entry, in the dictionary's enumeration order, that the
            // user may open. For member_list no flag changes and viewMode stays MemberListView. If
            // no entry is permitted, viewMode also stays MemberListView, and OnSwitchTabMethod
            // then refuses it.
            foreach (var item in menuDic)
            {
                if (PermissionsManager.Instance.IsCurrentUserHasMenu(item.Value, false))
                {
                    switch (item.Value)
                    {
                        case MenuAuthKey.member_recharge:// 储值余额
                            IsRechargeDetails = true;
                            viewMode = MemberReportViewMode.MemberRechargeTradeView;
                            break;
                        case MenuAuthKey.member_transaction:// 储值余额交易明细
                            IsTransactionDetails = true;
                            viewMode = MemberReportViewMode.MemberBalanceTradeView;
                            break;
                        case MenuAuthKey.member_points:// 积分流水
                            IsPointsDetails = true;
                            viewMode = MemberReportViewMode.MemberScoreTradeView;
                            break;
                        default:
                            break;
                    }
                    // This break leaves the foreach, not only the switch.
                    break;
                }
            }
            OnSwitchTabMethod(viewMode);
        }

        /// <summary>
        /// 初始化菜单字典
        /// </summary>
        private void InitMenuDic()
        {
            menuDic.Add(MemberReportViewMode.MemberListView.ToString(), MenuAuthKey.member_list);
            menuDic.Add(MemberReportViewMode.MemberRechargeTradeView.ToString(), MenuAuthKey.member_recharge);
            menuDic.Add(MemberReportViewMode.MemberBalanceTradeView.ToString(), MenuAuthKey.member_transaction);
            menuDic.Add(MemberReportViewMode.MemberScoreTradeView.ToString(), MenuAuthKey.member_points);
        }

        /// <summary>
        /// 切换Tab标签
        /// </summary>
        /// <param name="viewMode"></param>
        public void OnSwitchTabMethod(MemberReportViewMode? viewMode)
        {
            // A null parameter from the binding means the member list.
            viewMode = viewMode ?? MemberReportViewMode.MemberListView;
            // The indexer throws for any mode that is not one of the four keys. When refused,
            // CurrentMode stays as it is and its flag is set true again, so the bound selection
            // goes back to the tab still shown.
            if (!PermissionsManager.Instance.IsCurrentUserHasMenu(menuDic[viewMode.ToString()], true))
            {
                switch (CurrentMode)
                {
                    case MemberReportViewMode.MemberListView:
                        IsMemberList = true;
                        break;
                    case MemberReportViewMode.MemberRechargeTradeView:
                        IsRechargeDetails = true;
                        break;
                    case MemberReportViewMode.MemberBalanceTradeView:
                        IsTransactionDetails = true;
                        break;
                    case MemberReportViewMode.MemberScoreTradeView:
                        IsPointsDetails = true;
                        break;
                }

                return;
            }
            // Only a permitted switch updates CurrentMode and navigates, using the mode name as
            // the view name.
            CurrentMode = (MemberReportViewMode)viewMode;
            _regionManager.RequestNavigate("MemberRegion", viewMode.ToString());
        }

        #endregion
    }
}
