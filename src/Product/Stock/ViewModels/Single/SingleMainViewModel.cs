/*
 * Shows one of four stock operation panels (in, out, check, cancel) for a single product and keeps
 * that panel fed with the product. Setting OpType swaps OpChildContent to the matching view. The
 * view and its view model are resolved from the Prism container the first time that type is shown
 * and reused afterwards. After each switch, the stored product and price flag are pushed into the
 * newly shown view model through InitProduct, so the product survives a switch. Init re-runs the
 * switch for the current OpType, and UnLoad drops every cached view and view model so the next
 * switch resolves new ones.
 */
using Prism.Ioc;
using Product.Infrastructure.Enums;
using Product.Stock.Views.Single;
using System.Windows.Controls;
using System.Windows;
using Product.Model.Stock;
using Infrastructure.DTO.Product;

namespace Product.Stock.ViewModels.Single
{
    /// <summary>
    /// 单个商品的出入管理
    /// </summary>
    public class SingleMainViewModel : Product.Model.ProductBaseViewModel
    {
        #region 出入操作所在页面

        /// <summary>
        /// 依赖
        /// </summary>
        private readonly IContainerProvider _containerProvider;

        /// <summary>
        /// 入库页面
        /// </summary>
        private WarehouseInViewModel warehouseInVM;

        /// <summary>
        /// Each view and its view model are cached as a pair; both stay null until their operation
        /// type is first shown, and UnLoad sets them back to null.
        /// </summary>
        private WarehouseInView warehouseInView;

        /// <summary>
        /// 出库页面
        /// </summary>
        private WarehouseOutViewModel warehouseOutVM;

        private WarehouseOutView warehouseOutView;

        /// <summary>
        /// 盘点页面
        /// </summary>
        private WarehouseCheckViewModel warehouseCheckVM;

        private WarehouseCheckView warehouseCheckView;

        /// <summary>
        /// 作废页面
        /// </summary>
        private WarehouseCancelViewModel warehouseCancelVM;

        private WarehouseCancelView warehouseCancelView;

        #endregion

        /// <summary>
        /// 当前商品信息
        /// </summary>
        private StockListInfo pi;

        /// <summary>
        /// The product row currently shown; InitProduct reads its Tag as the stock details handed
        /// to the child view model.
        /// </summary>
        public StockListInfo Current
        {
            get => pi;
            set
            {
                if (Equals(pi, value))
                {
                    return;
                }

                pi = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// 是否是最低入库价格
        /// </summary>
        private bool _isLastPrice;

        /// <summary>
        /// 出入库操作类别
        /// </summary>
        private FenverelStoreOpType _opType;

        /// <summary>
        /// Setting a different value swaps the visible panel; assigning the value it already holds
        /// does nothing, so the child view model is not initialised again.
        /// </summary>
        public FenverelStoreOpType OpType
        {
            get { return _opType; }
            set
            {
                if (_opType == value)
                {
                    return;
                }

                SetProperty(ref _opType, value);

                // Runs after SetProperty has stored the field, because OpTypeChanged switches on
                // _opType rather than on the value passed in.
                OpTypeChanged();
            }
        }

        /// <summary>
        /// 出入库操作页面
        /// </summary>
        private UserControl pj;

        public UserControl OpChildContent
        {
            get => pj;
            set
            {
                if (Equals(pj, value))
                {
                    return;
                }

                pj = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        ///  构造
        /// </summary>
        /// <param name="containerProvider"></param>
        public SingleMainViewModel(IContainerProvider containerProvider)
        {
            _containerProvider = containerProvider;
        }

        /// <summary>
        /// 出入库操作类型变换显示
        /// </summary>
        private void OpTypeChanged()
        {
            switch (_opType)
            {
                case FenverelStoreOpType.StorageIn:

                    if (warehouseInView == null)
                    {
                        warehouseInView = _containerProvider.Resolve<WarehouseInView>();
                    }

                    if (warehouseInVM == null)
                    {
                        warehouseInVM = _containerProvider.Resolve<WarehouseInViewModel>();
                    }

                    // DataContext is reassigned on every switch; this is what binds a freshly
                    // resolved view to its view model the first time.
                    warehouseInView.DataContext = warehouseInVM;

                    OpChildContent = warehouseInView;

                    break;

                case FenverelStoreOpType.StorageOut:

                    if (warehouseOutView == null)
                    {
                        warehouseOutView = _containerProvider.Resolve<WarehouseOutView>();
                    }

                    if (warehouseOutVM == null)
                    {
                        warehouseOutVM = _containerProvider.Resolve<WarehouseOutViewModel>();
                    }

                    warehouseOutView.DataContext = warehouseOutVM;

                    OpChildContent = warehouseOutView;

                    break;

                case FenverelStoreOpType.StorageCheck:

                    if (warehouseCheckView == null)
                    {
                        warehouseCheckView = _containerProvider.Resolve<WarehouseCheckView>();
                    }

                    if (warehouseCheckVM == null)
                    {
                        warehouseCheckVM = _containerProvider.Resolve<WarehouseCheckViewModel>();
                    }

                    warehouseCheckView.DataContext = warehouseCheckVM;

                    OpChildContent = warehouseCheckView;

                    break;

                case FenverelStoreOpType.StorageCancel:

                    if (warehouseCancelView == null)
                    {
                        warehouseCancelView = _containerProvider.Resolve<WarehouseCancelView>();
                    }

                    if (warehouseCancelVM == null)
                    {
                        warehouseCancelVM = _containerProvider.Resolve<WarehouseCancelViewModel>();
                    }

                    warehouseCancelView.DataContext = warehouseCancelVM;

                    OpChildContent = warehouseCancelView;

                    break;

                default:
                    // Any value outside the four handled types clears the panel; InitProduct still
                    // runs below and also lands in its default branch.
                    OpChildContent = null;
                    break;
            }

            // Re-applies the last product and price flag to the view model just shown, so
            // switching from in to out keeps the same product; a null Current reaches the child
            // Init as a null stock.
            InitProduct(Current, _isLastPrice);
        }

        /// <summary>
        /// 外部调用初始化方法
        /// </summary>
        /// <param name="product"></param>
        /// <param name="isLastPrice"></param>
        public void InitProduct(StockListInfo product, bool isLastPrice)
        {
            // Called from outside with a new product and from OpTypeChanged with the stored one;
            // only the view model of the current OpType is initialised, so OpTypeChanged must
            // already have resolved the view model for this type.
            _isLastPrice = isLastPrice;

            Current = product;

            ProductStockExtendDto stock = null;

            if (Current != null)
            {
                // Tag holds the stock details; when it is not a ProductStockExtendDto, or the
                // product is null, the child view model receives null.
                stock = product.Tag as ProductStockExtendDto;
            }

            switch (_opType)
            {
                case FenverelStoreOpType.StorageIn:
                    warehouseInVM.Init(stock, isLastPrice);
                    break;

                case FenverelStoreOpType.StorageOut:
                    warehouseOutVM.Init(stock, isLastPrice);
                    break;

                case FenverelStoreOpType.StorageCheck:
                    warehouseCheckVM.Init(stock, isLastPrice);
                    break;

                case FenverelStoreOpType.StorageCancel:
                    warehouseCancelVM.Init(stock, isLastPrice);
                    break;

                default:
                    OpChildContent = null;
                    break;
            }
        }

        /// <summary>
        /// 组合界面切换到这个界面时候调用
        /// </summary>
        public void Init()
        {
            // Re-runs the switch for the unchanged OpType, re-attaching the cached panel and
            // pushing the stored product into it again.
            OpTypeChanged();
        }

        /// <summary>
        /// 卸载清理操作
        /// </summary>
        public void UnLoad()
        {
            // Set before the references are cleared. If OpType was not already StorageIn, the
            // setter first switches to the inbound panel, and the cleared fields then force fresh
            // resolution on the next switch.
            OpType = FenverelStoreOpType.StorageIn;

            warehouseInVM = null;
            warehouseInView = null;

            warehouseOutVM = null;
            warehouseOutView = null;

            warehouseCheckVM = null;
            warehouseCheckView = null;

            warehouseCancelVM = null;
            warehouseCancelView = null;
        }
    }
}
