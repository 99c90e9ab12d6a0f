/*
 * Builds the shift handover screen for the logged-in cashier: it gathers the current shift's
 * orders, payment flows, product and category totals and cash figures into bindable properties,
 * then saves the handover and logs out. The static PosShiftLog is the one shift record that
 * loading, saving, printing and the seven-day auto handover all read and write. InitShift resets
 * the bound state and runs LoadDataSync, which fills CurrSaleOrders, salePays, refundPays,
 * OrderItems, OrderCategoryItems, CashStaticsModel and finally OrderLst. SaveShift turns those
 * collections into stored shift items, so it has to run after a load. DoShift routes the view's
 * buttons to opening the cash drawer, a printed handover, or a handover without printing, each
 * behind its own permission check.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Cashier.Common.Toast;
using Cashier.Data;
using Cashier.Data.DAL;
using Cashier.Dtos;
using Cashier.Dtos.Order;
using Cashier.Dtos.Pay;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Helper;
using Cashier.Infrastructure.Model;
using Cashier.Infrastructure.Model.Pay;
using Cashier.Interfaces;
using Cashier.Main.Business.Shift;
using Cashier.Main.Mask;
using Cashier.Main.Views;
using Cashier.Model;
using Cashier.Model.Common.Converter;
using Cashier.Model.Context;
using Cashier.Model.DbEntity;
using Cashier.Model.Peripheral.Printing;
using Cashier.Model.Shift;
using Cashier.Service;
using Cashier.Service.Shift;
using Cashier.Service.Sys.Setting;
using Cashier.UIPro.Controls;
using Cashier.UIPro.Prompt;
using HardwareDevice;
using Member.Share.Servers;
using Infrastructure.DTO.Category;
using Infrastructure.Enums;
using Order.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Printer.Core.Interface;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using HandyControl.Controls;
using Infrastructure.Product;
using Shared.Language.Strings;
using Shared.Model;
using Shared.Services;

using Infrastructure;
using Cashier.Main.Views.Remark;
using IconTypeEnum = Cashier.UIPro.Prompt.IconTypeEnum;

namespace Cashier.Main.ViewModels
{
    // 班次管理
    public partial class ShiftViewModel : MiveDorViewModelBase, INavigationAware
    {
        /// <summary>
        /// Read on every cash statistics load and on every save to get settings as key/value pairs;
        /// nothing from it is cached in this class.
        /// </summary>
        private readonly SystemSettingService _systemSettingService = new SystemSettingService();
        private readonly IAppOrderService _orderService;
        /// <summary>
        /// Raised only while ChangeExpandMethod's loop runs, so the per-row OnExpandChanged
        /// callbacks wired in ExpandChanged ignore changes the button itself makes.
        /// </summary>
        private bool clickExpandBtning;
        private readonly IProductCategoryService _productCategoryService;

        /// <summary>
        /// Label for the collapsed state; the OrderDateExpand setter switches ExpandDesc between
        /// this and RetractStr.
        /// </summary>
        private readonly string ExpandStr = "展开明细";

        private readonly string RetractStr = "收起明细";

        /// <summary>
        /// Stores the two print-detail choices and the list of automatically closed shifts for the
        /// current user.
        /// </summary>
        private readonly UserService _userService = new UserService();

        private readonly NavManager _navManager;
        private readonly IContainerProvider _containerProvider;
        private readonly IMemberService _memberService;


        #region private filed

        /// <summary>
        /// Backing store for the static PosShiftLog property, so every instance of this view model
        /// shares one shift record for the whole process.
        /// </summary>
        private static PosShiftLog _shift;

        private readonly IPrinterModulsService _printerModulsService;
        /// <summary>
        /// Prints handover tickets through the printer module service, the same service that opens
        /// the cash drawer in DoShift and AuthorityConfirmShiftPrint.
        /// </summary>
        private readonly PrintShift _printShift;
        #endregion

        #region public prop

        /// <summary>
        /// Lazily resolves the current shift with double-checked locking. The outer null test skips
        /// the lock on the common path, and the inner test stops two threads that both saw null
        /// from each calling GetOrAddShift. The static _shiftService doubles as the lock object.
        /// The inner branch only runs when startup left the field unset, which is why it logs a
        /// warning. The setter neither locks nor validates, so assigning null makes the next read
        /// fetch or create the shift again.
        /// </summary>
        public static PosShiftLog PosShiftLog
        {
            get
            {
                if (_shift == null)
                {
                    lock (_shiftService)
                    {
                        if (_shift == null)
                        { 
                            _shift = _shiftService.GetOrAddShift(Global.UserInfo, GetPosWork(), Global.DeviceInfo,out var _);
                            _logger.Warn($"检查到当前班次为空，已重新进行了初始化。这可能是程序启动时未正确初始化造成的，请检查启动日志");
                        }
                    }
                }
                return _shift;
            }
            set
            {
                _shift = value;
            }
        }

        /// <summary>
        /// _logger and _shiftService are static because the static PosShiftLog getter and
        /// GetPosWork use them without an instance.
        /// </summary>
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger(); 
        private static readonly ShiftService _shiftService = new ShiftService();

        private DelegateCommand<string> productCheckCommand;
        private DelegateCommand<string> shiftCommand;

        private ICommand editRemarkCommand;
        private ICommand clearRemarkCommand;
        private ICommand sortCmd;

        private DelegateCommand rePrintCommand;
        
        private DelegateCommand changeExpandCommand;

        private DelegateCommand returnCommand;
        private ICommand openHandoverRecordCommand;

        /// <summary>
        /// Both default to the time the instance is built; their setters copy changes into
        /// ShiftModel as text.
        /// </summary>
        private DateTime? _startTime = DateTime.Now;
        private DateTime? _endTime = DateTime.Now;

        private string _shiftRemak;

        private ShiftModel _shiftModel;
        /// <summary>
        /// Orders of the current shift, replaced on every load by QueryOrderInfo.
        /// </summary>
        private List<SymeDorOrderDto> CurrSaleOrders;

        private List<PayDetailStatisticalModel> payDetailStatisticals;

        /// <summary>
        /// Filled by LoadDataSync by splitting payment flows on RefundFlowNo. QueryCashStatcic
        /// counts them and QueryPayDetail sums them, so both depend on the split having happened
        /// first.
        /// </summary>
        private List<SymeDorOrderFlowDto> salePays = new List<SymeDorOrderFlowDto>();

        private List<SymeDorOrderFlowDto> refundPays = new List<SymeDorOrderFlowDto>();

        private List<PosProductCategoryDto> productCategoryList;

        private List<SymeDorOrderDetailDto> orderDetailList;

        private List<SymeDorOrderDetailDto> orderItems;

        private List<SymeDorOrderDetailDto> orderCategoryItems;

        private decimal orderCategoryItemsCount = 0;
        private decimal orderCategoryItemsAmount = 0;

        /// <summary>
        /// The sale and refund counts set during loading are numbers of payment flows, not numbers
        /// of orders.
        /// </summary>
        private int physicOrderCount = 0;

        private int physicSaleCount = 0;
        private int physicRefundCount = 0;

        private int physicAllCount = 0;

        #region 模糊样式

        private double blurEffectRadius;

        #endregion

        private decimal ordersItemCount = 0;
        private decimal ordersItemAmount = 0;
        private string ordersItemAmountStr;

        private decimal storeQuantity;
        private decimal storeAmount;
        private string showStoreAmount;

        private ObservableCollection<PrintOrderItem> storeModeFlows;

        private ObservableCollection<PrintOrderItem> showStoreModeFlows;

        /// <summary>
        /// Rebuilt as a new collection on every load; InitShift empties it before loading starts.
        /// </summary>
        private ObservableCollection<ShiftData> orderLst;

        private string expandDesc;
        private bool orderDateExpand;

        /// <summary>
        /// Only one of the two list sort modes is active at a time, because SortMethod resets the
        /// other to Default.
        /// </summary>
        private SortType numSortType = SortType.Default;
        private SortType subtotalSortType = SortType.Default;

        /// <summary>
        /// Starts Hidden; InitShift then sets Visible or Collapsed from the imprest switch.
        /// </summary>
        private Visibility cashBoxVisibility = Visibility.Hidden;
        private bool _isPrintGoodsDetail;
        private bool _isPrintCategoryDetail;
        private bool isProduct;

        /// <summary>
        /// Holds cash received, cash refunded, imprest text and the handover cash total; SaveShift
        /// copies its ShiftAmount into the shift log.
        /// </summary>
        private CashStaticsModel cashStaticsModel;

        private bool openCashBox;

        /// <summary>
        /// InitShift clears this, but SaveShift saves ShiftModel.ActualAmount, not this property.
        /// </summary>
        private string actualAmount;
        private readonly IEventAggregator _eventAggregator;

        #endregion

        #region Command 命令

        /// <summary>
        /// Every command property follows one pattern: an equal value returns early, and any other
        /// value is stored and raises a change notification. InitCommand assigns them once from the
        /// constructor.
        /// </summary>
        public DelegateCommand<string> ProductCheckCommand
        {
            get => productCheckCommand;
            set
            {
                if (Equals(productCheckCommand, value)) return;
                productCheckCommand = value;
                OnPropertyChanged(nameof(ProductCheckCommand));
            }
        }

        public DelegateCommand<string> ShiftCommand
        {
            get => shiftCommand;
            set
            {
                if (Equals(shiftCommand, value))
                    return;

                shiftCommand = value;
                OnPropertyChanged(nameof(ShiftCommand));
            }
        }

        public ICommand EditRemarkCommand
        {
            get => editRemarkCommand;
            set
            {
                if (Equals(editRemarkCommand, value)) return;
                editRemarkCommand = value;
                OnPropertyChanged(nameof(EditRemarkCommand));
            }
        }

        public ICommand ClearRemarkCommand
        {
            get => clearRemarkCommand;
            set
            {
                if (Equals(clearRemarkCommand, value)) return;
                clearRemarkCommand = value;
                OnPropertyChanged(nameof(ClearRemarkCommand));
            }
        }

        public ICommand SortCmd
        {
            get => sortCmd;
            set
            {
                if (Equals(sortCmd, value)) return;
                sortCmd = value;
                OnPropertyChanged(nameof(SortCmd));
            }
        }

        public DelegateCommand RePrintCommand
        {
            get => rePrintCommand;
            set
            {
                if (Equals(rePrintCommand, value))
                    return;
                rePrintCommand = value;
                OnPropertyChanged(nameof(RePrintCommand));
            }
        }

        public DelegateCommand ChangeExpandCommand
        {
            get => changeExpandCommand;
            set
            {
                if (Equals(changeExpandCommand, value))
                    return;
                changeExpandCommand = value;
                OnPropertyChanged(nameof(ChangeExpandCommand));
            }
        }

        /// <summary>
        /// Created on first read and reused afterwards; it closes whatever mask is open in
        /// OverlayRegion instead of navigating back.
        /// </summary>
        public override DelegateCommand ReturnCommand => returnCommand ?? (returnCommand = new DelegateCommand(() => { _navManager.CloseMask("OverlayRegion"); }));
        public ICommand OpenHandoverRecordCommand
        {
            get => openHandoverRecordCommand;
            set
            {
                if (Equals(openHandoverRecordCommand, value)) return;
                openHandoverRecordCommand = value;
                OnPropertyChanged(nameof(OpenHandoverRecordCommand));
            }
        }

        #endregion

        #region Prop Binding 已提供监听结果

        /// <summary>
        /// Keeps ShiftModel.StartTime in step as text; while ShiftModel is null the value is only
        /// kept here. InitShift writes ShiftModel.StartTime directly, so that path bypasses this
        /// setter.
        /// </summary>
        public DateTime? StartTime
        {
            get => _startTime;
            set
            {
                if (Equals(_startTime, value)) return;
                if (ShiftModel != null)
                {
                    ShiftModel.StartTime = value?.ToDateTimeString();
                }
                SetProperty(ref _startTime, value);
            }
        }

        /// <summary>
        /// Mirrors EndTime into the model the same way; a null value writes null text into the
        /// model.
        /// </summary>
        public DateTime? EndTime
        {
            get => _endTime;
            set
            {
                if (Equals(_endTime, value)) return;
                if (ShiftModel != null)
                {
                    ShiftModel.EndTime = value?.ToDateTimeString();
                }
                SetProperty(ref _endTime, value);
            }
        }

        /// <summary>
        /// Text coming back from RemarkView lands here and is copied into ShiftModel.ShiftRemak,
        /// which SaveShift writes to the log's Memo. The equality check runs first, so setting the
        /// same text again leaves the model alone, and a newly assigned ShiftModel keeps its own
        /// value until the text changes.
        /// </summary>
        public string ShiftRemak
        {
            get => _shiftRemak;
            set
            {
                if (Equals(_shiftRemak, value)) return;

                if (ShiftModel != null)
                {
                    ShiftModel.ShiftRemak = value;
                }

                SetProperty(ref _shiftRemak, value);
            }
        }

        public ShiftModel ShiftModel
        {
            get => _shiftModel;
            set
            {
                if (Equals(_shiftModel, value)) return;
                SetProperty(ref _shiftModel, value);
            }
        }

        public List<PayDetailStatisticalModel> PayDetailStatisticals
        {
            get => payDetailStatisticals;
            set
            {
                if (Equals(payDetailStatisticals, value))
                    return;
                payDetailStatisticals = value;
                OnPropertyChanged(nameof(PayDetailStatisticals));
            }
        }

        public List<PosProductCategoryDto> ProductCategoryList
        {
            get => productCategoryList;
            set
            {
                if (Equals(productCategoryList, value))
                    return;
                productCategoryList = value;
                OnPropertyChanged(nameof(ProductCategoryList));
            }
        }

        public List<SymeDorOrderDetailDto> OrderDetailList
        {
            get => orderDetailList;
            set
            {
                if (Equals(orderDetailList, value))
                    return;
                orderDetailList = value;
                OnPropertyChanged(nameof(OrderDetailList));
            }
        }

        public List<SymeDorOrderDetailDto> OrderItems
        {
            get => orderItems;
            set
            {
                if (Equals(orderItems, value))
                    return;
                orderItems = value;
                OnPropertyChanged(nameof(OrderItems));
            }
        }

        public List<SymeDorOrderDetailDto> OrderCategoryItems
        {
            get => orderCategoryItems;
            set
            {
                if (Equals(orderCategoryItems, value))
                    return;
                orderCategoryItems = value;
                OnPropertyChanged(nameof(OrderCategoryItems));
            }
        }

        public decimal OrderCategoryItemsCount
        {
            get => orderCategoryItemsCount;
            set
            {
                if (Equals(orderCategoryItemsCount, value))
                    return;
                orderCategoryItemsCount = value;
                OnPropertyChanged(nameof(OrderCategoryItemsCount));
            }
        }

        public decimal OrderCategoryItemsAmount
        {
            get => orderCategoryItemsAmount;
            set
            {
                if (Equals(orderCategoryItemsAmount, value))
                    return;
                orderCategoryItemsAmount = value;
                OnPropertyChanged(nameof(OrderCategoryItemsAmount));
            }
        }

        public int PhysicOrderCount
        {
            get => physicOrderCount;
            set
            {
                if (physicOrderCount == value)
                    return;
                physicOrderCount = value;
                OnPropertyChanged(nameof(PhysicOrderCount));
            }
        }

        private int PhysicSaleCount
        {
            get => physicSaleCount;
            set
            {
                if (physicSaleCount == value)
                    return;
                physicSaleCount = value;
                OnPropertyChanged(nameof(PhysicSaleCount));
            }
        }

        private int PhysicRefundCount
        {
            get => physicRefundCount;
            set
            {
                if (physicRefundCount == value)
                    return;
                physicRefundCount = value;
                OnPropertyChanged(nameof(PhysicRefundCount));
            }
        }

        public int PhysicAllCount
        {
            get => physicAllCount;
            set
            {
                if (physicAllCount == value)
                    return;
                physicAllCount = value;
                OnPropertyChanged(nameof(PhysicAllCount));
            }
        }

        /// <summary>
        ///     模糊半径
        /// </summary>
        public double BlurEffectRadius
        {
            get => blurEffectRadius;
            set
            {
                if (blurEffectRadius == value)
                    return;
                blurEffectRadius = value;
                OnPropertyChanged(nameof(BlurEffectRadius));
            }
        }

        public decimal OrdersItemCount
        {
            get => ordersItemCount;
            set
            {
                if (Equals(ordersItemCount, value))
                    return;
                ordersItemCount = value;
                OnPropertyChanged(nameof(OrdersItemCount));
            }
        }

        public decimal OrdersItemAmount
        {
            get => ordersItemAmount;
            set
            {
                if (Equals(ordersItemAmount, value))
                    return;
                ordersItemAmount = value;
                OnPropertyChanged(nameof(OrdersItemAmount));
            }
        }

        public string OrdersItemAmountStr
        {
            get => ordersItemAmountStr;
            set
            {
                if (Equals(ordersItemAmountStr, value))
                    return;
                ordersItemAmountStr = value;
                OnPropertyChanged(nameof(OrdersItemAmountStr));
            }
        }

        public decimal StoreQuantity
        {
            get => storeQuantity;
            set
            {
                if (Equals(storeQuantity, value))
                    return;
                storeQuantity = value;
                OnPropertyChanged(nameof(StoreQuantity));
            }
        }

        public decimal StoreAmount
        {
            get => storeAmount;
            set
            {
                if (Equals(storeAmount, value))
                    return;
                storeAmount = value;
                OnPropertyChanged(nameof(StoreAmount));
            }
        }

        public string ShowStoreAmount
        {
            get => showStoreAmount;
            set
            {
                if (Equals(showStoreAmount, value))
                    return;
                showStoreAmount = value;
                OnPropertyChanged(nameof(ShowStoreAmount));
            }
        }


        public ObservableCollection<PrintOrderItem> StoreModeFlows
        {
            get => storeModeFlows;
            set
            {
                if (Equals(storeModeFlows, value))
                    return;
                storeModeFlows = value;
                OnPropertyChanged(nameof(StoreModeFlows));
            }
        }

        public ObservableCollection<PrintOrderItem> ShowStoreModeFlows
        {
            get => showStoreModeFlows;
            set
            {
                if (Equals(showStoreModeFlows, value))
                    return;
                showStoreModeFlows = value;
                OnPropertyChanged(nameof(ShowStoreModeFlows));
            }
        }


        public ObservableCollection<ShiftData> OrderLst
        {
            get => orderLst;
            set
            {
                if (Equals(orderLst, value))
                    return;
                orderLst = value;
                OnPropertyChanged(nameof(OrderLst));
            }
        }

        public string ExpandDesc
        {
            get => expandDesc;
            set
            {
                if (Equals(expandDesc, value))
                    return;
                expandDesc = value;
                OnPropertyChanged(nameof(ExpandDesc));
            }
        }

        /// <summary>
        /// The setter also switches ExpandDesc between the retract and expand labels, so the button
        /// text always follows the flag.
        /// </summary>
        public bool OrderDateExpand
        {
            get => orderDateExpand;
            set
            {
                if (orderDateExpand == value)
                    return;
                orderDateExpand = value;
                OnPropertyChanged(nameof(OrderDateExpand));
                if (value)
                    ExpandDesc = RetractStr;
                else
                    ExpandDesc = ExpandStr;
            }
        }

        public SortType NumSortType
        {
            get => numSortType;
            set
            {
                if (numSortType == value)
                    return;
                numSortType = value;
                OnPropertyChanged(nameof(NumSortType));
            }
        }

        public SortType SubtotalSortType
        {
            get => subtotalSortType;
            set
            {
                if (subtotalSortType == value)
                    return;
                subtotalSortType = value;
                OnPropertyChanged(nameof(SubtotalSortType));
            }
        }

        public Visibility CashBoxVisibility
        {
            get => cashBoxVisibility;
            set
            {
                if (cashBoxVisibility == value)
                    return;
                cashBoxVisibility = value;
                OnPropertyChanged(nameof(CashBoxVisibility));
            }
        }

        /// <summary>
        /// Each change is written back through _userService at once, including the assignment
        /// InitShift makes from the stored value; an unchanged value writes nothing.
        /// </summary>
        public bool IsPrintGoodsDetail
        {
            get => _isPrintGoodsDetail;
            set
            {
                if (_isPrintGoodsDetail == value) return;
                SetProperty(ref _isPrintGoodsDetail, value);
                _userService.SavePrintShiftGoods(value);
            }
        }

        /// <summary>
        /// Stored the same way as IsPrintGoodsDetail; both flags go to the ticket printer and to
        /// the handover record view.
        /// </summary>
        public bool IsPrintCategoryDetail
        {
            get => _isPrintCategoryDetail;
            set
            {
                if (_isPrintCategoryDetail == value) return;
                SetProperty(ref _isPrintCategoryDetail, value);
                _userService.SavePrintShiftGoodsCategory(value);
            }
        }

        public bool IsProduct
        {
            get => isProduct;
            set
            {
                if (isProduct == value)
                    return;
                isProduct = value;
                OnPropertyChanged(nameof(IsProduct));
            }
        }

        public CashStaticsModel CashStaticsModel
        {
            get => cashStaticsModel;
            set
            {
                if (Equals(cashStaticsModel, value))
                    return;
                cashStaticsModel = value;
                OnPropertyChanged(nameof(CashStaticsModel));
            }
        }

        public bool OpenCashBox
        {
            get => openCashBox;
            set
            {
                if (openCashBox == value)
                    return;
                openCashBox = value;
                OnPropertyChanged(nameof(OpenCashBox));
            }
        }

        public string ActualAmount
        {
            get => actualAmount;
            set
            {
                if (Equals(actualAmount, value))
                    return;
                actualAmount = value;
                OnPropertyChanged(nameof(ActualAmount));
            }
        }

        #endregion


        /// <summary>
        /// Dependencies come from the container. PrintShift is built here from the printer module
        /// service, and the commands are created before any binding can read them.
        /// </summary>
        public ShiftViewModel(IRegionManager regionManager,
            NavManager navManager,
            IContainerProvider container,
            IEventAggregator eventAggregator,
            IAppOrderService orderService,
            IMemberService memberService,
            IPrinterModulsService printerModulsService,
            IProductCategoryService productCategoryService) : base(regionManager)
        {
            _printerModulsService = printerModulsService;
            _printShift = new PrintShift(_printerModulsService);
            _navManager = navManager;
            _orderService = orderService;
            _containerProvider = container;
            _memberService = memberService;
            _eventAggregator = eventAggregator;
            _productCategoryService = productCategoryService;
            InitCommand();
        }

        /// <summary>
        /// Finds the logged-in cashier among the store's active, non-deleted workers. When no row
        /// matches, it builds a worker from the session: ID from userId, name from accountName, and
        /// Uno as the ID in hexadecimal cut to 16 characters, so an ID of 255 gives Uno "FF". Any
        /// exception is logged and the empty PosWorker created at the start is returned, so callers
        /// never get null from here.
        /// </summary>
        public static PosWorker GetPosWork()
        {
            var posWorker = new PosWorker();
            try
            {
                // The where string filters by store and status, and both the LINQ where and Find
                // match the same ID, so the result is the first matching worker or null.
                var posW =
                                (from o in
                                     new EntityBaseDAL<PosWorker>().GetListByWhere(
                                         $"storeId={Global.UserInfo.user_info.storeId} and Ustatus='1' and deleteFlag=0 ")
                                 where o.ID == Global.UserInfo.userId.ToLong(0)
                                 select o)
                            .ToList().Find(o => o.ID == Global.UserInfo.userId.ToLong(0));
                if (posW == null)
                {
                    posW = new PosWorker
                    {
                        ID = Global.UserInfo.userId.ToLong(0),
                        Uname = Global.UserInfo.accountName,
                        Uno = Global.UserInfo.userId.ToLong(0).ToString("X").Length <= 16
                                      ? Global.UserInfo.userId.ToLong(0).ToString("X")
                                      : Global.UserInfo.userId.ToLong(0).ToString("X").Substring(0, 16)
                    };
                }

                posWorker = posW;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "加载收银员员信息失败");
            }

            return posWorker;
        }

        /// <summary>
        /// Wires each command to its handler; SortCmd, ProductCheckCommand and ShiftCommand take
        /// the button's string parameter.
        /// </summary>
        public void InitCommand()
        {
            ProductCheckCommand = new DelegateCommand<string>(DoProductCheck);
            ShiftCommand = new DelegateCommand<string>(DoShift);
            RePrintCommand = new DelegateCommand(RePrint);
            ChangeExpandCommand = new DelegateCommand(ChangeExpandMethod);
            EditRemarkCommand = new DelegateCommand(EditRemarkMethod);
            ClearRemarkCommand = new DelegateCommand(ClearRemarkMethod);
            SortCmd = new DelegateCommand<string>(SortMethod);
            OpenHandoverRecordCommand = new DelegateCommand(OnOpenHandoverRecord);
        }

        /// <summary>
        /// Opens the handover history in MainSecondRegion and passes the two print-detail flags as
        /// navigation parameters.
        /// </summary>
        private void OnOpenHandoverRecord()
        {
            var para = new NavigationParameters();
            para.Add("IsPrintGoodsDetail", IsPrintGoodsDetail);
            para.Add("IsPrintCategoryDetail", IsPrintCategoryDetail);
            _navManager.RequestNavigate<HandoverRecordListView>("MainSecondRegion", para);
        }

        // 修改排序方式
        // 点击为降序
        // 再次点击为升序
        private SortType ChangeSortType(SortType sortType)
        {
            // Cycle: Default goes to Desc, Desc to Asc, and Asc back to Desc; a column only
            // returns to Default when SortMethod resets it for the other column.
            if (sortType == SortType.Default)
            {
                sortType = SortType.Desc;
            }
            else
            {
                sortType = sortType == SortType.Asc ? SortType.Desc : SortType.Asc;
            }

            return sortType;
        }

        /// <summary>
        /// Picks the column by comparing the parameter to the localized text for Quantity, so the
        /// view has to pass that same localized header; any other value sorts by ProdPaidAmt. Each
        /// click assigns a newly sorted list, which raises the change notification. With no items
        /// nothing changes, not even the sort state. Example: the first click on Quantity sorts by
        /// SaleQuantity descending and sets the subtotal mode to Default.
        /// </summary>
        private void SortMethod(string type)
        {
            if (OrderItems.IsNullOrEmpty())
                return;
            if (type == Shared.Language.Helper.LocalizationHelper.GetString("Quantity"))
            {
                // 重新记录排序方式
                NumSortType = ChangeSortType(NumSortType);
                SubtotalSortType = SortType.Default;

                if (NumSortType == SortType.Desc)
                    OrderItems = OrderItems.OrderByDescending(p => p.SaleQuantity).ToList();
                else
                    OrderItems = OrderItems.OrderBy(p => p.SaleQuantity).ToList();
            }
            else
            {
                SubtotalSortType = ChangeSortType(SubtotalSortType);
                NumSortType = SortType.Default;

                if (SubtotalSortType == SortType.Desc)
                    OrderItems = OrderItems.OrderByDescending(p => p.ProdPaidAmt).ToList();
                else
                    OrderItems = OrderItems.OrderBy(p => p.ProdPaidAmt).ToList();
            }
        }

        private void ClearRemarkMethod()
        {
            ShiftRemak = string.Empty;
        }

        /// <summary>
        /// Needs the shiftTicketRemarks resource; without it the click does nothing and shows
        /// nothing. RemarkView gets the current text and a callback, and the callback writes the
        /// result through ShiftRemak so the model is updated too.
        /// </summary>
        private void EditRemarkMethod()
        {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.shiftTicketRemarks))
            {
                return;
            }
            NavigationParameters parameter = new NavigationParameters { { "remark", ShiftRemak }, { "callback", new Action<string>(result =>
            {
                ShiftRemak = result;

            })} };
            RegionManager.RequestNavigate("MaskHost", nameof(RemarkView), parameter);
        }

        /// <summary>
        /// int.TryParse leaves 0 in chooice when the text is not a number, so a bad parameter takes
        /// the open-drawer branch, and values other than 0, 1 and 2 do nothing. The confirmation
        /// view is resolved before the switch, including for case 0 where it is never shown. Each
        /// branch checks its own permission and returns quietly when it is missing.
        /// </summary>
        private void DoShift(string str)
        {
            int.TryParse(str, out var chooice);
            var tip = GlobalContainer.Resolve<ChangeShiftTipView>();
            switch (chooice)
            {
                case 0:
                    if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.shiftTicketOpenCashBox)) return;
                    _printerModulsService.OpenCash();
                    break;
                // 确认交班
                case 1:
                    if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.shiftTicketUpload)) return;
                    // The handover goes ahead only when the dialog returns true; false or null,
                    // such as a closed dialog, leaves the shift open.
                    tip.InitData(ShiftModel, Strings.ChangeShiftTip2);
                    if (Cashier.UIPro.Prompt.Toast.ShowDialogTopmostMask(tip) == true)
                    {

                        // 授权模态框
                        AuthorityConfirmShiftPrint();
                    }
                    break;
                // 交班不打印
                case 2:
                    // Handing over without printing needs the same upload permission as case 1.
                    if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.shiftTicketUpload)) return;

                    tip.InitData(ShiftModel, Strings.ChangeShiftTip3);
                    if (Cashier.UIPro.Prompt.Toast.ShowDialogTopmostMask(tip) == true)
                    {

                        // 授权模态框
                        AuthorityHandInButNotPrint();
                    }
                    break;
            }

            tip = null;
        }

        /// <summary>
        /// There is no try here. SaveShift logs its own failures, and logout is skipped after a
        /// failed save.
        /// </summary>
        private void AuthorityHandInButNotPrint()
        {
            // 保存交班
            if (!SaveShift())
            {
                ShowToast("交班数据异常");
                return;
            }

            // Logout is reached only after a successful save; the main view is resolved from the
            // container and handed to the logout.
            MainView mainView = _containerProvider.Resolve<MainView>();
            Pos.Instance.LogOut(mainView);
        }
        
        /// <summary>
        /// Steps run in the order save, print, open drawer, log out, and the ticket is printed by
        /// PosShiftLog.ID after the save has written that record. An exception while printing or
        /// opening the drawer is shown as a toast and stops the logout, but by then the shift is
        /// already saved.
        /// </summary>
        private void AuthorityConfirmShiftPrint()
        {
            try
            {
                // 保存交班
                if (!SaveShift())
                {
                    ShowToast("交班数据异常");
                    return;
                }
                // 打印小票，支持高拍仪拍照
                PrintShiftTicket();

                // 开钱箱
                _printerModulsService.OpenCash();

                MainView mainView = _containerProvider.Resolve<MainView>();
                Pos.Instance.LogOut(mainView);
            }
            catch (Exception ex)
            {
                ShowToast(ex.Message + "");
            }
        }

        // 初始化交班信息
        public void InitShift(bool synchronized = false)
        {
            // Builds a fresh ShiftModel from the session and the current shift, resets every bound
            // total and list, then loads the data. With synchronized true the load blocks without
            // the loading window and skips the auto-shift notice; AutoShift and ShiftLogout use
            // this path before saving. Otherwise the loading window is shown and load errors
            // appear as a toast. Any other exception is only logged, so the view can be left with
            // partly reset data.
            try
            {
                ShiftModel = new ShiftModel
                {
                    StartTime = PosShiftLog.Starttime,
                    UserName = Global.UserInfo.accountName,
                    Position = Global.UserInfo.cashierRoleName,
                    TerminalNo = Global.UserInfo.terminalNo,

                    StoreName = "[" + Global.UserInfo.user_info.storeCode + "]" + Global.UserInfo.user_info.storeName,
                    PosNo = Global.UserInfo.user_info.posNo,
                    UserId = Global.UserInfo.userId,
                };
                // 交班统计项，分几种数据的结构来读取，提供不同的读取方式
                PayDetailStatisticals = null;

                OrderItems = null;
                OrderCategoryItems = new List<SymeDorOrderDetailDto>();
                OrdersItemCount = 0;
                OrdersItemAmount = 0;
                OrdersItemAmountStr = string.Empty;

                // End time, handover time and date are stamped from the current clock as text; the
                // start time came from the shift log.
                ShiftModel.EndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                ShiftModel.ShiftTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                ShiftModel.ShiftDate = DateTime.Now.ToString("yyyy-MM-dd");
                // 记录
                OrderDateExpand = false;
                ExpandDesc = ExpandStr;

                // 打印小票时，附带着菜品详情
                IsPrintGoodsDetail = _userService.IsPrintShiftGoods();
                IsPrintCategoryDetail = _userService.IsPrintShiftGoodsCategory();

                // 列表数据
                OrderLst = new ObservableCollection<ShiftData>();

                IsProduct = false;
                // The imprest row collapses and takes no space when imprest is off.
                CashBoxVisibility = GlobalData.Instance.IsAmountOfImprest ? Visibility.Visible : Visibility.Collapsed;
                ShiftRemak = "";

                #region 加载数据

                if (synchronized)
                {
                    LoadData();
                }
                else
                {
                    LoadDataAsync();

                    // The auto-shift notice runs only on the interactive path, after the data has
                    // loaded.
                    NoticeAutoShit();
                }

                #endregion

                // Cleared at the end so an earlier entry does not carry over to the next handover.
                ActualAmount = "";
            }
            catch (Exception ex)
            {
                _logger.Error($"初始化交班数据----{ex}");
            }
        }

        private void NoticeAutoShit()
        {
            // Reports shifts that were closed automatically. The stored IDs are cleared before the
            // dialog opens, so the notice is shown once even if the dialog fails. Parsing or
            // lookup errors are logged and swallowed.
            try
            {
                var shitIdList = _userService.GetAutoShitIds(Global.UserInfo);

                if (shitIdList.Count > 0)
                {
                    // Span from the first stored shift's start to the last one's handover time,
                    // truncated to whole days: 9.5 days gives 9.
                    var days = (int)(DateTime.Parse(shitIdList[shitIdList.Count - 1].Shifttime) -
                                             DateTime.Parse(shitIdList[0].Starttime)).TotalDays;
                    ChangeShiftAutoNoticView changeShiftAutoNoticView =
                        GlobalContainer.Resolve<ChangeShiftAutoNoticView>();
                    _userService.ClearShitIdbyUser(Global.UserInfo);
                    changeShiftAutoNoticView.InitData(days, PosShiftLog.Starttime);
                    Cashier.UIPro.Prompt.Toast.ShowDialogTopmostMask(changeShiftAutoNoticView);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("自动交班提醒", ex);
            }
        }

        // 处理商品
        private void DoProductCheck(string par)
        {
            // Parameter "1" sets IsProduct true; anything else, including null, sets it false.
            IsProduct = par == "1";
        }

        // 加载异步简要信息
        private void LoadDataAsync()
        {
            // Blocks the caller until LoadData returns; the finally block closes the loading
            // window whether the load succeeded or threw.
            try
            {
                LoadingWindowHelper.ShowLoading("");
                LoadData();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "加载交班数据失败");
                ShowToast("加载交班数据失败：" + ex.Message);
            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }
        }

        private void LoadData()
        {
            // Runs LoadDataSync on a pool thread and blocks the caller until it ends. Task.WaitAll
            // wraps any exception in an AggregateException, which LoadDataAsync logs and shows; on
            // the synchronized path it reaches InitShift's catch instead.
            Task.WaitAll(new Task[]
            {
                Task.Run(async () =>
                {
                    await LoadDataSync();
                })
            });

        }

        // 直接交班
        public bool AutoShift()
        {
            // Closes the shift without the cashier only when it started more than seven days ago
            // and has at least one order; 7.0 days or less returns false, and an old empty shift
            // stays open. Example: a start 8 days ago with orders loads synchronously, saves with
            // auto set and returns true. Starttime must parse as a date, or DateTime.Parse throws
            // to the caller.
            if (PosShiftLog == null)
                return false;
            if ((DateTime.Now - DateTime.Parse(PosShiftLog.Starttime)).TotalDays <= 7)
                return false;

            if (!HasShiftData())
            {
                return false;
            }

            InitShift(true);
            SaveShift(true);
            return true;
        }

        /// <summary>
        /// 当前班次是否有数据
        /// </summary>
        /// <returns></returns>
        private bool HasShiftData()
        {
            // True only when the service returns a non-empty list for the current shift ID.
            List<SymeDorOrderDto> offlineOrders = _orderService.GetOrdersByShiftId(PosShiftLog.ID.ToLong(0));

            return offlineOrders.IsNotNullAndEmpty() ? true : false;
        }

        // 重新登陆让其交班
        public void ShiftLogout()
        {
            // Loads synchronously so OrderLst is complete before SaveShift reads it by position;
            // the save is not automatic, so it shows the success toast and records no auto-shift
            // ID.
            InitShift(true);
            SaveShift();
        }

        #region LoadData

        /// <summary>
        /// 加载本班次数据：订单、支付流水、商品与分类汇总、现金统计。
        /// OrderLst 按固定顺序：0 订单，1 付款，2 退款，3 实收（BuildShitItems 按位置读取）
        /// </summary>
        private Task LoadDataSync()
        {
            // Steps depend on each other: QueryOrderInfo runs first to supply order numbers, the
            // flows are split before QueryCashStatcic and QueryPayDetail read them, and
            // ProductCategoryList is loaded before QueryOrderCategoryItems looks up parents. With
            // no orders the payment and detail queries are skipped and empty lists are used. All
            // work is synchronous, and the returned task is already complete.
            var orderData = new ShiftData(Strings.OrderCount, "", 0);
            var orderNos = QueryOrderInfo(ref orderData).Select(o => o.OrderNo).ToList();
            var orderPays = orderNos.Count > 0 ? _orderService.GetOrderPaysByOrderIds(orderNos) : new List<SymeDorOrderFlowDto>();
            // A flow with any refund number counts as a refund; the received row later uses both
            // kinds together.
            salePays = orderPays.Where(o => string.IsNullOrEmpty(o.RefundFlowNo)).ToList();
            refundPays = orderPays.Where(o => !string.IsNullOrEmpty(o.RefundFlowNo)).ToList();
            OrderDetailList = orderNos.Count > 0 ? _orderService.GetOrderProductsByOrderIds(orderNos) : new List<SymeDorOrderDetailDto>();
            ProductCategoryList = _productCategoryService.GetAllSortedCategoryItems();
            // 每次加载用新的现金统计，避免重复累加
            CashStaticsModel = new CashStaticsModel();
            // Only flows whose PmSign maps to the cash payment type reach the cash statistics.
            QueryCashStatcic(orderPays.Where(o => o.PmSign.PmsignToPaymentType() == PmSignType.Cash).ToList());
            QueryOrderItems();
            QueryOrderCategoryItems();
            var lst = new List<ShiftData> { orderData };
            lst.AddRange(QueryPayDetail(orderPays));
            OrderLst = new ObservableCollection<ShiftData>(lst);
            return Task.CompletedTask;
        }

        // 班次
        private List<SymeDorOrderDto> QueryOrderInfo(ref ShiftData shiftData)
        {
            CurrSaleOrders = _orderService.GetOrdersByShiftId(PosShiftLog.ID.ToLong(0));

            // The earliest order time is taken from the last element and the latest from the
            // first, so the result depends on the service returning orders newest first. shiftData
            // is filled in place and becomes the order row in LoadDataSync.
            if (CurrSaleOrders.Count > 0)
            {
                ShiftModel.FirstOrderTime = CurrSaleOrders.LastOrDefault()?.OrderTime;
                ShiftModel.LastOrderTime = CurrSaleOrders.FirstOrDefault()?.OrderTime;
                ShiftModel.TotalQuantity = CurrSaleOrders.Count;
                // Orders whose status is neither sold nor returned count only in TotalQuantity:
                // statuses 1, 0, 4 and 2 give a total of 4, sold 2 and returned 1.
                ShiftModel.Quantity = GetSoldOrderCount(CurrSaleOrders);
                ShiftModel.BackQuantity = GetReturnOrderCount(CurrSaleOrders);
                if (ShiftModel.TotalQuantity > 0)
                {
                    shiftData.Amount = ShiftModel.TotalQuantity.ToString("N0");
                }
                if (ShiftModel.Quantity > 0)
                {
                    // Detail rows are added only for non-zero counts, and each carries the total
                    // order count as its quantity.
                    shiftData.Items.Add(new ShiftDataItem(Strings.销售笔数, ShiftModel.Quantity.ToString("N0") + Strings.笔,
                                                (int)ShiftModel.TotalQuantity, ""));
                }

                if (ShiftModel.BackQuantity > 0)
                {
                    shiftData.Items.Add(new ShiftDataItem(Strings.ReturnCount, ShiftModel.BackQuantity.ToString("N0") + Strings.笔,
                                                (int)ShiftModel.TotalQuantity, ""));
                }
                PhysicOrderCount = CurrSaleOrders.Count;
            }
            else
            {
                // With no orders the counts and model totals are set to zero, and the order row
                // keeps its empty amount and has no detail rows.
                PhysicOrderCount = 0;
                PhysicSaleCount = 0;
                PhysicRefundCount = 0;
                ShiftModel.TotalQuantity = 0;
                ShiftModel.Quantity = 0;
                ShiftModel.BackQuantity = 0;
            }
            return CurrSaleOrders;
        }
        /// <summary>
        /// Status 0 counts as a returned order.
        /// </summary>
        private static int GetReturnOrderCount(List<SymeDorOrderDto> offlineOrders)
        {
            return offlineOrders.Count(o => o.OrderStatus == 0);
        }

        /// <summary>
        /// Statuses 1, 4 and 5 all count as sold.
        /// </summary>
        private static int GetSoldOrderCount(List<SymeDorOrderDto> offlineOrders)
        {
            return offlineOrders.Count(o => o.OrderStatus == 1 || o.OrderStatus == 4 || o.OrderStatus == 5);
        }

        // 加载现金统计
        private void QueryCashStatcic(List<SymeDorOrderFlowDto> cashPays)
        {
            // When the shift_handover_show_cash_amount setting parses as true, both cash figures
            // show as "*"; a missing value leaves them visible, and false is the fallback for an
            // unparsable value.
            Dictionary<string, string> keyValuePairs = _systemSettingService.GetAllSystemSettings().ToDictionaryUnique(o => o.baseKey, o => o.baseValue);
            bool hiddenCash = false;
            if (keyValuePairs.TryGetValue("shift_handover_show_cash_amount", out var data))
            {
                hiddenCash = data.ToBoolean(false);
            }

            // 收款
            CashStaticsModel.CashAmount = cashPays.Where(a => string.IsNullOrEmpty(a.RefundFlowNo)).Sum(o => o.PaidAmt);
            // 退款
            CashStaticsModel.RefundCashAmount = cashPays.Where(a => !string.IsNullOrEmpty(a.RefundFlowNo)).Sum(o => o.PaidAmt);
            CashStaticsModel.ShowCashAmount = hiddenCash ? "*" : CashStaticsModel.CashAmount.ToStringEx();
            CashStaticsModel.ShowRefundCashAmount = hiddenCash ? "*" : CashStaticsModel.RefundCashAmount.ToStringEx();
            CashStaticsModel.AmountOfImprest = GetImprestString();
            CashStaticsModel.ShowBuyPlusMemberAmount = CashStaticsModel.BuyPlusMemberAmount.ToStringEx();
            // These counts cover payment flows of every payment type, not only cash.
            PhysicSaleCount = salePays.Count;
            PhysicRefundCount = refundPays.Count;
            // 设置数据
            CashStaticsModel.ShiftAmount = CashStaticsModel.ShiftAmount + PosShiftLog.Imprest + CashStaticsModel.CashAmount
                                           + CashStaticsModel.RefundCashAmount + CashStaticsModel.BuyPlusMemberAmount;
            // ShiftAmount above is the previous total plus imprest, cash received, the refund cash
            // sum and the plus-member amount, each added as stored. Example: imprest 100, cash 500
            // and refund flows summing to -50 give 550, while refund flows stored as positive
            // numbers would be added instead. The text here uses plain decimal ToString, not
            // FormatMoney.
            CashStaticsModel.ShowShiftAmount = CashStaticsModel.ShiftAmount.ToString();
        }

        /// <summary>
        /// Returns "-" when imprest is off; otherwise returns the shift log's imprest as text.
        /// </summary>
        private static string GetImprestString()
        {
            if (!GlobalData.Instance.IsAmountOfImprest)
            {
                return "-";
            }

            return PosShiftLog.Imprest.ToString();
        }

        // 销售数据 菜品销售
        private void QueryOrderItems()
        {
            // Rebuilt from OrderDetailList on every load. Lines with zero quantity or
            // ProductSaleType 1 are dropped, the rest are grouped by spec, product, name and
            // category, and groups whose quantity and subtotal both sum to zero are dropped too.
            // Example: one spec with lines of quantity 2 and subtotal 20 and of quantity -1 and
            // subtotal -10 gives one item of quantity 1 and subtotal 10.
            OrderItems = new List<SymeDorOrderDetailDto>();
            if (OrderDetailList.IsNullOrEmpty()) return;
            foreach (var item in OrderDetailList.Where(p => p.SaleQuantity != 0 && p.ProductSaleType != 1)
                                                .GroupBy(p => new
                                                {
                                                    p.SpecId,
                                                    p.ProductId,
                                                    p.ProductName,
                                                    p.CategoryId,
                                                    p.CategoryName,
                                                })
                                                .Select(g => new
                                                {
                                                    g.Key.SpecId,
                                                    g.Key.ProductId,
                                                    g.Key.ProductName,
                                                    g.Key.CategoryId,
                                                    g.Key.CategoryName,
                                                    SaleQuantity = g.Sum(o => o.SaleQuantity),
                                                    ProdPaidAmt = g.Sum(o => o.ProdPaidAmt),
                                                    ProdSubtotalAmt = g.Sum(o => o.ProdSubtotalAmt),

                                                    Price = OrderDetailList.FirstOrDefault(f => f.SpecId == g.Key.SpecId)?.ProdUnitAmt ?? 0,
                                                })
                                                .Where(x => x.SaleQuantity != 0 || x.ProdSubtotalAmt != 0)
                                                .ToList())
            {
                // Price, unit ID and unit name come from the first detail line with the same spec
                // in the full list, including lines the filter dropped, so a spec sold at several
                // prices shows only the first price.
                OrderItems.Add(new SymeDorOrderDetailDto
                {
                    SpecId = item.SpecId,
                    ProductId = item.ProductId,
                    ProductName = item.ProductName,
                    ProdPrice = item.Price,
                    UnitId = OrderDetailList.FirstOrDefault(f => f.SpecId == item.SpecId)?.UnitId ?? 0,
                    UnitName = OrderDetailList.FirstOrDefault(f => f.SpecId == item.SpecId)?.UnitName,
                    SaleQuantity = item.SaleQuantity,
                    ProdPaidAmt = item.ProdPaidAmt,
                    ProdSubtotalAmt = item.ProdSubtotalAmt,
                    CategoryId = item.CategoryId,
                    CategoryName = item.CategoryName,
                });
            }
            // The item totals sum ProdSubtotalAmt rather than ProdPaidAmt.
            OrdersItemCount = OrderItems.Sum(o => o.SaleQuantity);
            OrdersItemAmount = OrderItems.Sum(o => o.ProdSubtotalAmt);
            OrdersItemAmountStr = OrdersItemAmount.ToString();
        }

        // 菜品类别销售
        private void QueryOrderCategoryItems()
        {
            // Uses the same filter and zero-group rule as QueryOrderItems, grouped by category
            // instead.
            OrderCategoryItems = new List<SymeDorOrderDetailDto>();
            if (OrderDetailList.IsNullOrEmpty())
                return;
            var response = OrderDetailList.Where(p => p.SaleQuantity != 0 && p.ProductSaleType != 1).GroupBy(p => new
            {
                p.CategoryId,
                p.CategoryName,
            }).Select(g => new
            {
                g.Key.CategoryId,
                g.Key.CategoryName,
                SaleQuantity = g.Sum(o => o.SaleQuantity),
                ProdPaidAmt = g.Sum(o => o.ProdPaidAmt),
                ProdSubtotalAmt = g.Sum(o => o.ProdSubtotalAmt),
            })
                                                   .Where(x => x.SaleQuantity != 0 || x.ProdSubtotalAmt != 0)
                                                   .ToList();
            OrderCategoryItems = new List<SymeDorOrderDetailDto>();
            foreach (var item in response)
            {
                // Category IDs are compared as strings against the category list; an unknown
                // category gets parent 0, and then an empty parent name unless a category with ID
                // "0" exists.
                long parentCategoryId = ProductCategoryList.FirstOrDefault(f => f.Id == item.CategoryId.ToString())?.ParentId ?? 0;
                OrderCategoryItems.Add(new SymeDorOrderDetailDto
                {
                    CategoryId = item.CategoryId,
                    CategoryName = item.CategoryName,
                    ParentCategoryId = parentCategoryId,
                    ParentCategoryName = ProductCategoryList.FirstOrDefault(f => f.Id == parentCategoryId.ToString())?.PcName ?? "",
                    SaleQuantity = item.SaleQuantity,
                    ProdPaidAmt = item.ProdPaidAmt,
                    ProdSubtotalAmt = item.ProdSubtotalAmt,
                });
            }

            // Both lists start from the same filtered lines and dropped groups sum to zero, so
            // these totals equal OrdersItemCount and OrdersItemAmount.
            OrderCategoryItemsCount = OrderCategoryItems.Sum(o => o.SaleQuantity);
            OrderCategoryItemsAmount = OrderCategoryItems.Sum(o => o.ProdSubtotalAmt);
        }

        // 格式化金额
        private string FormatMoney(decimal num, bool abs = false)
        {
            // Puts the localized currency symbol before the number with two decimals and
            // culture-dependent group separators; with abs set, -12.5 becomes the symbol followed
            // by 12.50.
            return Strings.LocalCurrencySymbol + (abs ? Math.Abs(num) : num).ToString("N2");
        }

        // 支付详情
        private List<ShiftData> QueryPayDetail(List<SymeDorOrderFlowDto> orderPays)
        {
            // Builds the pay, refund and received rows in that order. The received amount is the
            // plain sum of sale and refund PaidAmt and its detail uses every flow, while the
            // refund row shows absolute values. Example: sales of 300 and refunds summing to -40
            // show pay 300, refund 40 and received 260.
            var salesPayData = new List<ShiftData>();
            // 付款行
            var shiftData = new ShiftData(Strings.PayAmount, "", 0);
            // 退款行
            var refundShiftData = new ShiftData(Strings.RefundAmt, "", 0);
            // 实收行
            var amountShitData = new ShiftData(Strings.Amount_Received, "", 0);
            var payAmount = salePays.Sum(o => o.PaidAmt);
            var refundAmount = refundPays.Sum(o => o.PaidAmt);
            shiftData.Amount = FormatMoney(payAmount);
            refundShiftData.Amount = FormatMoney(refundAmount, true);
            amountShitData.Amount = FormatMoney(payAmount + refundAmount);

            FillShiftDataPayItems(ref shiftData, salePays);
            FillShiftDataPayItems(ref refundShiftData, refundPays, true);
            FillShiftDataPayItems(ref amountShitData, orderPays);

            salesPayData.Add(shiftData);
            salesPayData.Add(refundShiftData);
            salesPayData.Add(amountShitData);
            return salesPayData;
        }

        /// <summary>
        /// 获取支付方式名称
        /// </summary>
        /// <param name="PmSign"></param>
        /// <param name="posOrderPays"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static string GetPayModeDisplayName(string PmSign, List<SymeDorOrderFlowDto> posOrderPays)
        {
            // A null sign throws before any lookup. Known payment types map to fixed localized
            // names. Any other type takes its name first from the first flow in posOrderPays with
            // the same sign, then from the global pay master list, and falls back to Other.
            if (PmSign == null) throw new ArgumentNullException("支付方式实体不能为null");
            switch (PmSign.PmsignToPaymentType())
            {
                case PmSignType.Scan:
                    return Strings.扫码支付;

                case PmSignType.Cash:
                    return Strings.现金支付;

                case PmSignType.Member:
                    return Strings.会员支付;

                case PmSignType.QrCode:
                    return Strings.离线码支付;

                case PmSignType.Merge:
                    return Strings.组合支付;

                case PmSignType.SharePay:
                    return Strings.分享付;

                case PmSignType.MiniPro:
                    return Strings.小程序支付;

                case PmSignType.MemberPoints:
                    return Strings.Points;
                case PmSignType.SchoolPay:
                    return Strings.扫呗校园通;

                case PmSignType.GroupVoucher_MeiTuan:
                    return Strings.美团团购;

                case PmSignType.GroupVoucher_DouYin:
                    return Strings.抖音团购;
                case PmSignType.GroupVoucher_TaoBao:
                        return Strings.淘宝闪购团购;
                case PmSignType.GroupMealPay:
                        return Strings.quarovoGroupMealAccess;
                default:
                    if (posOrderPays.IsNotNullAndEmpty())
                    {
                        // 优先使用订单中的支付方式名称
                        var orderPay = posOrderPays.FirstOrDefault(x => x.PmSign == PmSign);
                        if (orderPay != null)
                        {
                            return orderPay.PayName;
                        }
                    }
                    if (GlobalData.Instance.AllPayMasterList != null)
                    {
                        var payItem = GlobalData.Instance.AllPayMasterList.FirstOrDefault(x => x.PmSign == PmSign);
                        if (payItem != null )
                            return payItem.PmName;
                    }
                    break;
            }
            return Strings.Other;
        }

        // 设置支付方式
        // 将不同的支付集合 统一到相同列的表格数据中
        private void FillShiftDataPayItems(ref ShiftData data, List<SymeDorOrderFlowDto> posOrderPays, bool abs = false)
        {
            //  按照支付方式进行分组
            var groupList = posOrderPays
                                                    .GroupBy(p => new { p.PmSign, p.PayType })
                                                    .Select(p => new
                                                    {
                                                        TypeCode = p.Key.PmSign,
                                                        TypeName = GetPayModeDisplayName(p.Key.PmSign, posOrderPays),
                                                        ChlidTypeCode = p.Key.PayType.ToString(),
                                                        ChlidTypeName = EnumUtil.GetOnlinePaymentTypeDesc(p.Key.PayType),
                                                        Amount = p.Sum(o => o.PaidAmt),
                                                        Quantity = p.Count(),
                                                    })
                                                    .OrderBy(p => p.TypeCode).ToList();
            // Flows are grouped by sign and pay type and ordered by sign, and the row's Quantity
            // is the number of flows. Each sign then yields one item: ordinary types get a single
            // total, while Scan and QrCode get a parent total with one child for each pay type
            // whose amount is non-zero. Example: Scan with type 1 at 30 over 2 flows and type 2 at
            // 0 over 1 flow gives a parent of 30 over 3 flows and one child of 30 over 2.
            data.Quantity = groupList.Sum(x => x.Quantity);

            // 此逻辑 中有 多个支付方式名称相同的价格
            // 将不同的支付集合 统一到相同列的表格数据中
            // 记录已收集的
            List<string> result = new List<string>();
            foreach (var item in groupList)
            {
                // result records the signs already written, so a sign that spans several pay types
                // is written once with all its groups merged.
                if (!result.Contains(item.TypeCode))
                {
                    result.Add(item.TypeCode);
                    var sameTypeGroups = groupList.Where(x => x.TypeCode == item.TypeCode).ToList();

                    // 必须使用 子项名称做详情
                    if (item.TypeCode.PmsignToPaymentType() != PmSignType.QrCode && item.TypeCode.PmsignToPaymentType() != PmSignType.Scan)
                    {
                        data.Items.Add(new ShiftDataItem(item.TypeName, FormatMoney(sameTypeGroups.Sum(x => x.Amount), abs),
                                                         sameTypeGroups.Sum(x => x.Quantity), item.TypeCode));
                    }
                    else
                    {
                        var total = sameTypeGroups.Sum(x => x.Amount);
                        ShiftDataItem itemShiftDataItem = new ShiftDataItem(item.TypeName, FormatMoney(total, abs),
                                                                             sameTypeGroups.Sum(x => x.Quantity), item.TypeCode);
                        foreach (var chlid in sameTypeGroups)
                        {
                            if (chlid.Amount != 0)
                            {
                                // A child whose pay type has no description gets the fixed
                                // fallback label.
                                itemShiftDataItem.Items.Add(new ShiftDataItem(
                                        String.IsNullOrEmpty(chlid.ChlidTypeName) ? "商家确认收款" : chlid.ChlidTypeName,
                                        FormatMoney(chlid.Amount, abs), chlid.Quantity, chlid.ChlidTypeCode));
                            }
                        }
                        data.Items.Add(itemShiftDataItem);
                    }
                }
            }
        }
        #endregion

        // 保存班次数据
        public bool SaveShift(bool auto = false)
        {
            // Every step runs inside one try. A failure is only logged and no toast is shown.
            // Callers such as AuthorityConfirmShiftPrint check the returned result before they
            // print, open the drawer and log out.
            bool shiftSaved = false;
            try
            {
                #region PosShitLog

                // When the blind_person setting parses as true, the counted cash from
                // ShiftModel.ActualAmount is saved; otherwise "-" is stored.
                Dictionary<string, string> keyValuePairs = _systemSettingService.GetAllSystemSettings().ToDictionaryUnique(o => o.baseKey, o => o.baseValue);
                bool blindPerson = false;

                if (keyValuePairs.TryGetValue("blind_person", out var data))
                {
                    blindPerson = data.ToBoolean(false);
                }

                // 结束时间
                PosShiftLog.Enddealtime = ShiftModel.LastOrderTime;
                PosShiftLog.Firstdealtime = ShiftModel.FirstOrderTime;
                // 备注
                PosShiftLog.Memo = ShiftModel.ShiftRemak;
                // Automatic handovers get a fixed note in Err.
                if (auto)
                {
                    PosShiftLog.Err = "超7天未交班-自动交班";
                }

                PosShiftLog.Shifttime = DateTime.Now.ToDateTimeString();
                PosShiftLog.ActualAmount = blindPerson ? ShiftModel.ActualAmount.ToString() : "-";
                PosShiftLog.Status = 1;
                PosShiftLog.MallIncluded = false;
                // ProductIncluded follows the goods-detail print flag as it is at save time.
                PosShiftLog.ProductIncluded = IsPrintGoodsDetail;
                #endregion

                #region 交班项目
                // 班次明细项
                var shiftItems = BuildShitItems();
                // 商品大类
                var shiftProductItems = BuildShiftProductItem();
                // These builders read OrderLst, OrderItems and OrderCategoryItems from the last
                // load. BuildShitItems indexes OrderLst directly, so with fewer than three rows it
                // throws, and SaveShift logs it and returns false.
                var shiftProductCategoryItems = BuildShiftProductCategotyItem();

                // 保存班次
                PosShiftLog.ShiftAmount = CashStaticsModel.ShiftAmount;
                PosShiftLog.Quantity = ShiftModel.Quantity.ToInt(0);
                PosShiftLog.BackQuantity = ShiftModel.BackQuantity.ToInt(0);
                // The log and all three item lists are written in one call, and shiftSaved turns
                // true only after that call returns.
                _shiftService.SaveShift(PosShiftLog, shiftItems, shiftProductItems, shiftProductCategoryItems);
                shiftSaved = true;
                var posShiftLog = PosShiftLog;
                if (!auto)
                {
                    Cashier.UIPro.Prompt.Toast.Show("交班成功感叹号", IconTypeEnum.Success);
                }
                else
                {
                    // Automatic saves show no toast and instead record the log through
                    // SaveAutoShitIds.
                    _userService.SaveAutoShitIds(posShiftLog);
                }
                 // The upload queue is notified on both paths; if this throws, the save has
                 // already counted and true is still returned.
                 _containerProvider.Resolve<IOrderUploadQueue>().NotifyWork();

                #endregion
            }
            catch (Exception ex)
            {

                _logger.Error(ex, "交班数据异常");
            }

            return shiftSaved;
        }
        #region 重写交班模式
        /// <summary>
        /// Pay and refund rows become items with directions 0 and 1; the order and received rows
        /// are not saved. Index 4 is read only when the member switch is on and the list has more
        /// than four rows.
        /// </summary>
        private List<ShiftItem> BuildShitItems()
        {
            var shiftItems = new List<ShiftItem>();

            // 班次支付按支付方式统计
            // 支付方式是枚举值 ○

            // 付款
            shiftItems.AddRange(BuildShiftItems(OrderLst[1].Items, payDirection: 0, businessType: "0"));
            // 退款
            shiftItems.AddRange(BuildShiftItems(OrderLst[2].Items, payDirection: 1, businessType: "0"));
            // 加上会员项
            if (Global.MemberOpenSwitch && OrderLst.Count > 4)
            {
                shiftItems.AddRange(BuildShiftItems(OrderLst[4].Items, businessType: "2"));
            }
            return shiftItems;
        }

        /// <summary>
        /// Rows with children are flattened: each child becomes an item that carries its parent,
        /// and the parent itself is not written. Rows without children are written as they are,
        /// including a Scan parent whose children were all zero.
        /// </summary>
        private List<ShiftItem> BuildShiftItems(List<ShiftDataItem> shiftDataItems, int payDirection = 0, string businessType = "0")
        {
            var shiftItems = new List<ShiftItem>();
            foreach (var item in shiftDataItems)
            {
                // 分组的处理
                if (item.Items != null && item.Items.Count > 0)
                {
                    foreach (var subItem in item.Items)
                    {
                        shiftItems.Add(subItem.ToShiftItem(item, payDirection: payDirection, businessType: businessType));
                    }
                }
                else
                {
                    shiftItems.Add(item.ToShiftItem(null, payDirection: payDirection, businessType: businessType));
                }
            }

            return shiftItems;
        }

        // 商品
        private List<ShiftProductItem> BuildShiftProductItem()
        {
            // Copies the grouped product lines one to one; a null or empty list gives an empty
            // result.
            var items = new List<ShiftProductItem>();
            if (OrderItems.IsNotNullAndEmpty())
            {
                //只获取销售的菜品
                items.AddRange(OrderItems.Select(o => o.ToShiftProductItem()));
            }

            return items;
        }

        private List<ShiftProductCategoryItem> BuildShiftProductCategotyItem()
        {
            // Copies the category totals the same way.
            var items = new List<ShiftProductCategoryItem>();
            if (OrderCategoryItems.IsNotNullAndEmpty())
            {
                //只获取销售的菜品
                items.AddRange(OrderCategoryItems.Select(o => o.ToShiftProductCategoryItem()));
            }

            return items;
        }

        #endregion

        /// <summary>
        /// Prints the ticket for the current shift log ID with the two detail flags chosen on this
        /// screen.
        /// </summary>
        public void PrintShiftTicket(bool blindShift = false)
        {
            //打印交班小票，交班记录中也调用
            _printShift.Print(PosShiftLog.ID, IsPrintGoodsDetail, IsPrintCategoryDetail, false);
        }
        #region commond


        /// <summary>
        /// Flips the overall flag and sets every row to match; clickExpandBtning stays raised for
        /// the loop so the per-row callbacks do not flip the flag back partway through.
        /// </summary>
        private void ChangeExpandMethod()
        {
            OrderDateExpand = !OrderDateExpand;
            //单击展开  表示主动要求展开 其他其展开 暂时 跳过数据改变通知
            clickExpandBtning = true;
            foreach (var item in OrderLst)
            {
                item.IsExpand = OrderDateExpand;
            }

            clickExpandBtning = false;
        }

        private void RePrint()
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Returning true lets Prism reuse this instance for every navigation to the view.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Leaving the view clears the remark, and ShiftModel's copy too when a model exists.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            ShiftRemak = string.Empty;
        }

        /// <summary>
        /// Installs a callback on each current row: when every row is collapsed the overall flag
        /// turns off, and when every row is expanded it turns on, so the button text follows manual
        /// row toggles. Rows added later get no callback, and LoadDataSync replaces the collection,
        /// so the wiring has to be repeated after each load.
        /// </summary>
        private void ExpandChanged()
        {
            foreach (ShiftData item in OrderLst)
            {
                item.OnExpandChanged = () =>
                                       {
                                           //忽略在touch中的各种变化 导致的问题
                                           if (clickExpandBtning)
                                           {
                                               return;
                                           }

                                           // Example: with three rows and the flag on, collapsing
                                           // the last open row turns the flag off.
                                           if (OrderLst.Where(x => x.IsExpand).Count() == 0 && OrderDateExpand)
                                           {
                                               OrderDateExpand = false;
                                           }

                                           if (OrderLst.Where(x => !x.IsExpand).Count() == 0 && !OrderDateExpand)
                                           {
                                               OrderDateExpand = true;
                                           }
                                       };
            }
        }
        #endregion
    }
}
