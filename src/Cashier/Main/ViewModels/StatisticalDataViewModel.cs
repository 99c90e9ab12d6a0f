/*
 * Hosts the statistics screen, whose menu of five report items picks which report view is shown in
 * the "StatisticalData" region. On each arrival OnNavigatedTo rebuilds the menu with the first
 * item checked and calls ChangeViewMethod. That method takes the checked item and checks the
 * current user's menu permission for it. If the check fails, it falls back to the last shown item
 * or to the first permitted item in a fixed order. It then navigates unless the chosen item is
 * already the one shown. LastCheckMemu records the shown item and is cleared on leaving, so each
 * visit starts fresh.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Enums.Permissions;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.Views.DataView;
using Cashier.Main.Views.Statistics;
using Cashier.Model;
using Cashier.UIPro.Prompt;
using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using LanguageStrings = Shared.Language.Strings.Strings;

namespace Cashier.Main.ViewModels
{
    /// <summary>
    /// 统计报表视图模型
    /// </summary>
    public class StatisticalDataViewModel : MiveDorViewModelBase, INavigationAware
    {
        /// <summary>
        /// Starts true and is read or written only through IsSalesStatistics.
        /// </summary>
        private bool _isSalesStatistics = true;
        private readonly NavManager _navManager;

        private readonly IContainerProvider _containerProvider;
        /// <summary>
        /// 商品统计模块跳转是否为汇总数据
        /// </summary>
        private bool _isCollectionStatistics;

        /// <summary>
        /// 合计统计模块跳转是否为汇总数据（最近选的是销售数据还是汇总数据）
        /// </summary>
        private bool? _lastValidSelectedIsSales;

        /// <summary>
        /// 是否是销售数据
        /// </summary>
        public bool IsSalesStatistics
        {
            get { return _isSalesStatistics; }
            set
            {
                if (_isSalesStatistics == value)
                {
                    return;
                }

                SetProperty(ref _isSalesStatistics, value);
            }
        }

        /// <summary>
        /// 数据总览
        /// </summary>

        private ObservableCollection<QueryReportModel> _dataViewList;
        public ObservableCollection<QueryReportModel> DataViewList
        {
            get { return _dataViewList; }
            set
            {
                if (Equals(_dataViewList, value))
                {
                    return;
                }

                _dataViewList = value;
                OnPropertyChanged(nameof(DataViewList));
            }
        }

        /// <summary>
        /// 最后选中的菜单项
        /// </summary>
        private QueryReportModel _lastCheckMemu;
        /// <summary>
        /// 最后选中的菜单项
        /// </summary>
        public QueryReportModel LastCheckMemu
        {
            get { return _lastCheckMemu; }
            set
            {
                if (Equals(_lastCheckMemu, value))
                {
                    return;
                }

                _lastCheckMemu = value;
                OnPropertyChanged(nameof(LastCheckMemu));
            }
        }

        /// <summary>
        /// Created once in the constructor; each execution re-runs the selection and navigation
        /// logic of ChangeViewMethod.
        /// </summary>
        private DelegateCommand _changeViewCommand;
        public DelegateCommand ChangeViewCommand
        {
            get { return _changeViewCommand; }
            set
            {
                if (Equals(_changeViewCommand, value))
                {
                    return;
                }

                _changeViewCommand = value;
                OnPropertyChanged(nameof(ChangeViewCommand));
            }
        }
        public StatisticalDataViewModel(IRegionManager regionManager, NavManager navManager, IContainerProvider containerProvider)
            : base(null)
        {
            _navManager = navManager;
            ChangeViewCommand = new DelegateCommand(ChangeViewMethod);
            _containerProvider = containerProvider;
        }
        //初始化数据总览
        private void InitDataViewList()
        {
            // Each Index is the integer value of its ReportEnum, so the switch on Index in
            // ChangeViewMethod and the switch on ReportEnum in CheckPermissions agree on each
            // item. Only the first item starts checked, which makes it the default report.
            DataViewList = new ObservableCollection<QueryReportModel>
            {
                new QueryReportModel
                {
                    ReportEnum = StaticsReportEnum.IncomeStatementReport,
                    Index=(int) StaticsReportEnum.IncomeStatementReport,
                    Name = LanguageStrings.Business_Summary,
                    Check=true

                },
                new QueryReportModel
                {
                   ReportEnum = StaticsReportEnum.ProductDataReport,
                  Index=(int) StaticsReportEnum.ProductDataReport,
                   Name = LanguageStrings.Payment_Reports,
                     Check=false
                },
                new QueryReportModel
                {
                    ReportEnum = StaticsReportEnum.InventoryDataReport,
                    Index=(int) StaticsReportEnum.InventoryDataReport,
                    Name = LanguageStrings.ProductReport,
                      Check=false
                },
                    new QueryReportModel
                {
                   ReportEnum = StaticsReportEnum.CouponStat,
                   Index=(int) StaticsReportEnum.CouponStat,
                    Name = LanguageStrings.InventoryReport,
                      Check=false
                },
                new QueryReportModel
                {
                    ReportEnum = StaticsReportEnum.ClubOrder,
                    Index=(int) StaticsReportEnum.ClubOrder,
                    Name = LanguageStrings.GroupBuyReport,
                    Check=false

                },
            };
        }

        /// <summary>
        /// 切换视图通过枚举判断视图
        /// </summary>
        public void ChangeViewMethod()
        {
            // Items flip their Check flags from the bound menu, so the first checked item is the
            // user's current choice; with none checked nothing happens.
            var curcdata = DataViewList.FirstOrDefault(p => p.Check);
            if (curcdata == null)
            {
                return;
            }
            //判断权限
            if (!CheckPermissions(curcdata))
            {
                //权限判断不通过，有最近浏览数据,将选中转换为最近浏览的模块
                if (LastCheckMemu != null)
                {
                    // Moves the check mark back to the report already on screen, so the menu stays
                    // in line with the shown view.
                    curcdata.Check = false;
                    LastCheckMemu.Check = true;
                    curcdata = LastCheckMemu;
                }
                else
                {
                    //重新寻找最近的有效数据
                    curcdata = PermissionsCheck();
                    if (curcdata == null)
                    {
                        return;
                    }
                }            
            }
          
            //如果对比的是同一个模块  就return掉
            if (LastCheckMemu != null && curcdata != null && LastCheckMemu.Check && curcdata.Check && LastCheckMemu.Index == curcdata.Index)
            {
                return;
            }
            //切换界面并且记录最后点击的模块
            LastCheckMemu = curcdata;
            // Each of the five Index values selects one view type for the "StatisticalData"
            // region; any other value records LastCheckMemu but navigates nowhere.
            switch (curcdata.Index)
            {
                case (int)StaticsReportEnum.IncomeStatementReport:
                    _navManager.RequestNavigate<IncomeStatementView>("StatisticalData");

                    break;
                case (int)StaticsReportEnum.ProductDataReport:
                    _navManager.RequestNavigate<PaymentReportView>("StatisticalData");
                    break;
                case (int)StaticsReportEnum.InventoryDataReport:
                    _navManager.RequestNavigate<ProductDataReportView>("StatisticalData");

                    break;
                case (int)StaticsReportEnum.CouponStat:
                    _navManager.RequestNavigate<InventoryDataReportView>("StatisticalData");
                    break;
                case (int)StaticsReportEnum.ClubOrder:
                    _navManager.RequestNavigate<CouponStatisticsView>("StatisticalData");
                    break;

                default:
                    break;
            }
        }
        /// <summary>
        /// 权限
        /// </summary>
        /// <param name="oldData"></param>
        /// <returns></returns>
        private bool CheckPermissions(QueryReportModel oldData)
        {
            bool checkRes = false;
            // Each report is tied to one MenuAuthKey; a ReportEnum outside these cases is refused.
            switch (oldData.ReportEnum)
            {              
                //汇总 
                case StaticsReportEnum.IncomeStatementReport:
                    if (PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.statistics_sales))
                    {
                        checkRes = true;
                    }
                        break;
                //付款
                case StaticsReportEnum.ProductDataReport:
                    if (PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.statistics_payment))
                    {
                        checkRes = true;
                    }
                    break;
                //商品
                case StaticsReportEnum.InventoryDataReport:
                    if (PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.statistics_product))
                    {
                        checkRes = true;
                    }
                    break;
                //库存
                case StaticsReportEnum.CouponStat:
                    if (PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.statistics_inventory))
                    {
                        checkRes = true;
                    }
                    break;
                //团购
                case StaticsReportEnum.ClubOrder:
                    if (PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.statistics_group))
                    {
                        checkRes = true;
                    }
                    // The group report also needs ShoppingCartViewModel.CheckTuangGouStatus,
                    // resolved from the container, to return true, so a false status overrides a
                    // granted menu permission.
                    if (!_containerProvider.Resolve<ShoppingCartViewModel>().CheckTuangGouStatus())
                    {
                        checkRes = false;
                    }
                    break;
                default:
                    break;
            }

            // The no-access toast appears only once a report has been shown and never for the
            // group report, so the silent fallback on arrival and a refused group report show no
            // message.
            if (!checkRes && LastCheckMemu != null && oldData.ReportEnum != StaticsReportEnum.ClubOrder)
                Toast.Show(LanguageStrings.NoAccessPermission);
            return checkRes;
        }
        /// <summary>
        /// 权限走什么地方，有错误前每个权限的先后顺序检查
        /// </summary>
        private QueryReportModel PermissionsCheck()
        {
            #region 付款权限
            // Fallback order is payment, product, inventory, then group; the first report the user
            // holds a menu permission for becomes the only checked item and is returned.
            var paValue = DataViewList.FirstOrDefault(f => f.ReportEnum == StaticsReportEnum.ProductDataReport);
            if (paValue.ReportEnum == StaticsReportEnum.ProductDataReport && PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.statistics_payment))
            {
                foreach (var item in DataViewList)
                {
                    item.Check = false;
                }
                paValue.Check = true;
                return paValue;
            }
            #endregion
            #region 商品权限
            var comValue = DataViewList.FirstOrDefault(f => f.ReportEnum == StaticsReportEnum.InventoryDataReport);
            if (PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.statistics_product))
            {
                foreach (var item in DataViewList)
                {
                    item.Check = false;
                }
                comValue.Check = true;
                return comValue;
            }
            #endregion
           
            #region 库存权限
            var libValue = DataViewList.FirstOrDefault(f => f.ReportEnum == StaticsReportEnum.CouponStat);
            if (PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.statistics_inventory))
            {
                foreach (var item in DataViewList)
                {
                    item.Check = false;
                }
                libValue.Check = true;
                return libValue;
            }
            #endregion
            #region 团购权限
            var tuanValue = DataViewList.FirstOrDefault(f => f.ReportEnum == StaticsReportEnum.ClubOrder);
            if (PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.statistics_group))
            {
                foreach (var item in DataViewList)
                {
                    item.Check = false;
                }
                tuanValue.Check = true;
                return tuanValue;
            }
            #endregion
            // With no permission matched, null is returned and the Check flags are
            // left as they were.
            return null;
        }
        /// <summary>
        /// Returning true lets Prism reuse this instance, so the injected NavManager and container
        /// stay the same across visits.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Clearing the record forces the next arrival to navigate again, even to the same
            // report, and suppresses the no-access toast until a report is shown.
            LastCheckMemu = null;
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The menu must be rebuilt before ChangeViewMethod runs, since that method reads the
            // checked item from DataViewList.
            InitDataViewList();
            ChangeViewMethod();
        }
    }
}
