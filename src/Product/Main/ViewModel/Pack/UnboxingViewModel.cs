/*
 * Drives a dialog that either unpacks packed stock into single items or consolidates single items
 * into packs, with the mode chosen by a navigation parameter. OnNavigatedTo reads that flag and a
 * JSON-serialized PackProductInfo, sets the title and status texts, stores the pack size in
 * SlaveNum, and starts a background stock query that refreshes the quantities on the same info
 * object. Each edit of UnboxingCount recomputes SingleCount from SlaveNum. Confirm validates the
 * input and sends one OpenProductPackReq to the unpack or consolidate service call under a loading
 * overlay. On success it closes the dialog through Cancel, so OnNavigatedTo must have run first to
 * supply packProductInfo and SlaveNum.
 */
using Cashier.Common.Toast;
using Infrastructure.Interfaces;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Product.Core.Interfaces;
using Product.Main.Views.Pack;
using Product.Model.Pack;
using Product.Model.Request.PackReq;
using Product.Model.Response;
using Product.Service;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Product.Main.ViewModel.Pack
{
    /// <summary>
    /// View model for UnboxingView; implements INavigationAware so its state comes from navigation
    /// parameters instead of constructor arguments.
    /// </summary>
    public class UnboxingViewModel : BindableBase, INavigationAware
    {
        private readonly IContainerProvider _containerProvider;
        private readonly INavRegionManager _navRegionManager;
        private readonly ILsLogger _logger;
        private readonly ProductStockService _productStockService;
        /// <summary>
        /// Held as the interface, although the constructor receives the concrete
        /// ProductPackService.
        /// </summary>
        private readonly IProductPackService _productPackService;
        /// <summary>
        /// Assigned by Loaded when the view raises LoadedCommand.
        /// </summary>
        public UnboxingView _currentView;

        #region 字段

        /// <summary>
        /// 是否是拆箱(false-合箱)
        /// </summary>
        private bool _isUnBoxing;
        
        /// <summary>
        /// 标题
        /// </summary>
        private string _titleText;
        
        /// <summary>
        /// 包装商品信息
        /// </summary>
        private PackProductInfo _packProductInfo;

        /// <summary>
        /// 主图
        /// </summary>
        private string _coverImageAddress;

        /// <summary>
        /// 商品名称
        /// </summary>
        private string _pName;

        /// <summary>
        /// 装箱数
        /// </summary>
        private decimal _slaveNum;

        /// <summary>
        /// 装箱状态
        /// </summary>
        private string _statusText;

        /// <summary>
        /// 拆箱/并箱数
        /// </summary>
        private string _unboxingCount;

        /// <summary>
        /// 单品配货
        /// </summary>
        private string _singleCount;

        /// <summary>
        /// 单品单位
        /// </summary>
        private string _singleUnit;

        #endregion

        #region 属性

        /// <summary>
        /// 是否是拆箱(false-合箱)
        /// </summary>
        public bool IsUnBoxing
        {
            get { return _isUnBoxing; }
            set
            {
                if (_isUnBoxing == value) return;
                _isUnBoxing = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string TitleText
        {
            get { return _titleText; }
            set
            {
                if (string.Equals(_titleText, value, StringComparison.Ordinal)) return;
                _titleText = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 包装商品信息
        /// </summary>
        public PackProductInfo packProductInfo
        {
            get { return _packProductInfo; }
            set
            {
                if (Equals(_packProductInfo, value)) return;
                _packProductInfo = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 主图
        /// </summary>
        public string CoverImageAddress
        {
            get { return _coverImageAddress; }
            set
            {
                if (string.Equals(_coverImageAddress, value, StringComparison.Ordinal)) return;
                _coverImageAddress = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string pName
        {
            get { return _pName; }
            set
            {
                if (string.Equals(_pName, value, StringComparison.Ordinal)) return;
                _pName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 装箱数
        /// </summary>
        public decimal SlaveNum
        {
            get { return _slaveNum; }
            set
            {
                if (Equals(_slaveNum, value)) return;
                _slaveNum = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 装箱状态
        /// </summary>
        public string StatusText
        {
            get { return _statusText; }
            set
            {
                if (string.Equals(_statusText, value, StringComparison.Ordinal)) return;
                _statusText = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 拆箱/并箱数
        /// </summary>
        public string UnboxingCount
        {
            get { return _unboxingCount; }
            set
            {
                if (string.Equals(_unboxingCount, value, StringComparison.Ordinal)) return;
                // SetProperty stores the text and raises change notification, so the bound input
                // updates before SingleCount is derived from it.
                this.SetProperty(ref _unboxingCount, value);
                if (!string.IsNullOrEmpty(value))
                {
                    // Single-item quantity equals the entered pack count times the pack size, kept
                    // to at most two decimals: "3" with SlaveNum 12 gives "36", and "3" with
                    // SlaveNum 0.5 gives "1.5".
                    SingleCount = (_unboxingCount.ToDecimal() * this.SlaveNum).ToString("0.##");
                }
                else
                {
                    // Clearing the count also clears the derived value, so no stale total stays
                    // shown.
                    SingleCount = null;
                }
            }
        }

        /// <summary>
        /// 单品配货
        /// </summary>
        public string SingleCount
        {
            get { return _singleCount; }
            set
            {
                if (string.Equals(_singleCount, value, StringComparison.Ordinal)) return;
                _singleCount = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 单品单位
        /// </summary>
        public string SingleUnit
        {
            get { return _singleUnit; }
            set
            {
                if (string.Equals(_singleUnit, value, StringComparison.Ordinal)) return;
                _singleUnit = value;
                OnPropertyChanged();
            }
        }
        #endregion

        /// <summary>
        /// 取消
        /// </summary>
        public DelegateCommand CancelCommand => new DelegateCommand(Cancel);

        /// <summary>
        /// 确定
        /// </summary>
        public DelegateCommand ConfirmCommand => new DelegateCommand(Confirm);

        /// <summary>
        /// 加载完成
        /// </summary>
        public DelegateCommand<UnboxingView> LoadedCommand => new DelegateCommand<UnboxingView>(Loaded);

        /// <summary>
        /// Services arrive through the Prism container; no state is loaded here.
        /// </summary>
        public UnboxingViewModel(IContainerProvider containerProvider, INavRegionManager navRegionManager, ILsLogger logger,
            ProductStockService productStockService, ProductPackService productPackService)
        {
            _containerProvider = containerProvider;
            _navRegionManager = navRegionManager;
            _logger = logger;
            _productStockService = productStockService;
            _productPackService = productPackService;
        }

        /// <summary>
        /// Keeps a reference to the view instance that raised LoadedCommand.
        /// </summary>
        private void Loaded(UnboxingView currentView)
        {
            _currentView = currentView;
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void Cancel()
        {
            // Closes UnboxingView in the "MaskHost_NoClose" mask region; Confirm also calls this
            // to dismiss the dialog after a successful operation.
            _navRegionManager.CloseNavMaskHostRegion("MaskHost_NoClose", nameof(UnboxingView), true); 
        }

        /// <summary>
        /// 确定
        /// </summary>
        private async void Confirm()
        {
            // The count is checked before the product, so an empty entry is reported even when
            // packProductInfo is also missing.
            if (string.IsNullOrEmpty(UnboxingCount))
            {
                Toast.ShowTwo("请输入数量");
                return;
            }

            // packProductInfo is null when navigation gave no usable JSON; the same message is
            // shown in OnNavigatedTo.
            if (packProductInfo is null)
            {
                Toast.Show(Strings.Unboxing1, MessageBoxImage.None);
                return;
            }

            // Both service calls take the same request: the pack's master ids plus the count
            // parsed from the text box.
            OpenProductPackReq productPackReq = new OpenProductPackReq()
            {
                MasterId = packProductInfo.MasterId,
                MasterSpecId = packProductInfo.MasterSpecId,
                Num = this.UnboxingCount.ToDecimal()
            };

            // Starts as a non-null instance but is always replaced by the awaited service result,
            // which may itself be null.
            ProductResBase<string> result = new ProductResBase<string>();
            LoadingWindowHelper.ShowLoading("操作中...");
            try
            {
                // True means unpack, false means consolidate; the same flag picks the success
                // message below.
                if (IsUnBoxing)
                {
                    result = await _productPackService.ManualUnpacking(productPackReq);
                }
                else
                {
                    result = await _productPackService.ContainerConsolidation(productPackReq);
                }
                // The overlay is closed before any toast is shown so the message is visible; the
                // catch block closes it too because an exception skips this line.
                LoadingWindowHelper.CloseLoading();
                string msg = string.Empty;
                if (result != null && result.Success)
                {
                    msg = IsUnBoxing ? "拆箱成功" : "合箱成功";
                    // On success the dialog closes before the toast appears.
                    Cancel();
                }
                else
                {
                    // Falls back to a generic text when the result is null or carries no message.
                    msg = string.IsNullOrEmpty(result?.Message) ? "操作异常" : result?.Message;
                }
                Toast.ShowTwo(msg);
            }
            catch (Exception ex)
            {
                LoadingWindowHelper.CloseLoading();
                // Failures are only logged; the user sees no toast in this path.
                _logger.Error("拆合箱错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 查询库存
        /// </summary>
        private async void QueryStockQuantity()
        {
            // Runs as async void from OnNavigatedTo, so every exception has to be caught here or
            // it would escape with no caller to observe it.
            try
            {
                // Queries both the packed spec and the single-item spec in one batch request.
                var speIds = new List<long>() { packProductInfo.MasterSpecId, packProductInfo.SlaveSpecId };
                var result = await _productStockService.GetBatchInventory(new Model.Request.InvBatchInfoReq { productSpecIdList = speIds });
                // An empty or missing inventory list leaves packProductInfo untouched and skips
                // the cache update.
                if (result is not null && result.InventoryInfoReq != null && result.InventoryInfoReq.Any())
                {
                    //更新缓存
                    _productStockService.UpdateCoverBatchSync(result.InventoryInfoReq);

                    // Each quantity is overwritten only when its spec id appears in the reply;
                    // otherwise the value from the navigation JSON stays.
                    var productItem = result.InventoryInfoReq.Find(f => f.ProductSpecId == packProductInfo.MasterSpecId);
                    packProductInfo.MasterNum = productItem == null ? packProductInfo.MasterNum : productItem.InvQuantity.ToDecimal();
                    var productSpec = result.InventoryInfoReq.Find(f => f.ProductSpecId == packProductInfo.SlaveSpecId);
                    packProductInfo.SlaveInvQuanity = productSpec == null ? packProductInfo.SlaveInvQuanity : productSpec.InvQuantity.ToDecimal();
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"拆箱合箱-查询库存失败，原因：{ex.Message}");
            }
        }

        #region INavigationAware
        /// <summary>
        /// Returning true lets Prism reuse an existing instance, and OnNavigatedTo then overwrites
        /// the mode, texts, product and pack size; UnboxingCount and SingleCount are not reset
        /// there.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // A missing parameter yields false, which selects consolidation.
            this.IsUnBoxing = navigationContext.Parameters.GetValue<bool>("isUnBoxing");
            this.TitleText = this.IsUnBoxing ? Strings.Unboxing4 : Strings.Unboxing5;
            this.StatusText = this.IsUnBoxing ? Strings.Add : Strings.扣减;

            // Text that deserializes to null, such as the JSON literal null, is caught by the
            // check below.
            string jsondata = navigationContext.Parameters.GetValue<string>("jsondata");
            this.packProductInfo = JsonConvert.DeserializeObject<PackProductInfo>(jsondata);
            if (packProductInfo is null)
            {
                Toast.Show(Strings.Unboxing1, MessageBoxImage.None);
                return;
            }

            // Set only after the null check; UnboxingCount multiplies by this value, so it must be
            // in place before the user types a count.
            this.SlaveNum = packProductInfo.SlaveNum.ToDecimal();

            // Not awaited: navigation finishes while the stock query runs, and its results change
            // packProductInfo's fields later.
            QueryStockQuantity();
        }
        #endregion
    }
}
