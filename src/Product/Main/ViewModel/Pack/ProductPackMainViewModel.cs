/*
 * Drives a product pack screen with two tabs, pack configuration and multi-spec products, whose
 * shared sub-region "ProductPackMainRegion" shows one list view at a time. The Pack and MultiSpec
 * commands set SelectedButton, whose setter swaps the checked flags and the add button's text and
 * tooltip, and then navigate the sub-region. AddCommand reads the same selection to pick which add
 * page opens in "MaskHost_NoClose". Tab counts arrive through two aggregator events subscribed in
 * the constructor, and the multi-spec count is also loaded from IProductPackService on a worker
 * thread. Each navigation to the screen resets the selection to Pack and both counts to zero
 * before reloading.
 */
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Infrastructure.Enums;
using Product.Infrastructure.Utils;
using Product.Model;
using System;
using NLog;
using System.Threading.Tasks;
using Product.Main.ViewModel.Pack;
using Cashier.Common;
using Cashier.Common.Enums.Permissions;
using Shared.Language.Strings;

namespace Product.Main.ViewModel.Pack
{
    public class ProductPackMainViewModel : ProductBaseViewModel, INavigationAware
    {
        #region 字段
        private readonly ILogger _logger = LogManager.GetCurrentClassLogger();
        private INavRegionManager _navRegionManager;
        private IRegionManager _regionManager;

        public IEventAggregator _eventAggregator;

        private readonly IProductPackService _productPackService;

        /// <summary>
        /// Backing field for SelectedButton; AddMethod reads it directly to decide which add page
        /// to open.
        /// </summary>
        private ButtonType _selectedButton;
        #endregion

        #region 属性
        /// <summary>
        /// 选中按钮
        /// </summary>
        public ButtonType SelectedButton
        {
            get => _selectedButton;
            set
            {
                // An equal value returns before SetProperty, so reselecting the current tab does
                // not rewrite the text or flags.
                if (_selectedButton == value) return;
                if (SetProperty(ref _selectedButton, value))
                {
                    // Only Pack and MultiSpec update the dependent properties; any other value
                    // changes the field alone. For example, switching to MultiSpec sets
                    // MultiSpecIsChecked true and PackIsChecked false, and it swaps the add
                    // button's text and tooltip to the multi-spec strings.
                    if (value == ButtonType.Pack)
                    {
                        AddButtonContent = Strings.AddProductPack1;
                        PackIsChecked = true;
                        MultiSpecIsChecked = false;
                        AddButtonTipText = Strings.AddProductMBtnTip1;
                    }
                    if (value == ButtonType.MultiSpec)
                    {
                        AddButtonContent = Strings.AddProductMBtn1;
                        MultiSpecIsChecked = true;
                        PackIsChecked = false;
                        AddButtonTipText = Strings.AddProductMBtnTip2;
                    }
                }
            }
        }

        /// <summary>
        /// Set only from RefrashPackCountEvent payloads or reset to 0 on navigation; no service
        /// call in this class loads it.
        /// </summary>
        private int _packCount;
        /// <summary>
        /// 打包配置总数量
        /// </summary>
        public int PackCount
        {
            get => _packCount;
            set
            {
                if (_packCount == value) return;
                _packCount = value;
                OnPropertyChanged();
            }
        }

        private int _multiSpecCount;
        /// <summary>
        /// 多规格商品数量
        /// </summary>
        public int MultiSpecCount
        {
            get => _multiSpecCount;
            set
            {
                if (_multiSpecCount == value) return;
                _multiSpecCount = value;
                OnPropertyChanged();
            }
        }

        private string _addButtonContent;
        /// <summary>
        /// 按钮内容
        /// </summary>
        public string AddButtonContent
        {
            get => _addButtonContent;
            set
            {
                // The ordinal comparison skips the change notification only for an exact match,
                // and null equals null.
                if (string.Equals(_addButtonContent, value,StringComparison.Ordinal))
                    return;
                _addButtonContent = value;
                OnPropertyChanged();
            }
        }

        private bool _packIsChecked;
        /// <summary>
        /// 打包配置按钮是否选中
        /// </summary>
        public bool PackIsChecked
        {
            get => _packIsChecked;
            set
            {
                if (_packIsChecked == value) return;
                _packIsChecked = value;
                OnPropertyChanged();
            }
        }

        private bool _multiSpecIsChecked;
        /// <summary>
        /// 多规格按钮是否选中
        /// </summary>
        public bool MultiSpecIsChecked
        {
            get => _multiSpecIsChecked;
            set
            {
                if (_multiSpecIsChecked == value) return;
                _multiSpecIsChecked = value;
                OnPropertyChanged();
            }
        }

        private string _addButtonTipText;
        /// <summary>
        /// 按钮悬停提示
        /// </summary>
        public string AddButtonTipText
        {
            get => _addButtonTipText;
            set
            {
                if (string.Equals(_addButtonTipText,value,StringComparison.Ordinal))
                    return;
                _addButtonTipText = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public DelegateCommand CancelCommand { get; }

        /// <summary>
        /// Assigned once in the constructor; the setter raises a change notification only if the
        /// command is replaced.
        /// </summary>
        private DelegateCommand _addCommand;
        public DelegateCommand AddCommand
        {
            get => _addCommand;
            set
            {
                if(Equals(_addCommand,value))
                    return;
                _addCommand = value;
                OnPropertyChanged();
            }
        }

        private DelegateCommand _packCommand;
        /// <summary>
        /// 打开商品打包配置tab
        /// </summary>
        public DelegateCommand PackCommand
        {
            get => _packCommand;
            set
            {
                if(Equals(_packCommand,value))
                    return;
                _packCommand = value;
                OnPropertyChanged();
            }
        }

        private DelegateCommand _multiSpecCommand;
        /// <summary>
        /// 打开多规格商品维护tab
        /// </summary>
        public DelegateCommand MultiSpecCommand
        {
            get => _multiSpecCommand;
            set
            {
                if (Equals(_multiSpecCommand, value))
                    return;
                _multiSpecCommand = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// Commands are built and the two count events are subscribed here, once per instance.
        /// Because IsNavigationTarget returns true, Prism can reuse this instance, and its
        /// subscriptions, for later navigations.
        /// </summary>
        public ProductPackMainViewModel(IRegionManager regionManager, INavRegionManager navRegion, IEventAggregator eventAggregator,IProductPackService productPackService)
        {
            _regionManager = regionManager;
            _navRegionManager = navRegion;
            _eventAggregator = eventAggregator;
            _productPackService = productPackService;

            CancelCommand = new DelegateCommand(Cancel);
            PackCommand = new DelegateCommand(Pack);
            MultiSpecCommand = new DelegateCommand(MultiSpec);
            AddCommand = new DelegateCommand(AddMethod);

            // Each event payload is the new total, which is passed straight into the bound count
            // property.
            _eventAggregator.GetEvent<RefrashPackCountEvent>().Subscribe(RefrashPackCount);
            _eventAggregator.GetEvent<RefrashMultipleSpecCountEvent>().Subscribe(RefrashMultiSpecCount);
        }
        #endregion

        #region 方法
        private void Cancel()
        {
            // Closes this view from the "MaskHost" region through the nav region manager.
            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "ProductPackMainView", false);
        }
        private void Pack()
        {
            SelectedButton = ButtonType.Pack;
            InitializeSubRegions();
        }
        private void MultiSpec()
        {
            SelectedButton = ButtonType.MultiSpec;
            InitializeMultiSpec();
        }
        private void AddMethod()
        {
            // Leaves silently when RequireOnline returns false; nothing is shown from this method.
            if (!OnlineValidUtil.RequireOnline())
            {
                return;
            }

            // Creating either kind of entry needs the productContactCreate resource; without it,
            // the command does nothing.
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.productContactCreate))
            {
                return;
            }
            
            // Any selection other than Pack falls through to the multi-spec add page.
            if (_selectedButton == ButtonType.Pack)
            {
                AddPack();
            }
            else
            {
                AddMultiSpec();
            }
        }
        /// <summary>
        /// 新增打包配置
        /// </summary>
        private void AddPack()
        {
            // 是否在线
            if (!OnlineValidUtil.RequireOnline())
            {
                return;
            }
            //导航到新增打包配置页面
            _navRegionManager.NavProductRegion("MaskHost_NoClose",Strings.AddProductPack1 , "AddProductPack");
        }
        /// <summary>
        /// 新建关联商品
        /// </summary>
        private void AddMultiSpec()
        {
            // 是否在线
            if (!OnlineValidUtil.RequireOnline())
            {
                return;
            }
            //导航到新增多规格关联页
            _navRegionManager.NavProductRegion("MaskHost_NoClose", Strings.MultiSpecRelation, "AddMultiSpecRelationView");
        }

        /// <summary>
        /// 刷新打包配置总数量
        /// </summary>
        /// <param name="count"></param>
        private void RefrashPackCount(int count)
        {
            // Called by the aggregator with the count published by RefrashPackCountEvent.
            PackCount = count;
        }

        /// <summary>
        /// 刷新多规格商品数量
        /// </summary>
        /// <param name="count"></param>
        private void RefrashMultiSpecCount(int count)
        {
            MultiSpecCount = count;
        }


        /// <summary>
        /// 初始化多规格商品数量
        /// </summary>
        private void InitMultiSpecCount()
        {
            // The service call runs on a thread-pool thread, so the view is not blocked while the
            // count is fetched.
            Task.Run(() =>
            {
                var count = _productPackService.GetProductMultiSpecCount();
                // Dispatcher.Invoke moves the assignment back to the WPF UI thread for the bound
                // property, and it blocks the worker until the assignment finishes.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    MultiSpecCount = count; 
                });
            });
        }
        #endregion

        #region INavigationAware接口
        /// <summary>
        /// 进入 导航前触发
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The order matters here. The selection is reset first so that the checked flags and
            // the add button match the pack list shown below. The counts then drop to 0 so that
            // totals from an earlier visit are not shown while the new ones load.
            SelectedButton = ButtonType.Pack;
            PackCount = 0;
            MultiSpecCount = 0;
            InitMultiSpecCount();
            InitializeSubRegions();
        }

        /// <summary>
        /// 初始化子区域
        /// </summary>
        private void InitializeSubRegions()
        {
            // If the region is not registered yet, no navigation happens and the method only logs
            // an info line.
            if (_regionManager.Regions.ContainsRegionWithName("ProductPackMainRegion"))
            {
                _regionManager.RequestNavigate("ProductPackMainRegion", "ProductPackList");//打包配置列表页
            }
            else
            {
                _logger.Info($"区域尚未可用: ProductPackMainRegion");
            }
        }

        /// <summary>
        /// 初始化多规格商品子界面
        /// </summary>
        private void InitializeMultiSpec()
        {
            // Uses the same guard as InitializeSubRegions, but shows the multi-spec list in the
            // shared region.
            if (_regionManager.Regions.ContainsRegionWithName("ProductPackMainRegion"))
            {
                _regionManager.RequestNavigate("ProductPackMainRegion", "MultipleSpecProductListView");//多规格关联
            }
            else
            {
                _logger.Info($"区域尚未可用: ProductPackMainRegion");
            }
        }

        /// <summary>
        /// 是否导航的目标
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns></returns>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse an existing instance for any navigation to this view
            // instead of creating a new one, so OnNavigatedTo is what resets the state each time.
            return true;
        }

        /// <summary>
        /// 离开导航前
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
        #endregion
    }
}
