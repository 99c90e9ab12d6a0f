/*
 * Runs the label printing screen. It keeps two working lists of products: one for shelf-price or
 * product labels and one for weighed pre-packed labels. Rows arrive from barcode scans, from an
 * in-page product picker, from the stock and category views, or from a navigation parameter, and
 * all of them pass through InitPriceOrSignLabelColl. The three label-type flags choose which list
 * drives the counts, titles, template checks and print path. The picker is built on demand, loads
 * product pages through a delayed background search, and hands its selection back through
 * CloseAction. OnNavigatedTo creates both lists, records the navigation journal and subscribes to
 * scans, so most commands depend on it having run first.
 */
using Cashier.Common;
using Cashier.Common.Event;
using Cashier.Common.Share;
using Cashier.Common.Util;
using Cashier.Dtos.Param;
using Cashier.UIPro.Extensions;
using Cashier.UIPro.Windows;
using Printer.Core.Enums;
using Printer.Core.Event;
using Printer.Core.Interface;
using Printer.Core.Models;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Infrastructure;
using Infrastructure.Enums;
using Product.Controls;
using Product.Core;
using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Core.Interfaces.Stock;
using Product.Model;
using Product.Service;
using HardwareDevice.Common.Enums;
using HardwareDevice.EleScale;
using HardwareDevice.EleScale.DataTransfer;
using HardwareDevice.Enums;
using Shared.Language.Helper;
using Shared.Util;
using System.Windows.Controls;
using System.Windows.Threading;
using Infrastructure.DTO.Product;
using Product.Main.CommonHelper;
using Infrastructure.DTO.Category;
using Shared.Language.Strings;
using Prism.Common;

namespace Product.Main.ViewModel
{
    /// <summary>
    /// Prism calls IsNavigationTarget, OnNavigatedTo and OnNavigatedFrom on this instance.
    /// IsNavigationTarget always returns true, so the same view model, with its lists and its
    /// shown-once popup flag, is reused every time the view is navigated to.
    /// </summary>
    public class LabelPrintingViewModel : ProductBaseViewModel, INavigationAware
    {
        /// <summary>
        /// 美食的区域管理
        /// </summary>
        public readonly IRegionManager _regionManager;

        private readonly INavRegionManager _navRegionManager;
        private readonly IContainerProvider _containerProvider;
        public readonly IEventAggregator _eventAggregator;
        public readonly IPrinterModulsService _printerModulsService;
        private readonly IProductDetailInfoService _productDetailInfoService;
        public readonly IProductStockList _productStockList;
        /// <summary>
        /// Paged product search used by ShowFirstPage to fill the picker grid; its out parameter
        /// supplies _totalPages.
        /// </summary>
        private readonly global::Infrastructure.Product.IProductService _productService;
        private readonly global::Infrastructure.Product.IProductCategoryService _productCategoryService;
        private readonly IDialogService _dialogService;
        private readonly IProductAdd _productAddService;
        private readonly IProductMainService _productMainService;
        private readonly DictionaryService _dictionaryService;
        /// <summary>
        /// Shows the short warnings used throughout, such as an empty list, a missing template, an
        /// unstable scale or an unknown barcode.
        /// </summary>
        private readonly global::Infrastructure.Interfaces.IToast Toast;
        /// <summary>
        /// One static NLog logger for the class; it records scale readings, scanned barcodes and
        /// scan-handling exceptions.
        /// </summary>
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 美食总的区域管理
        /// </summary>
        public IRegionManager TRegionManager
        {
            // Exposes the same region manager that the constructor stored, so views can navigate
            // through it.
            get { return _regionManager; }
        }

        /// <summary>
        /// 价格标签或者商品标签颜色
        /// </summary>
        private ObservableCollection<ProductInfo>? priceOrSignLabelColl;

        /// <summary>
        /// Shared by the shelf-price and product label modes, so switching between those two keeps
        /// the rows. It is null until OnNavigatedTo creates it. Applying a picker selection
        /// replaces it with a new collection, and because the setter compares references, that
        /// replacement always raises a change.
        /// </summary>
        public ObservableCollection<ProductInfo>? PriceOrSignLabelColl
        {
            get { return priceOrSignLabelColl; }
            set
            {
                if (Equals(priceOrSignLabelColl, value))
                {
                    return;
                }

                priceOrSignLabelColl = value;
                OnPropertyChanged(nameof(PriceOrSignLabelColl));
            }
        }


        /// <summary>
        /// 是称重预包装显示
        /// </summary>
        private ObservableCollection<ProductInfo>? prePackLabelColl;

        /// <summary>
        /// Holds the weighed rows: WeightWay is Weight or SlaveProductType is 11. Rows added
        /// together through InitPriceOrSignLabelColl are the same ProductInfo objects that also sit
        /// in PriceOrSignLabelColl, so a weight or quantity edited on one list shows on the other.
        /// </summary>
        public ObservableCollection<ProductInfo>? PrePackLabelColl
        {
            get { return prePackLabelColl; }
            set
            {
                if (Equals(prePackLabelColl, value))
                {
                    return;
                }

                prePackLabelColl = value;
                OnPropertyChanged(nameof(PrePackLabelColl));
            }
        }

        #region 属性

        /// <summary>
        /// 返回上一个页面
        /// </summary>
        private Action goBackAction;

        /// <summary>
        /// The constructor sets this to Goback. UpdateBarcodeMethod passes it to the product editor
        /// as "GoBack" so that editor can return to this page.
        /// </summary>
        public Action GoBackAction
        {
            get { return goBackAction; }
            set
            {
                if (Equals(goBackAction, value))
                {
                    return;
                }

                goBackAction = value;
                OnPropertyChanged(nameof(GoBackAction));
            }
        }

        /// <summary>
        /// Re-opens LabelPrintingView in the MaskHost region through the product navigation helper;
        /// this is the body of GoBackAction.
        /// </summary>
        private void Goback()
        {
            _navRegionManager.NavProductRegion("MaskHost", "标签打印", "LabelPrintingView", "");
        }

        private bool isCheckPriceLabel = true;

        /// <summary>
        /// Only the change to true does any work. It recounts Count and PrintCount from the shared
        /// list, switches both titles, shows the production-date picker when the in-use shelf
        /// template mentions produceDate, and publishes the shelf module. Setting it to false only
        /// stores the flag and does not touch the other two flags.
        /// </summary>
        public bool IsCheckPriceLabel
        {
            get { return isCheckPriceLabel; }
            set
            {
                if (isCheckPriceLabel == value)
                {
                    return;
                }

                if (value)
                {
                    // The list is null until OnNavigatedTo runs, so turning this on earlier would
                    // throw. Enumerable.Sum over nullable quantities skips nulls and gives 0 for
                    // an empty list, so .Value is safe: quantities 2, null and 3 give a PrintCount
                    // of 5.
                    Count = this.PriceOrSignLabelColl!.Count;
                    PrintCount = this.PriceOrSignLabelColl.Sum(t => t.Quantity).Value;

                    this.PrintTitle = Shared.Language.Strings.Strings.PrintShelf;
                    this.ContentTitle = "添加商品";
                    string context = _printerModulsService
                        .QueryPrintTemplateContentByIsUsing((int)EnumModuleTile.Shelf);

                    // When no in-use template text comes back, IsShowProduceDate keeps whatever
                    // value it already had.
                    if (!string.IsNullOrEmpty(context))
                    {
                        IsShowProduceDate = context.Contains(nameof(LabelPrintKeyType.produceDate));
                    }

                    // Tells subscribers which template module is now active, so other parts of the
                    // screen can follow the switch.
                    _eventAggregator.GetEvent<LabelPrintingChangeEvent>().Publish((int)EnumModuleTile.Shelf);
                }

                isCheckPriceLabel = value;
                OnPropertyChanged(nameof(IsCheckPriceLabel));
            }
        }

        private bool isCheckPrePackLabel;

        /// <summary>
        /// Same pattern as IsCheckPriceLabel, but it counts the pre-pack list, uses the pre-pack
        /// title and the weighed-product heading, checks the pre-pack template and publishes
        /// PrePacket.
        /// </summary>
        public bool IsCheckPrePackLabel
        {
            get { return isCheckPrePackLabel; }
            set
            {
                if (isCheckPrePackLabel == value)
                {
                    return;
                }

                if (value)
                {
                    Count = this.PrePackLabelColl!.Count;
                    PrintCount = this.PrePackLabelColl.Sum(t => t.Quantity).Value;

                    this.PrintTitle = Shared.Language.Strings.Strings.打印预包装标签;
                    this.ContentTitle = "添加称重商品";
                    string context = _printerModulsService.QueryPrintTemplateContentByIsUsing((int)EnumModuleTile.PrePacket);

                    if (!string.IsNullOrEmpty(context))
                    {
                        IsShowProduceDate = context.Contains(nameof(LabelPrintKeyType.produceDate));
                    }

                    _eventAggregator.GetEvent<LabelPrintingChangeEvent>().Publish((int)EnumModuleTile.PrePacket);
                }

                isCheckPrePackLabel = value;
                OnPropertyChanged(nameof(IsCheckPrePackLabel));
            }
        }

        private bool isCheckSignLabel;

        /// <summary>
        /// Same pattern as IsCheckPriceLabel, but it uses the product-label title and template and
        /// publishes Product. It counts the same shared list as the shelf mode.
        /// </summary>
        public bool IsCheckSignLabel
        {
            get { return isCheckSignLabel; }
            set
            {
                if (isCheckSignLabel == value)
                {
                    return;
                }

                if (value)
                {
                    Count = this.PriceOrSignLabelColl!.Count;
                    PrintCount = this.PriceOrSignLabelColl.Sum(t => t.Quantity).Value;

                    this.PrintTitle = Shared.Language.Strings.Strings.PrintProduct;
                    this.ContentTitle = "添加商品";
                    string context = _printerModulsService.QueryPrintTemplateContentByIsUsing((int)EnumModuleTile.Product);

                    if (!string.IsNullOrEmpty(context))
                    {
                        IsShowProduceDate = context.Contains(nameof(LabelPrintKeyType.produceDate));
                    }

                    _eventAggregator.GetEvent<LabelPrintingChangeEvent>().Publish((int)EnumModuleTile.Product);
                }

                isCheckSignLabel = value;
                OnPropertyChanged(nameof(IsCheckSignLabel));
            }
        }

        private bool isShowProduceDate;

        /// <summary>
        /// 是否显示选择生产日期
        /// </summary>
        public bool IsShowProduceDate
        {
            get
            {
                return isShowProduceDate;
            }
            set
            {
                if (isShowProduceDate == value)
                {
                    return;
                }

                isShowProduceDate = value;
                OnPropertyChanged(nameof(IsShowProduceDate));
            }
        }

        private int count;

        /// <summary>
        /// Number of rows in the active list. Print refuses to run while this is 0.
        /// </summary>
        public int Count
        {
            get
            {
                return count;
            }
            set
            {
                if (count == value)
                {
                    return;
                }

                count = value;
                OnPropertyChanged(nameof(Count));
            }
        }

        private int printcount;

        /// <summary>
        /// Total labels to print, the sum of Quantity over the active list. It appears in the
        /// confirmation text; with 3 rows of quantity 2 it is 6.
        /// </summary>
        public int PrintCount
        {
            get
            {
                return printcount;
            }
            set
            {
                if (printcount == value)
                {
                    return;
                }

                printcount = value;
                OnPropertyChanged(nameof(PrintCount));
            }
        }

        /// <summary>
        /// 打印标题
        /// </summary>
        private string printTitle = Shared.Language.Strings.Strings.PrintShelf;

        /// <summary>
        /// Shown as the print button text and inserted into the print confirmation question, so it
        /// changes with the label type.
        /// </summary>
        public string PrintTitle
        {
            get
            {
                return printTitle;
            }
            set
            {
                if (string.Equals(printTitle, value, StringComparison.Ordinal))
                {
                    return;
                }

                printTitle = value;
                OnPropertyChanged(nameof(PrintTitle));
            }
        }

        /// <summary>
        /// 页面标题
        /// </summary>
        private string title = Shared.Language.Strings.Strings.PrintLabels;

        /// <summary>
        /// Page heading. JumpToSelectProductMethod switches it to the picker heading, and
        /// ExitSelectProductMethod restores the print-labels text.
        /// </summary>
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                if (string.Equals(title, value, StringComparison.Ordinal))
                {
                    return;
                }

                title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// 右侧内容标题
        /// </summary>
        private string contentTitle = "添加商品";

        /// <summary>
        /// Heading over the add-products area. The pre-pack mode uses a weighed-products wording,
        /// and the other two modes share one wording.
        /// </summary>
        public string ContentTitle
        {
            get
            {
                return contentTitle;
            }
            set
            {
                if (string.Equals(contentTitle, value, StringComparison.Ordinal))
                {
                    return;
                }

                contentTitle = value;
                OnPropertyChanged(nameof(ContentTitle));
            }
        }

        /// <summary>
        /// 打印方式 false 新版 true 老版
        /// </summary>
        private bool oldPrint = true;

        /// <summary>
        /// 选择商品的内容
        /// </summary>
        private UserControl _selectProductContent;

        /// <summary>
        /// Non-null only while the product picker is open. JumpToSelectProductMethod builds the
        /// picker only when this is null, and ReturnMethod closes the picker instead of leaving the
        /// page while it is set.
        /// </summary>
        public UserControl SelectProductContent
        {
            get
            {
                return _selectProductContent;
            }

            set
            {
                if (Equals(_selectProductContent, value))
                {
                    return;
                }

                SetProperty(ref _selectProductContent, value, nameof(SelectProductContent));
            }
        }

        #endregion

        #region 标签颜色相关属性/标签
        //标签格子数量
        private int pageSize = 50;

        //获取的页数
        private int pagenumb = 1;

        /// <summary>
        /// Page total returned by the last search. ShowFirstPage compares pagenumb with it to
        /// decide whether more pages exist.
        /// </summary>
        private int _totalPages;
        /// <summary>
        /// Offsets used by SelectedTextMethod: the number keyboard opens 420 to the left of and 20
        /// below the tapped point.
        /// </summary>
        private readonly double KeyboardWidth = 420;
        private readonly double Keyboardheight = 20;

        private Visibility _searchVisibility;
        private string _productCode;

        /// <summary>
        /// Follows ProductCode: visible when there is search text, collapsed when there is none.
        /// </summary>
        public Visibility SearchVisibility
        {
            get => _searchVisibility;
            set
            {
                if (_searchVisibility == value)
                {
                    return;
                }

                SetProperty(ref _searchVisibility, value, nameof(SearchVisibility));
            }
        }

        /// <summary>
        /// 搜索的商品编码
        /// </summary>
        public string ProductCode
        {
            get => _productCode;
            set
            {
                if (string.Equals(_productCode, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref _productCode, value, nameof(ProductCode));
                // Recomputed after every real change, so clearing the code through
                // ClearSearchTextMethod also collapses it.
                SearchVisibility = !string.IsNullOrEmpty(ProductCode) ? Visibility.Visible : Visibility.Collapsed;
            }
        }


        #region 选择打印商品面板

        /// <summary>
        /// The current page or pages of picker results. ShowFirstPage replaces it for page 1 and
        /// appends to it for later pages.
        /// </summary>
        private ObservableCollection<ProductInfo>? s_SearchPosProductItems;

        /// <summary>
        /// 商品搜索列表
        /// </summary>
        public ObservableCollection<ProductInfo>? S_SearchPosProductItems
        {
            get { return s_SearchPosProductItems; }
            set
            {
                if (Equals(s_SearchPosProductItems, value))
                {
                    return;
                }

                s_SearchPosProductItems = value;
                // Also raises a change for DeleCurrOrderItemCommand so bindings that read that
                // command refresh together with the list.
                OnPropertyChanged(nameof(DeleCurrOrderItemCommand));
                OnPropertyChanged(nameof(S_SearchPosProductItems));
            }
        }

        /// <summary>
        /// The picker's current selection. JumpToSelectProductMethod seeds it from the active label
        /// list, AddProductMethod toggles entries by SpecId, and AddPrintProductMethod hands a copy
        /// of it back as the new list contents.
        /// </summary>
        private ObservableCollection<ProductInfo>? s_DetailPosProductItems;

        /// <summary>
        /// 选中的商品列表
        /// </summary>
        public ObservableCollection<ProductInfo>? S_DetailPosProductItems
        {
            get { return s_DetailPosProductItems; }
            set
            {
                if (Equals(s_DetailPosProductItems, value))
                {
                    return;
                }

                s_DetailPosProductItems = value;
                OnPropertyChanged(nameof(AddProductCmd));
                OnPropertyChanged(nameof(AddProductCommand));
                OnPropertyChanged(nameof(DeleCurrOrderItemCommand));
                OnPropertyChanged(nameof(S_DetailPosProductItems));
            }
        }

        /// <summary>
        /// Category tree from InitializeTheSimulatedData. Index 0 is always the "All" node with
        /// NodeId 0 and no children.
        /// </summary>
        private List<CategoryNode>? _oneLevelCategroy;

        /// <summary>
        /// 一级分类
        /// </summary>
        public List<CategoryNode>? OneLevelCategroy
        {
            get { return _oneLevelCategroy; }
            set
            {
                if (Equals(_oneLevelCategroy, value))
                {
                    return;
                }

                SetProperty(ref _oneLevelCategroy, value, nameof(OneLevelCategroy));
            }
        }

        private CategoryNode _selectOneLevelCategory;

        /// <summary>
        /// 选择的一级分类
        /// </summary>
        public CategoryNode SelectOneLevelCategory
        {
            // Selecting a non-null node rebuilds the second level, which may itself reload through
            // SelectSecondLevelCategory. The setter then calls InitProduct again; the cancellation
            // in InitProduct lets a search still waiting on a cancelled token stop before it
            // queries.
            get { return _selectOneLevelCategory; }
            set
            {
                if (Equals(_selectOneLevelCategory, value))
                {
                    return;
                }

                SetProperty(ref _selectOneLevelCategory, value, nameof(SelectOneLevelCategory));
                if (value != null)
                {
                    ShowSecondCategory();
                    InitProduct();
                }
            }
        }

        private ObservableCollection<CategoryNode>? _secondLevelCategroy;

        /// <summary>
        /// 二级分类
        /// </summary>
        public ObservableCollection<CategoryNode>? SecondLevelCategroy
        {
            // Child categories of the selected top node. Its first entry is an "All" node with
            // NodeId 0 whenever the top node has children.
            get { return _secondLevelCategroy; }
            set
            {
                if (Equals(_secondLevelCategroy, value))
                {
                    return;
                }

                SetProperty(ref _secondLevelCategroy, value, nameof(SecondLevelCategroy));
            }
        }

        private CategoryNode? _selectSecondLevelCategory;

        /// <summary>
        /// 选择的二级分类
        /// </summary>
        public CategoryNode? SelectSecondLevelCategory
        {
            // When set, ShowFirstPage filters by this node instead of the top-level one. Every
            // change, including one to null, reloads from page 1.
            get { return _selectSecondLevelCategory; }
            set
            {
                if (Equals(_selectSecondLevelCategory, value))
                {
                    return;
                }

                SetProperty(ref _selectSecondLevelCategory, value, nameof(SelectSecondLevelCategory));
                InitProduct();
            }
        }

        private bool _s_OnlyCommon;

        /// <summary>
        /// 是否只显示快捷陈列
        /// </summary>
        public bool S_OnlyCommon
        {
            // Each change reloads the product grid from page 1. JumpToSelectProductMethod turns it
            // on each time the picker opens.
            get { return _s_OnlyCommon; }
            set
            {
                if (_s_OnlyCommon == value)
                {
                    return;
                }

                SetProperty(ref _s_OnlyCommon, value, nameof(S_OnlyCommon));
                InitProduct();
            }
        }

        private bool _s_OnlyUnCommon;

        /// <summary>
        /// 是否只显示非快捷陈列
        /// </summary>
        public bool S_OnlyUnCommon
        {
            // Same reload behaviour as S_OnlyCommon; the picker also starts with this on.
            get { return _s_OnlyUnCommon; }
            set
            {
                if (_s_OnlyUnCommon == value)
                {
                    return;
                }

                SetProperty(ref _s_OnlyUnCommon, value, nameof(S_OnlyUnCommon));
                InitProduct();
            }
        }

        private int _selectedItemIndex;

        /// <summary>
        /// 当前滚动到哪个位置并且选中的
        /// </summary>
        public int SelectedItemIndex
        {
            get { return _selectedItemIndex; }
            set
            {
                if (_selectedItemIndex == value)
                {
                    return;
                }

                SetProperty(ref _selectedItemIndex, value, nameof(SelectedItemIndex));
            }
        }

        private bool s_HasNextPage;

        /// <summary>
        /// 是否还有下一页
        /// </summary>
        public bool S_HasNextPage
        {
            // Set by ShowFirstPage to pagenumb < _totalPages. S_LoadMoreDataMethod asks for
            // another page only while this is true.
            set
            {
                if (s_HasNextPage == value)
                {
                    return;
                }

                s_HasNextPage = value;
                OnPropertyChanged(nameof(S_LoadMoreDataCommand));
                OnPropertyChanged(nameof(S_HasNextPage));
            }

            get { return s_HasNextPage; }
        }

        /// <summary>
        /// 商品展示列表-父级
        /// </summary>
        private ScrollViewer s_ScrollViewerOwn;

        /// <summary>
        /// Scroll host of the picker grid. When it is set, ShowFirstPage scrolls it to the top
        /// whenever page 1 replaces the results.
        /// </summary>
        public ScrollViewer S_ScrollViewerOwn
        {
            set
            {
                if (Equals(s_ScrollViewerOwn, value))
                {
                    return;
                }

                s_ScrollViewerOwn = value;
                OnPropertyChanged(nameof(S_ScrollViewerOwn));
            }

            get { return s_ScrollViewerOwn; }
        }

        /// <summary>
        /// 商品展示列表控件
        /// </summary>
        private ItemsControl s_ItemsControl;

        /// <summary>
        /// 商品展示-单个格子高度
        /// </summary>
        private int s_ItemHeight = 154;

        /// <summary>
        /// 商品展示-单个格子高度
        /// </summary>
        private int S_ItemHeight
        {
            set
            {
                if (s_ItemHeight == value)
                {
                    return;
                }

                s_ItemHeight = value;
                OnPropertyChanged(nameof(S_GoodsItemsLoadedCmd));

                OnPropertyChanged(nameof(S_ItemHeight));
            }
            get { return s_ItemHeight; }
        }

        /// <summary>
        /// 商品展示-单个格子宽度
        /// </summary>
        private int s_ItemWidth = 130;

        private Size s_Size = new Size(130, 154);

        /// <summary>
        /// 商品展示-单个格子宽度
        /// </summary>
        private int S_ItemWidth
        {
            set
            {
                if (s_ItemWidth == value)
                {
                    return;
                }

                s_ItemWidth = value;
                OnPropertyChanged(nameof(S_GoodsItemsLoadedCmd));

                OnPropertyChanged(nameof(S_ItemWidth));
            }
            get { return s_ItemWidth; }
        }

        /// <summary>
        /// Width and height of one picker tile, rebuilt at the end of each C_ConfigProductShowInfo
        /// pass for the view to bind to.
        /// </summary>
        public Size S_Size
        {
            set
            {
                if (Size.Equals(s_Size, value))
                {
                    return;
                }

                s_Size = value;
                OnPropertyChanged(nameof(S_Size));
            }
            get { return s_Size; }
        }

        private decimal goodsCount;

        /// <summary>
        /// 购物车商品错误统计
        /// </summary>
        public decimal S_GoodsCount
        {
            get { return goodsCount; }
            set
            {
                if (decimal.Equals(goodsCount, value))
                {
                    return;
                }

                goodsCount = value;
                OnPropertyChanged(nameof(S_GoodsCount));
            }
        }

        private string? startTimes;

        /// <summary>
        /// Start-date filter text from the date dialog. ShowFirstPage parses it and drops it from
        /// the query if it does not parse.
        /// </summary>
        public string StartTimes
        {
            get => startTimes;
            set
            {
                if (string.Equals(startTimes, value, StringComparison.Ordinal))
                {
                    return;
                }

                startTimes = value;
                OnPropertyChanged(nameof(StartTimeCommand));
                OnPropertyChanged(nameof(EndTimeCommand));
                OnPropertyChanged(nameof(StartTimes));
            }
        }

        private string? endTimes;

        /// <summary>
        /// End-date filter text, handled like StartTimes but sent as the end of that day.
        /// </summary>
        public string EndTimes
        {
            get => endTimes;
            set
            {
                if (string.Equals(endTimes, value, StringComparison.Ordinal))
                {
                    return;
                }

                endTimes = value;
                OnPropertyChanged(nameof(StartTimeCommand));
                OnPropertyChanged(nameof(EndTimeCommand));

                OnPropertyChanged(nameof(EndTimes));
            }
        }
        #endregion
        #endregion

        #region 命令

        private DelegateCommand returnCommand;

        /// <summary>
        /// Commands assigned through these settable properties are created once in InitCommand.
        /// </summary>
        public DelegateCommand ReturnCommand
        {
            get { return returnCommand; }
            set
            {
                if (Equals(returnCommand, value))
                {
                    return;
                }

                returnCommand = value;
                OnPropertyChanged(nameof(ReturnCommand));
            }
        }

        private DelegateCommand printCommand;

        public DelegateCommand PrintCommand
        {
            get { return printCommand; }
            set
            {
                if (Equals(printCommand, value))
                {
                    return;
                }

                printCommand = value;
                OnPropertyChanged(nameof(PrintCommand));
            }
        }

        private DelegateCommand contPrintCommand;

        public DelegateCommand ContPrintCommand
        {
            get { return contPrintCommand; }
            set
            {
                if (Equals(contPrintCommand, value))
                {
                    return;
                }

                contPrintCommand = value;
                OnPropertyChanged(nameof(ContPrintCommand));
            }
        }

        private DelegateCommand openModeCommand;

        public DelegateCommand OpenModeCommand
        {
            get { return openModeCommand; }
            set
            {
                if (Equals(openModeCommand, value))
                {
                    return;
                }

                openModeCommand = value;
                OnPropertyChanged(nameof(OpenModeCommand));
            }
        }

        private DelegateCommand<object> deletPrintItemCommand;

        public DelegateCommand<object> DeletPrintItemCommand
        {
            get { return deletPrintItemCommand; }
            set
            {
                if (Equals(deletPrintItemCommand, value))
                {
                    return;
                }

                deletPrintItemCommand = value;
                OnPropertyChanged(nameof(DeletPrintItemCommand));
            }
        }

        private DelegateCommand<object> weighingCommand;

        public DelegateCommand<object> WeighingCommand
        {
            get { return weighingCommand; }
            set
            {
                if (Equals(weighingCommand, value))
                {
                    return;
                }

                weighingCommand = value;
                OnPropertyChanged(nameof(WeighingCommand));
            }
        }

        private DelegateCommand<object> selectedTextCommand;

        public DelegateCommand<object> SelectedTextCommand
        {
            get { return selectedTextCommand; }
            set
            {
                if (Equals(selectedTextCommand, value))
                {
                    return;
                }

                selectedTextCommand = value;
                OnPropertyChanged(nameof(SelectedTextCommand));
            }
        }

        private DelegateCommand<object> updateBarcodeCommand;

        public DelegateCommand<object> UpdateBarcodeCommand
        {
            get { return updateBarcodeCommand; }
            set
            {
                if (Equals(updateBarcodeCommand, value))
                {
                    return;
                }

                updateBarcodeCommand = value;
                OnPropertyChanged(nameof(UpdateBarcodeCommand));
            }
        }

        private DelegateCommand<object> dateTimeCmd;

        public DelegateCommand<object> DateTimeCmd
        {
            get { return dateTimeCmd; }
            set
            {
                if (Equals(dateTimeCmd, value))
                {
                    return;
                }

                dateTimeCmd = value;
                OnPropertyChanged(nameof(DateTimeCmd));
            }
        }

        private DelegateCommand loadedCmd;

        public DelegateCommand LoadedCmd
        {
            get { return loadedCmd; }
            set
            {
                if (Equals(loadedCmd, value))
                {
                    return;
                }

                loadedCmd = value;
                OnPropertyChanged(nameof(LoadedCmd));
            }
        }

        private DelegateCommand clearCmd;

        public DelegateCommand ClearCmd
        {
            get { return clearCmd; }
            set
            {
                if (Equals(clearCmd, value))
                {
                    return;
                }

                clearCmd = value;
                OnPropertyChanged(nameof(ClearCmd));
            }
        }

        private DelegateCommand jumpToSelectProductCommand;

        public DelegateCommand JumpToSelectProductCommand
        {
            get { return jumpToSelectProductCommand; }
            set
            {
                if (Equals(jumpToSelectProductCommand, value))
                {
                    return;
                }

                jumpToSelectProductCommand = value;
                OnPropertyChanged(nameof(JumpToSelectProductCommand));
            }
        }

        private DelegateCommand<object>? s_GoodsItemsLoadedCmd;

        /// <summary>
        /// The lazily created commands below are built on first access through ??= and then reused
        /// for the lifetime of the view model.
        /// </summary>
        public ICommand S_GoodsItemsLoadedCmd => s_GoodsItemsLoadedCmd ??=
            new DelegateCommand<object>(S_GoodsItemsLoadedMethod);

        private DelegateCommand<object>? s_LoadMoreDataCommand;

        public ICommand S_LoadMoreDataCommand => s_LoadMoreDataCommand ??= new DelegateCommand<object>(S_LoadMoreDataMethod);

        private DelegateCommand? exitSelectProductCommand;

        public ICommand ExitSelectProductCommand =>
            exitSelectProductCommand ??= new DelegateCommand(ExitSelectProductMethod);

        private DelegateCommand? clearSearchTextCommand;

        public ICommand ClearSearchTextCommand =>
            clearSearchTextCommand ??= new DelegateCommand(ClearSearchTextMethod);

        private DelegateCommand? selectProductCommand;

        public ICommand SelectProductCommand => selectProductCommand ??= new DelegateCommand(SelectProductMethod);

        private DelegateCommand? addProductCmd;

        public ICommand AddProductCmd => addProductCmd ??= new DelegateCommand(AddPrintProductMethod);

        private DelegateCommand<object>? addProductCommand;

        public ICommand AddProductCommand => addProductCommand ??= new DelegateCommand<object>(AddProductMethod);

        /// <summary>
        /// 选择开始时间
        /// </summary>
        private DelegateCommand? startTimeCommand;

        public ICommand StartTimeCommand => startTimeCommand ??= new DelegateCommand(StartTimeMethod);

        /// <summary>
        /// 选择结束时间
        /// </summary>
        private DelegateCommand? endTimeCommand;

        public ICommand EndTimeCommand => endTimeCommand ??= new DelegateCommand(EndTimeMethod);

        private DelegateCommand<object>? deleCurrOrderItemCommand;

        /// <summary>
        /// 移除当前选择的商品
        /// </summary>
        public ICommand DeleCurrOrderItemCommand => deleCurrOrderItemCommand ??=
            new DelegateCommand<object>(DeleCurrOrderItemMethod);

        /// <summary>
        /// The ICommand-typed commands here are also assigned in InitCommand; each wraps a
        /// parameterless method.
        /// </summary>
        private ICommand batchQuantityEditCmd;

        public ICommand BatchQuantityEditCmd
        {
            get { return batchQuantityEditCmd; }
            set
            {
                if (Equals(batchQuantityEditCmd, value))
                {
                    return;
                }

                batchQuantityEditCmd = value;
                OnPropertyChanged(nameof(BatchQuantityEditCmd));
            }
        }

        private ICommand updateSummaryCommand;

        public ICommand UpdateSummaryCommand
        {
            get { return updateSummaryCommand; }
            set
            {
                if (Equals(updateSummaryCommand, value))
                {
                    return;
                }

                updateSummaryCommand = value;
                OnPropertyChanged(nameof(UpdateSummaryCommand));
            }
        }

        private ICommand productCategoryTypeCmd;

        public ICommand ProductCategoryTypeCmd
        {
            get { return productCategoryTypeCmd; }
            set
            {
                if (Equals(productCategoryTypeCmd, value))
                {
                    return;
                }

                productCategoryTypeCmd = value;
                OnPropertyChanged(nameof(ProductCategoryTypeCmd));
            }
        }

        private ICommand productInStockViewCmd;

        public ICommand ProductInStockViewCmd
        {
            get { return productInStockViewCmd; }
            set
            {
                if (Equals(productInStockViewCmd, value))
                {
                    return;
                }

                productInStockViewCmd = value;
                OnPropertyChanged(nameof(ProductInStockViewCmd));
            }
        }


        #endregion

        #region Method

        /// <summary>
        /// Opens ProductInStockView in MaskHost with a callback that adds the chosen products. In
        /// pre-pack mode the callback keeps only weighed products; if none remain, it warns and
        /// adds nothing. Otherwise the rows are appended, and products already listed by Id are
        /// skipped.
        /// </summary>
        private void ProductInStockViewMethod()
        {
            var vModelParameters = new NavigationParameters();
            Action<List<ProductInfo>> action = list =>
            {
                if (isCheckPrePackLabel)
                {
                    // The same weighed test used throughout: WeightWay equals Weight, or
                    // SlaveProductType is 11.
                    list = list.Where(a=>a.WeightWay==(int)ProductWeightWay.Weight||a.SlaveProductType==11).ToList();
                    if (list == null || list.Count == 0)
                    {
                        Toast.Show("仅称重商品支持打印预包装标签", IconTypeEnum.WarnExclamationMark);
                        return;
                    }
                }

                closeAction(list, false);
            };
            vModelParameters.Add("Action", action);
            _regionManager.RequestNavigate("MaskHost", "ProductInStockView", vModelParameters);
        }

        /// <summary>
        /// Opens the category-type chooser with isWeight set to the pre-pack flag. Its callback
        /// appends the returned products without replacing the current rows.
        /// </summary>
        private void ProductCategoryTypeMethod()
        {
            var vModelParameters = new NavigationParameters();
            Action<List<ProductInfo>> action = list =>
            {
                closeAction(list, false);
            };
            vModelParameters.Add("isWeight", this.isCheckPrePackLabel);
            vModelParameters.Add("Action", action);
            _regionManager.RequestNavigate("MaskHost", "ProductCategoryTypeView", vModelParameters);
        }

        /// <summary>
        /// Lets the view ask for a recount after quantities are edited in place, since editing a
        /// row's Quantity does not update PrintCount by itself.
        /// </summary>
        private void UpdateSummaryMethod()
        {
            CountPrint();
        }

        /// <summary>
        /// Opens the batch edit view, whose callback sets one copy count on every row of both lists
        /// and then recounts. A value of 0 or less changes nothing. For example, 3 rows with an
        /// entered 2 give PrintCount 6.
        /// </summary>
        private void BatchQuantityEditMethod()
        {
            var parameters = new NavigationParameters();
            Action<int> act = (Quantity) =>
                 {
                     if (Quantity > 0)
                     {
                         foreach (var item in this.PrePackLabelColl)
                         {
                             item.Quantity = Quantity;
                         }
                         foreach (var item in this.PriceOrSignLabelColl)
                         {
                             item.Quantity = Quantity;
                         }
                         this.CountPrint();
                     };
                 };
            parameters.Add("Action", act);
            _navRegionManager.NavProductRegion("MaskHost", "批量修改",
                "BatchQuantityEditView", "", "", parameters);
        }

        /// <summary>
        /// 跳转选择商品
        /// </summary>
        private void JumpToSelectProductMethod()
        {
            // Builds the picker only when none is open, so a second call while it is open does
            // nothing. Its rows start as the active label list, and its DataContext is this view
            // model, so the picker binds to the same properties.
            if (SelectProductContent == null)
            {
                CloseAction = closeAction;
                this.SelectProductContent = _containerProvider
               .Resolve<Views.LabelPrinting.LabelPrintingSelectProductView>();

                S_OnlyCommon = true;
                S_OnlyUnCommon = true;
                // New selection and result collections are made on each open, so an earlier
                // session's state never carries over.
                S_DetailPosProductItems = new ObservableCollection<ProductInfo>();
                S_SearchPosProductItems = new ObservableCollection<ProductInfo>();
                if (IsCheckPrePackLabel)
                {
                    foreach (var item in this.PrePackLabelColl)
                    {
                        S_DetailPosProductItems.Add(item);
                    }
                }
                else
                {
                    foreach (var item in this.PriceOrSignLabelColl)
                    {
                        S_DetailPosProductItems.Add(item);
                    }
                }

                // S_GoodsCount starts as the number of rows copied in, and the filters are cleared
                // before the first search runs.
                Title = "选择打印商品";
                S_GoodsCount = S_DetailPosProductItems.Count;
                ProductCode = "";
                StartTimes = "";
                EndTimes = "";
                SelectProductContent.DataContext = this;

                InitProduct();

                // 初始化数据
                OneLevelCategroy = new List<CategoryNode>(InitializeTheSimulatedData());
                // Selecting the "All" root triggers ShowSecondCategory and another InitProduct. A
                // new list of new node objects means the setter sees a change even when the picker
                // opens a second time.
                SelectOneLevelCategory = OneLevelCategroy[0];
            }
        }


        /// <summary>
        /// Adapter with the callback signature used by the stock view, the category view and
        /// scanning. It appends by default; the picker passes isCover true to replace the lists.
        /// </summary>
        private void closeAction(List<ProductInfo> list, bool isCover = false)
        {
            InitPriceOrSignLabelColl(list, isCover);
        }

        /// <summary>
        /// 批量添加
        /// </summary>
        private Action<List<ProductInfo>, bool> closeActionHandler;

        /// <summary>
        /// 批量添加
        /// </summary>
        private Action<List<ProductInfo>, bool> CloseAction
        {
            get { return closeActionHandler; }
            set
            {
                if (Equals(closeActionHandler, value))
                {
                    return;
                }

                closeActionHandler = value;

                OnPropertyChanged(nameof(AddProductCmd));
                OnPropertyChanged(nameof(CloseAction));
            }
        }

        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {
            // 命令初始化
            ReturnCommand = new DelegateCommand(ReturnMethod);
            PrintCommand = new DelegateCommand(PrintMethod);
            ContPrintCommand = new DelegateCommand(ContPrintMethod);
            DeletPrintItemCommand = new DelegateCommand<object>(DeletPrintItemMethod);
            WeighingCommand = new DelegateCommand<object>(WeighingMethod);
            OpenModeCommand = new DelegateCommand(OpenModeMethod);
            SelectedTextCommand = new DelegateCommand<object>(SelectedTextMethod);
            UpdateBarcodeCommand = new DelegateCommand<object>(UpdateBarcodeMethod);
            DateTimeCmd = new DelegateCommand<object>(DateTimeMethod);
            LoadedCmd = new DelegateCommand(LoadedMethod);
            ClearCmd = new DelegateCommand(ClearMethod);
            JumpToSelectProductCommand = new DelegateCommand(JumpToSelectProductMethod);
            BatchQuantityEditCmd = new DelegateCommand(BatchQuantityEditMethod);
            UpdateSummaryCommand = new DelegateCommand(UpdateSummaryMethod);

            ProductCategoryTypeCmd = new DelegateCommand(ProductCategoryTypeMethod);
            ProductInStockViewCmd = new DelegateCommand(ProductInStockViewMethod);
        }

        /// <summary>
        /// 清空所有数据
        /// </summary>
        private void ClearMethod()
        {
            this.PriceOrSignLabelColl!.Clear();
            this.PrePackLabelColl!.Clear();
            CountPrint();
        }
        /// <summary>
        /// 加载事件
        /// </summary>
        private void LoadedMethod()
        {
            var param = new NavigationParameters
            {
                {"isLabelPrintingView", true }
            };
            _regionManager.RequestNavigate("LabelTemplate", "ProductLabelTemplateView", param);
        }



        /// <summary>
        /// 选择生产日期
        /// </summary>
        private void DateTimeMethod(object parameter)
        {
            // parameter must be a ProductInfo; the chosen date is written to that row when confirmed.
            var productInfo = parameter as ProductInfo;
            Action<string> action = (time) =>
            {
                productInfo.ProduceDate = time;
            };
            var param = new NavigationParameters
            {
                {"selectdatatime", productInfo.ProduceDate},
                {"comfirmAction", action},
                {"title", LocalizationHelper.GetString("选择生产日期") }
            };
            // The current date text is passed in as selectdatatime, and the dialog calls
            // comfirmAction with the new text, which is written straight onto the row.
            _regionManager.RequestNavigate("PayResultRegion", "MemberSelectDateTimeView", param);
        }

        private void OpenModeMethod()
        {
            // Uses the same order as OnNavigatedTo to turn the flags into a module: price first,
            // then product, otherwise pre-pack.
            var vModelParameters = new NavigationParameters
            {
                {
                    "lableType",
                    (this.IsCheckPriceLabel ? (int)EnumModuleTile.Shelf :
                        (this.IsCheckSignLabel ? (int)EnumModuleTile.Product : (int)EnumModuleTile.PrePacket))
                }
            };
            // ReturnMethod closes the picker, or leaves this page, before the template view opens
            // in the same region.
            ReturnMethod();
            _regionManager.RequestNavigate("MainSecondRegion", "LabelTemplateView", vModelParameters);
        }

        /// <summary>
        /// 弹出数字键盘
        /// </summary>
        /// <param name="parameter"></param>
        private void SelectedTextMethod(object parameter)
        {
            // parameter must be a boxed Point of the tapped field. The keyboard is placed 420 to the
            // left and 20 below it, so (900, 300) becomes (480, 320).
            var point = (Point)parameter;
            point.X = point.X - KeyboardWidth;
            point.Y = point.Y + Keyboardheight;
            var param = new NavigationParameters
            {
                {"Point", point }
            };
            // Empty title and null route values; only the adjusted Point is passed, and the
            // keyboard view uses it as its position.
            _navRegionManager.NavProductRegion("Keyboard", "", "NumberKeyBoardView", null, null, param);
        }

        /// <summary>
        /// 编辑商品条码
        /// </summary>
        /// <param name="parameter"></param>
        private void UpdateBarcodeMethod(object parameter)
        {
            // A null row is ignored. Otherwise the page is left first and AddProductView opens
            // with the row and GoBackAction, so after editing the editor can bring the label page
            // back.
            if (parameter == null)
            {
                return;
            }

            ReturnMethod();
            var param = new NavigationParameters
            {
                {"ProductInfo", parameter },
                {"GoBack", GoBackAction }
            };
            _navRegionManager.NavProductRegion("MainSecondRegion", "编辑商品", "AddProductView", "", "", param);
        }


        /// <summary>
        /// An open picker is always closed first. Otherwise the page goes back through the journal
        /// when the opener allowed it, or closes its MainSecondRegion mask.
        /// </summary>
        private void ReturnMethod()
        {
            if (this.SelectProductContent != null)
            {
                ExitSelectProductCommand.Execute(null);
                return;
            }

            // IsGoBack is stored on the current journal entry before going back. OnNavigatedTo
            // reads that flag from the current entry to decide whether to keep the lists instead
            // of clearing them.
            if (isCanGoBack && _journal.CanGoBack)
            {
                _journal.CurrentEntry.Parameters.Add("IsGoBack", true);
                _journal.GoBack();
            }
            else
            {
                _navRegionManager.CloseNavMaskHostRegion("MainSecondRegion", "LabelPrintingView", false);
            }
        }

        /// <summary>
        /// Normal print: after printing, the page closes and the product list is told to refresh.
        /// </summary>
        private void PrintMethod()
        {
            Print();
        }

        // 打印方法
        private async void Print(bool isClose = true)
        {
            if (this.Count == 0)
            {
                this.Toast.Show("请先选择商品", IconTypeEnum.WarnExclamationMark);
                return;
            }

            var isPrinted = false;
            // 打印部分商品时，可以选择只打印部分商品的标签
            List<LabelPrintModel> list = new List<LabelPrintModel>();
            // The old print path is used when no in-use shelf template exists. The pre-pack and
            // product branches recompute this for their own module; the price branch keeps this
            // value.
            this.oldPrint = !_printerModulsService.IsExitIsUsingPrintTemplate((int)EnumModuleTile.Shelf);
            int printType = this.oldPrint ? (int)EnumPrintRegin.OLDSHELFLABELONE : (int)EnumPrintRegin.SHELFLABELONE;

            if (IsCheckPrePackLabel)
            {
                #region 当种类为预包装

                // Every pre-pack row must be weighed first. A weight text of exactly "0", or an
                // empty one, stops the whole print.
                if (this.PrePackLabelColl!.Any(t => t.Weight == "0" || string.IsNullOrEmpty(t.Weight)))
                {
                    this.Toast.Show("称重商品重量不能为0,请检查", IconTypeEnum.WarnExclamationMark);
                    return;
                }

                this.oldPrint =
                    !_printerModulsService.IsExitIsUsingPrintTemplate((int)EnumModuleTile.PrePacket);

                // Printing is refused unless the printer service reports an in-use template for
                // OLDPREPACKTAG; only then is the old or new pre-pack type chosen.
                if (!_printerModulsService.ExistsIsUsingrintTemplate((int)EnumPrintRegin.OLDPREPACKTAG))
                {
                    this.Toast.Show("请先设置预包装标签模板", IconTypeEnum.WarnExclamationMark);
                    return;
                }

                printType = this.oldPrint
                    ? (int)EnumPrintRegin.OLDPREPACKTAG
                    : (int)EnumPrintRegin.PREPACKTAG;
                foreach (var item in this.PrePackLabelColl)
                {
                    // One detail lookup per row by product and spec id supplies the category,
                    // shelf life, spec, origin, brand and scale code.
                    var info = _productDetailInfoService.GetProductDetailInfo(item.Id.ToString(), item.SpecId.ToString());

                    // Quantity carries the weight as a decimal, while PrintCountString carries the
                    // number of copies. The package date is always today.
                    list.Add(new LabelPrintModel
                    {
                        name = item.Name,
                        Amount = item.Amount,
                        CategoryName = info.PcName,
                        PBarCode = item.SelectBarCode,
                        ScaleBarCode = item.ScaleBarCode,
                        weightWay = item.WeightWay,
                        LifeDate = info.ExpireDays.ToString(),
                        Price = item.SalePrice,
                        VipPrice = item.VipPrice,
                        Spec = info.GoodsSpec,
                        Unit = item.UnitName,
                        Place = info.ProductArea,
                        WeightText = item.Weight,
                        PackageDate = DateTime.Now.ToString("yyyy-MM-dd"),
                        BrandName = info.PbName,
                        SupplierCode = item.SupplierCode,
                        SupplierName = item.SupplierName,
                        OwnCoding = info.SteelyardCode,
                        Quantity = item.Weight.ToDecimal(),
                        PrintCountString = item.Quantity.ToString(),
                        ProduceDate = item.ProduceDate
                    });
                }
                // Rows whose scale barcode is empty or longer than 7 characters are flagged:
                // "1234567" passes, "12345678" is flagged.
                var pdate = list.Where(t => string.IsNullOrEmpty(t.ScaleBarCode) || t.ScaleBarCode.Length > 7).ToList();
                if (pdate != null && pdate.Count > 0)
                {
                    // True from the dialog means filter out the flagged rows and print the rest,
                    // false means print everything, and any other result prints nothing.
                    var ss = CyMessageBox.ShowResult("提示", CyMessageBoxButton.OKCancel, "过滤并打印", "打印全部", new CyMessagePart() { Text = "存在商品", Color = CustomBrushes.Color333, }, new CyMessagePart() { Text = "不满足预包装标签条码", Color = CustomBrushes.ColorF33B04, }, new CyMessagePart() { Text = "要求，打印后无法正常展示条码，是否过滤这些商品?", Color = CustomBrushes.Color333, });
                    if (ss == true)
                    {
                        foreach (var item in pdate)
                        {
                            list.Remove(item);
                        }
                        if (list != null && list.Count > 0)
                        {
                            _printerModulsService.PrintLabel(list, printType, true, this.oldPrint);
                            isPrinted = true;
                        }
                        else
                        {
                            this.Toast.Show("过滤完没有商品可打", IconTypeEnum.WarnExclamationMark);
                        }


                    }
                    else
                    {
                        if (ss == false)
                        {
                            _printerModulsService.PrintLabel(list, printType, true, this.oldPrint);
                            isPrinted = true;
                        }
                    }
                }
                else
                {
                    // With no flagged rows, a plain confirmation showing Count and PrintCount
                    // decides whether to print.
                    var ss = CyMessageBox.Show($"确认批量{this.PrintTitle}？", $"您已选择 {this.Count} 个商品，将打印 {this.PrintCount} 张标签。大批量打印请确认打印机正常、纸张充足。", "确认打印", Strings.取消);
                    if (ss == true)
                    {
                        _printerModulsService.PrintLabel(list, printType, true, this.oldPrint);
                        isPrinted = true;
                    }
                }
                #endregion
            }
            else
            {
                #region 价格 商品
                // Price labels keep the oldPrint value from the shelf check at the top and only
                // need the old shelf template to exist.
                if (this.IsCheckPriceLabel)
                {
                    if (!_printerModulsService.ExistsIsUsingrintTemplate((int)EnumPrintRegin.OLDSHELFLABELONE))
                    {
                        this.Toast.Show("请先设置货架标签模板", IconTypeEnum.WarnExclamationMark);
                        return;
                    }

                    printType = this.oldPrint
                        ? (int)EnumPrintRegin.OLDSHELFLABELONE
                        : (int)EnumPrintRegin.SHELFLABELONE;
                }
                else
                {
                    // Product labels recompute oldPrint for the Product module and require the old
                    // product-label template.
                    this.oldPrint =
                     !_printerModulsService.IsExitIsUsingPrintTemplate((int)EnumModuleTile.Product);

                    if (!_printerModulsService.ExistsIsUsingrintTemplate((int)EnumPrintRegin.OLDSHELFLABEL))
                    {
                        this.Toast.Show("请先设置商品标签模板", IconTypeEnum.WarnExclamationMark);
                        return;
                    }

                    printType = this.oldPrint
                        ? (int)EnumPrintRegin.OLDSHELFLABEL
                        : (int)EnumPrintRegin.SHELFLABEL;
                }

                foreach (var item in this.PriceOrSignLabelColl)
                {
                    var info = _productDetailInfoService.GetProductDetailInfo(item.Id.ToString(), item.SpecId.ToString());

                    // Same mapping as the pre-pack branch, except that ScaleBarCode is not copied.
                    list.Add(new LabelPrintModel
                    {
                        name = item.Name,
                        Amount = item.Amount,
                        CategoryName = info.PcName,
                        PBarCode = item.SelectBarCode,
                        weightWay = item.WeightWay,
                        LifeDate = info.ExpireDays.ToString(),
                        Price = item.SalePrice,
                        VipPrice = item.VipPrice,
                        Spec = info.GoodsSpec,
                        Unit = item.UnitName,
                        Place = info.ProductArea,
                        WeightText = item.Weight,
                        PackageDate = DateTime.Now.ToString("yyyy-MM-dd"),
                        BrandName = info.PbName,
                        SupplierCode = item.SupplierCode,
                        SupplierName = item.SupplierName,
                        OwnCoding = info.SteelyardCode,
                        Quantity = item.Weight.ToDecimal(),
                        PrintCountString = item.Quantity.ToString(),
                        ProduceDate = item.ProduceDate
                    });

                }
                // The confirmation highlights the product count and the label count; the labels
                // are printed only when the dialog returns true.
                if (CyMessageBox.Show($"确认批量{this.PrintTitle}？", CyMessageBoxButton.OKCancel, "确认打印",
                            Strings.取消, new CyMessagePart() { Text = "您已选择", Color = CustomBrushes.Color333, }, new CyMessagePart() { Text = $"{this.Count}", Color = CustomBrushes.ColorF33B04, }, new CyMessagePart() { Text = $"个商品，将打印", Color = CustomBrushes.Color333, }, new CyMessagePart() { Text = $"{this.PrintCount}", Color = CustomBrushes.ColorF33B04, }, new CyMessagePart() { Text = "张标签。大批量打印请确认打印机正常、纸张充足。", Color = CustomBrushes.Color333, }) == true)
                {
                    _printerModulsService.PrintLabel(list, printType, false, this.oldPrint);
                    isPrinted = true;
                }
                #endregion
            }

            // Nothing happens afterwards if the print was cancelled or refused. In continuous
            // mode, pre-pack weights are reset to "0", so the zero-weight check blocks the next
            // print until each row is weighed again.
            if (isPrinted)
            {
                if (isClose)
                {
                    _navRegionManager.CloseNavMaskHostRegion("MainSecondRegion", "LabelPrintingView", false);

                    // After closing, RefreshProductListEvent is published with false.
                    _eventAggregator.GetEvent<RefreshProductListEvent>().Publish(false);
                }
                else
                {
                    foreach (var item in this.PrePackLabelColl)
                    {
                        item.Weight = "0";
                    }
                }
            }
        }

        // 打印方法
        private void ContPrintMethod()
        {
            Print(false);
        }

        /// <summary>
        /// 打印列表删除按钮
        /// </summary>
        /// <param name="parameter"></param>
        private void DeletPrintItemMethod(object parameter)
        {
            this.PriceOrSignLabelColl!.Remove((ProductInfo)parameter);
            this.PrePackLabelColl!.Remove((ProductInfo)parameter);
            CountPrint();
        }

        /// <summary>
        /// 获取称重
        /// </summary>
        /// <param name="parameter"></param>
        private async void WeighingMethod(object parameter)
        {
            try
            {
                // A null reading means the scale has not started, and only a stable reading is
                // taken. Any exception, including parameter not being a ProductInfo, shows the same
                // not-started warning.
                ScaleWeightData scaleWeightData = ScaleManager.Instance.ScaleWeightData;

                if (scaleWeightData == null)
                {
                    Toast.Show("电子秤未启动", IconTypeEnum.WarnExclamationMark);
                    return;
                }
                _logger.Info($"标签获取电子秤数据={scaleWeightData.ToIgnoreJsn()}");

                if (scaleWeightData.Status != WeightStatusNew.Stable)
                {
                    Toast.Show("重量未稳定，请稳定后重试", IconTypeEnum.WarnExclamationMark);
                    return;
                }

                ProductInfo vo = (ProductInfo)parameter;

                // The scale reading's NetWeight goes through UnitExtensions.FromKilogramTo with
                // the row's unit name, and the result is stored as the row's weight text.
                decimal netWeight = UnitExtensions.FromKilogramTo(scaleWeightData.NetWeight, vo.UnitName);
                vo.Weight = netWeight.ToString();
            }
            catch (Exception)
            {
                Toast.Show("电子秤未启动", IconTypeEnum.WarnExclamationMark);
                return;
            }
        }

        #region 选择打印商品面板方法

        /// <summary>
        /// 移除已选商品
        /// </summary>
        /// <param name="parameter"></param>
        private void DeleCurrOrderItemMethod(object parameter)
        {
            var item = parameter as ProductInfo;

            if (item != null)
            {
                S_DetailPosProductItems.Remove(item);
                var value = S_SearchPosProductItems.Where(x => x.SpecId == item.SpecId).FirstOrDefault();
                if (value != null)
                    value.IsSelected = false;

                S_GoodsCount = S_DetailPosProductItems!.Count();
            }
        }

        /// <summary>
        /// 结束时间选择
        /// </summary>
        private void EndTimeMethod()
        {
            SetDateTime(false);
        }

        /// <summary>
        /// 开始时间选择
        /// </summary>
        private void StartTimeMethod()
        {
            SetDateTime();
        }

        /// <summary>
        /// Passes both current values so the dialog can show and keep the whole range. The choice
        /// comes back through OnCallback.
        /// </summary>
        private void SetDateTime(bool isFristTextBlock = true)
        {
            var param = new DialogParameters();
            param.Add("start", StartTimes);
            param.Add("end", EndTimes);
            param.Add("isFristTextBlock", isFristTextBlock);
            _dialogService.ShowDialog("SelectDateTimeView", param, OnCallback);
        }

        /// <summary>
        /// Only an OK result is used. The dialog returns a (start, end) tuple, both fields are
        /// replaced, and the grid reloads from page 1.
        /// </summary>
        private void OnCallback(IDialogResult result)
        {
            if (result.Result != ButtonResult.OK)
            {
                return;
            }

            var res = result.Parameters.GetValue<Tuple<string, string>>("result");
            StartTimes = res.Item1;
            EndTimes = res.Item2;
            InitProduct();
        }

        /// <summary>
        /// 选择列表中是否选中状态——同时存放至S_DetailPosProductItems选中商品中
        /// </summary>
        /// <param name="parameter"></param>
        private void AddProductMethod(object parameter)
        {
            if (parameter == null)
            {
                return;
            }

            var product = parameter as ProductInfo;

            if (product != null)
            {
                var value = S_DetailPosProductItems!.Where(x => x.SpecId == product.SpecId).FirstOrDefault();
                product.IsSelected = !product.IsSelected;

                if (product.IsSelected)
                {
                    S_DetailPosProductItems.Add(product);
                }
                else
                {
                    S_DetailPosProductItems!.Remove(value);
                }

                S_GoodsCount = S_DetailPosProductItems!.Count();
            }
        }

        /// <summary>
        /// 添加商品按钮
        /// </summary>
        private void AddPrintProductMethod()
        {
            if (CloseAction != null)
            {
                CloseAction(S_DetailPosProductItems.ToList(), true);
            }

            ExitSelectProductMethod();
        }

        /// <summary>
        /// 清空搜索文本框
        /// </summary>
        private void ClearSearchTextMethod()
        {
            ProductCode = string.Empty;
        }
        /// <summary>
        /// 搜索按钮
        /// </summary>
        private void SelectProductMethod()
        {
            InitProduct();
        }

        /// <summary>
        /// Drops the picker without applying the selection. Because SelectProductContent becomes
        /// null, the next JumpToSelectProductMethod builds a new picker.
        /// </summary>
        private void ExitSelectProductMethod()
        {
            this.SelectProductContent = null;
            ProductCode = "";
            Title = Shared.Language.Strings.Strings.PrintLabels;
        }


        /// <summary>
        /// 加载更多数据
        /// </summary>
        /// <param name="control"></param>
        private void S_LoadMoreDataMethod(object control)
        {
            if (S_HasNextPage)
            {
                InitProduct(true);
            }
        }

        /// <summary>
        /// 商品列表载入后调用
        /// </summary>
        /// <param name="parameter"></param>
        private void S_GoodsItemsLoadedMethod(object parameter)
        {
            ItemsControl control = parameter as ItemsControl;

            if (control != null)
            {
                s_ItemsControl = control;
                C_ConfigProductShowInfo();
            }
        }

        /// <summary>
        /// 根据设置选择显示样式
        /// </summary>
        private void C_ConfigProductShowInfo()
        {
            DataTemplate dataTemplate = null;
            int width = 0;

            if (s_ItemsControl == null)
            {
                return;
            }
            // Display style "0" uses text-only tiles, "2" uses tiles with the picture on the left,
            // and any other value uses picture-on-top tiles; each style has its own height and
            // minimum width.
            switch (ProductSetting.GoodsShowType)
            {
                case "0":
                    // 简洁
                    dataTemplate = (DataTemplate)s_ItemsControl.FindResource("S_OnlyTextDataTemplate");
                    S_ItemHeight = 106;
                    width = 140;
                    break;

                case "2":
                    // 详细
                    dataTemplate = (DataTemplate)s_ItemsControl.FindResource("S_LeftPicDataTemplate");
                    S_ItemHeight = 80;
                    width = 220;
                    break;

                default:
                    // 标准 默认值
                    dataTemplate = (DataTemplate)s_ItemsControl.FindResource("S_TopPicDataTemplate");
                    S_ItemHeight = 154;
                    width = 140;
                    break;
            }

            // 计算列表内保留至少4px的消除像素误差的空余

            int count = (int)Math.Floor(
                    ((s_ItemsControl).ActualWidth - 4) / (width + 4));

            // Columns = floor((W - 4) / (w + 4)). With W = 900 and w = 140: floor(896 / 144) = 6
            // columns, each floor((900 - 4 * 5) / 6) = 146 wide. If the column count is not
            // positive, the tile width is left as it was.
            if (count > 0)
            {
                S_ItemWidth = (int)Math.Floor(
                    ((s_ItemsControl).ActualWidth - 4 * (count - 1)) / count);
            }

            s_ItemsControl.ItemTemplate = dataTemplate;

            // 计算列表行数
            int itemRowsCount = (int)Math.Ceiling(s_ItemsControl.ActualHeight / S_ItemHeight);

            // 分页大小
            pageSize = itemRowsCount * count;

            // Rows are rounded up so a partly visible row still counts. With a height of 600 and
            // 154-high tiles that is 4 rows, so a page holds 4 × 6 = 24 products.
            S_Size = new Size(S_ItemWidth, S_ItemHeight);
        }

        /// <summary>
        /// Token source for the picker search. InitProduct replaces it on each call, and
        /// CancelRunningTasks cancels the current one.
        /// </summary>
        private CancellationTokenSource _cts = new CancellationTokenSource();

        /// <summary>
        /// 初始化商品数据
        /// </summary>
        private void InitProduct(bool isChangePage = false)
        {
            // 取消之前的任务
            _cts?.Cancel();
            _cts = new CancellationTokenSource();

            Task.Run(async () =>
            {
                await Task.Delay(30, _cts.Token); // 添加延迟
                _cts.Token.ThrowIfCancellationRequested();

                if (isChangePage)
                {
                    // Load more moves to the next page; any other reload starts again from page 1.
                    pagenumb++;
                }
                else
                {
                    pagenumb = 1;
                }
                // 确保在 UI 线程上执行
                Application.Current.Dispatcher.Invoke(C_ConfigProductShowInfo);
                ShowFirstPage(isChangePage);
            }, _cts.Token);
        }

        /// <summary>
        /// Builds the search from the keyword, page and page size, adds the date range and
        /// category, runs the paged search, and marks results that are already selected. An "All"
        /// node sends category id 0.
        /// </summary>
        private void ShowFirstPage(bool isChangePage = false)
        {
            ProductSearchRequestDto vo = new ()
            {
                Keyword = ProductCode,
                PageIndex = pagenumb,
                PageSize = pageSize
            };

            // Dates that do not parse are left out of the query; parsed ones are sent as
            // yyyy/MM/dd HH:mm:ss, the end as the whole day (23:59:59).
            if (!string.IsNullOrEmpty(StartTimes))
            {
                if (DateTime.TryParse(StartTimes, out DateTime startTime))
                    vo.GreaterTime = startTime.ToString("yyyy/MM/dd HH:mm:ss");
            }

            if (!string.IsNullOrEmpty(EndTimes))
            {
                if (DateTime.TryParse(EndTimes, out DateTime endTime))
                    vo.LessTime = endTime.ToString("yyyy/MM/dd 23:59:59");
            }

            // The second-level category, when one is selected, replaces the top-level filter
            // rather than adding to it.
            if (SelectOneLevelCategory != null)
            {
                vo.ProductCategoryIds = new List<long> { (long)SelectOneLevelCategory.NodeId };
            }

            if (SelectSecondLevelCategory != null)
            {
                vo.ProductCategoryIds = new List<long> { (long)SelectSecondLevelCategory.NodeId };
            }

            // A null result is treated as an empty page, so the grid still updates and
            // S_HasNextPage becomes false.
            List<ProductInfoDto> data = this._productService.SearchProductByList(vo, out _totalPages);

            if (data == null)
            {
                data = new List<ProductInfoDto>();
            }

            var products = new List<ProductInfo>();

            foreach (var item in data)
            {
                var product = TransProductInfo(item);

                // Results already in the selection are matched by product Id here, unlike the
                // SpecId matching used when toggling.
                var value = S_DetailPosProductItems.Where(x => x.Id == item.ProductId).FirstOrDefault();

                if (value != null)
                {
                    product.IsSelected = true;
                }

                products.Add(product);
            }

            // Page 1 replaces the shown list and scrolls to the top; a further page is appended.
            S_HasNextPage = pagenumb < _totalPages;
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (pagenumb == 1)
                {
                    S_ScrollViewerOwn?.ScrollToTop();
                    S_SearchPosProductItems = new ObservableCollection<ProductInfo>(products);
                }
                else
                {
                    products.ForEach(S_SearchPosProductItems.Add);
                }
            });
        }

        /// <summary>
        /// 转换商品信息
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private ProductInfo TransProductInfo(ProductInfoDto item)
        {
            ProductInfo productInfo = new ProductInfo()
            {
                Id = item.ProductId,
                IsListingProducts = true,

                SalePrice = item.SalePrice,
                VipPrice = item.VipPrice,
                AveragePurchasePrice = item.PurPrice.ToString("N4"),
                SelectBarCode = item.BarCode,
                ScaleBarCode = item.ScaleBarCode,
                GoodsBitmapImage = ResourceUtil.BuildOssmapImageUrl(item.CoverImageAddress, true),
                Name = item.pName,  //显示商品.Name
                MnemonicCode = item.MnemonicCode, //助记符
                PType = (int)item.ProductType,
                UnitName = item.puName,
                SteelyardCode = item.SteelyardCode,
                WeightWay = (int)item.WeightWay,
                SlaveNum = (item.SlaveNum == 0) ? 1 : item.SlaveNum,
                SlaveNumStr = (item.SlaveNum == 0) ? "1 " : item.SlaveNum.ToString(),
                SlaveProductType = item.slaveProductType.ToInt(),
                SpecId = item.SpecId,
                SupplierCode = item.SupplierCode,
                SupplierName = item.SupplierName
            };

            // Time-priced products always take the first tag slot.
            if (item.TimePriceFlag)
            {
                productInfo.ShowWeightTip = Visibility.Visible;
                productInfo.TipDesc1 = "时价";
            }

            // Composition products get the weighing tag only when the slave type text is "11". A
            // time-priced weighed composition ends with the time-price tag first and the weighing
            // tag second.
            if (item.pType == (int)ProductType.Composition)
            {
                if (item.slaveProductType == "11")
                {
                    if (string.IsNullOrEmpty(productInfo.TipDesc1))
                    {
                        productInfo.TipDesc1 = "称重";
                    }
                    else
                    {
                        productInfo.TipDesc2 = "称重";
                    }
                    productInfo.ShowWeightTip = Visibility.Visible;
                }
            }
            else
            {
                // Other products show the tag area for any positive WeightWay, with the weighing
                // tag for Weight and the counting tag for Count.
                if (item.WeightWay > 0)
                {
                    if (item.WeightWay == ProductWeightWay.Weight)
                    {
                        if (string.IsNullOrEmpty(productInfo.TipDesc1))
                        {
                            productInfo.TipDesc1 = "称重";
                        }
                        else
                        {
                            productInfo.TipDesc2 = "称重";
                        }
                    }

                    if (item.WeightWay == ProductWeightWay.Count)
                    {
                        if (string.IsNullOrEmpty(productInfo.TipDesc1))
                        {
                            productInfo.TipDesc1 = "计数";
                        }
                        else
                        {
                            productInfo.TipDesc2 = "计数";
                        }
                    }

                    productInfo.ShowWeightTip = Visibility.Visible;
                }
            }
            return productInfo;
        }

        /// <summary>
        /// 是否显示二级菜单
        /// </summary>
        private void ShowSecondCategory()
        {
            if (SelectOneLevelCategory?.ShowChildNode == true)
            {
                SecondLevelCategroy =
                    new ObservableCollection<CategoryNode>(SelectOneLevelCategory
                        .ChildNodes);
                if (SecondLevelCategroy != null)
                {
                    SelectSecondLevelCategory = SecondLevelCategroy.FirstOrDefault();
                    return;
                }
                SelectSecondLevelCategory = null;
            }
            else
            {
                SelectSecondLevelCategory = null;
            }
        }

        /// <summary>
        /// 初始化分类数据
        /// </summary>
        /// <returns></returns>
        public List<CategoryNode> InitializeTheSimulatedData()
        {
            var allProductCategorys = _productCategoryService.GetAllCategoryItemsByTenanId(0);


            var oneLevelAryProductCategorys = allProductCategorys.Where(t => t.ParentId == 0).OrderBy(a => a.ShowNumber);
            List<CategoryNode> Root = new List<CategoryNode>();
            Root.Add(new CategoryNode { NodeId = 0, NodeName = Shared.Language.Strings.Strings.All, ChildNodes = null });
            foreach (var item in oneLevelAryProductCategorys)
            {
                var cn = new CategoryNode();
                cn.ChildNodes = new List<CategoryNode>();
                cn.NodeId = long.Parse(item.Id);
                cn.NodeName = item.PcName;


                // Children keep the service's order; only the top level is sorted.
                var childrens = allProductCategorys.Where(t => t.ParentId == long.Parse(item.Id));
                if (childrens.Count() > 0)
                {
                    cn.ChildNodes.Add(new CategoryNode { NodeId = 0, NodeName = Shared.Language.Strings.Strings.All, ChildNodes = null });
                    foreach (var child in childrens)
                    {
                        cn.ChildNodes.Add(new CategoryNode { NodeId = long.Parse(child.Id), NodeName = child.PcName });
                    }
                }


                Root.Add(cn);
            }
            return Root;
        }
        #endregion

        /// <summary>
        /// Stores the injected services, builds the commands and sets GoBackAction. The label lists
        /// stay null until OnNavigatedTo creates them.
        /// </summary>
        public LabelPrintingViewModel(Product.Core.Interfaces.INavRegionManager navRegionManager, IEventAggregator eventAggregator
            , Product.Core.Interfaces.IProductDetailInfoService productDetailInfoService
            , IPrinterModulsService printerModulsService
            , IProductStockList productStockList, DictionaryService dictionaryService

            , IRegionManager regionManager, IContainerProvider containerProvider
                , global::Infrastructure.Product.IProductService productService
            , global::Infrastructure.Product.IProductCategoryService productCategoryService
            , IDialogService dialogService, IProductAdd productAddService
            , IProductMainService productMainService, global::Infrastructure.Interfaces.IToast _Toast
            )
        {
            _printerModulsService = printerModulsService;
            _navRegionManager = navRegionManager;
            _eventAggregator = eventAggregator;
            _productDetailInfoService = productDetailInfoService;
            _productStockList = productStockList;
            _dictionaryService = dictionaryService;

            _regionManager = regionManager;
            _containerProvider = containerProvider;
            _productService = productService;
            _productCategoryService = productCategoryService;
            _dialogService = dialogService;
            _productAddService = productAddService;
            _productMainService = productMainService;
            Toast = _Toast;

            InitCommand();

            this.GoBackAction = (() =>
            {
                Goback();
            });
        }

        /// <summary>
        /// 页面加载页面切换
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns></returns>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }



        /// <summary>
        /// 页面切出
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<GoodGetFocusEvent>().Publish();

            _eventAggregator.GetEvent<ScanBarCodeEvent>().Unsubscribe(OnScanBarCode);
        }

        /// <summary>
        /// Journal of the hosting region, kept so ReturnMethod can go back and mark the current
        /// entry.
        /// </summary>
        protected IRegionNavigationJournal _journal;
        protected bool _isGoBack;
        /// <summary>
        /// Read from the "isCanGoBack" navigation parameter; it decides whether ReturnMethod goes
        /// back through the journal or closes the mask.
        /// </summary>
        private bool isCanGoBack;

        /// <summary>
        /// 页面导航
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<ScanBarCodeEvent>().Unsubscribe(OnScanBarCode);

            _eventAggregator.GetEvent<ScanBarCodeEvent>().Subscribe(OnScanBarCode);

            _journal = navigationContext.NavigationService.Journal;
            _isGoBack = _journal.CurrentEntry.Parameters.GetValue<bool>("IsGoBack");
            if (this.PriceOrSignLabelColl == null)
                this.PriceOrSignLabelColl = new System.Collections.ObjectModel.ObservableCollection<ProductInfo>();
            if (this.PrePackLabelColl == null)
                this.PrePackLabelColl = new System.Collections.ObjectModel.ObservableCollection<ProductInfo>();

            if (!_isGoBack)
            {
                isCanGoBack = false;
                this.ClearMethod();
            }

            // Chooses the module in the same order as OpenModeMethod and refreshes
            // IsShowProduceDate, since a template may have changed while the page was away.
            int type = IsCheckPriceLabel ? (int)EnumModuleTile.Shelf :
                         (IsCheckSignLabel ? (int)EnumModuleTile.Product : (int)EnumModuleTile.PrePacket);

            string context = _printerModulsService.QueryPrintTemplateContentByIsUsing(type);

            if (!string.IsNullOrEmpty(context))
            {
                IsShowProduceDate = context.Contains(nameof(LabelPrintKeyType.produceDate));
            }

            var parames = navigationContext.Parameters;
            var infos = parames.GetValue<List<ProductInfo>>("labelInfo");
            if (infos != null && infos.Count > 0)
                this.InitPriceOrSignLabelColl(infos);

            isCanGoBack = parames.GetValue<bool>("isCanGoBack");

            var view = _regionManager.Regions["MainSecondRegion"].ActiveViews.OfType<Product.Main.Views.LabelPrintingView>().FirstOrDefault();
            view.ScanInputBox.Focus();
            view.ScanInputBox.SelectAll();
        }
        /// <summary>
        /// Handles one scanned barcode: empty codes are ignored, unknown codes are reported, and
        /// otherwise matching normal-status products are loaded and appended. A product already
        /// listed by Id stops the whole scan with a warning. Any exception is logged, not shown.
        /// </summary>
        private void OnScanBarCode(string barcode)
        {
            try
            {
                if (string.IsNullOrEmpty(barcode))
                {
                    return;
                }

                _logger.Info($"打印标签收到扫码：{barcode}");

                if (!_productAddService.ExistBarCode(barcode))
                {
                    Toast.Show($"商品不存在", IconTypeEnum.WarnExclamationMark);
                    return;
                }
                List<ProductInfo> data = new List<ProductInfo>();
                ProductMainSearchParam param = new ProductMainSearchParam() {  ProductStatus = ProductStatus.Normal, CategoryLevel = 1, ProductBarCodes = new List<string>() { barcode } };
                var details = _productMainService.SearchProductsPageing(-1, 1, param, out var total);
                foreach (var item in details)
                {
                    data.Add(EntityConvertHelper.ProductListInfoToProductInfo(item));
                }

                if (!data.Any())
                {
                    Toast.Show($"商品不存在", IconTypeEnum.WarnExclamationMark);
                }
                else
                {
                    foreach (ProductInfo item in this.PriceOrSignLabelColl)
                    {
                        if (data.Exists(a => a.Id == item.Id))
                        {
                            // In pre-pack mode the duplicate warning depends on whether the
                            // existing row is weighed: a weighed row gets "already listed", any
                            // other gets the weighed-only warning.
                            if (IsCheckPrePackLabel)
                            {
                                if (item.WeightWay == (int)ProductWeightWay.Weight || item.SlaveProductType == 11)
                                {
                                    Toast.Show("列表已存在该商品", IconTypeEnum.WarnExclamationMark);
                                }
                                else
                                {
                                    Toast.Show("仅称重商品支持打印预包装标签", IconTypeEnum.WarnExclamationMark);
                                }
                            }
                            else
                            {
                                Toast.Show("列表已存在该商品", IconTypeEnum.WarnExclamationMark);
                            }

                            return;
                        }
                    }
                    closeAction(data);
                }
                // In pre-pack mode a scan with no weighed product also warns. Such products still
                // go to the shelf/product list but never reach the pre-pack list.
                if (IsCheckPrePackLabel)
                {
                    var prePackableCount = data.Count(a => a.WeightWay == (int)ProductWeightWay.Weight || a.SlaveProductType == 11);
                    if (prePackableCount == 0)
                    {
                        Toast.Show("仅称重商品支持打印预包装标签", IconTypeEnum.WarnExclamationMark);
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error("搜索商品列表", ex);
            }
        }

        /// <summary>
        /// Builds the new contents of both lists from model. In pre-pack mode it starts from the
        /// existing non-weighed rows so they survive a replace. Every row may take decimals, and
        /// weighed rows are reset for weighing. isCover replaces both lists; otherwise only new Ids
        /// are added. It finishes with a recount.
        /// </summary>
        private void InitPriceOrSignLabelColl(List<ProductInfo> model, bool isCover = false)
        {
            // 价格/商品标签的商品集合
            List<ProductInfo> prePackProducts = new List<ProductInfo>();

            if (IsCheckPrePackLabel)
            {
                // 保留已有的非称重商品
                prePackProducts.AddRange(this.PriceOrSignLabelColl.Where(a =>
                a.WeightWay != (int)ProductWeightWay.Weight && a.SlaveProductType != 11));
            }

            // 加载新商品
            List<ProductInfo> packProducts = new List<ProductInfo>();
            foreach (var item in model)
            {
                prePackProducts.Add(item);
                item.CanDecimal = true;
                if (item.WeightWay == (int)ProductWeightWay.Weight || item.SlaveProductType == 11)
                {
                    item.Weight = "0";
                    item.Amount = 0M;
                    // Weighed rows whose barcode is longer than 6 characters are flagged:
                    // "1234567" sets the error flag.
                    item.IsShowErrorMsg = item.SelectBarCode?.Length > 6;
                    item.CanDecimal = item.UnitName != "g";
                    // Gram units allow whole numbers up to 999999; any other unit allows decimals
                    // up to 9999.999.
                    item.QuantityMax = item.UnitName == "g" ? 999999 : 9999.999M;
                    packProducts.Add(item);
                }
            }

            if (isCover)
            {
                this.PriceOrSignLabelColl = new ObservableCollection<ProductInfo>(prePackProducts);
                this.PrePackLabelColl = new ObservableCollection<ProductInfo>(packProducts);
            }else
            {
                AddNewLabelsOnly(this.PriceOrSignLabelColl, prePackProducts);
                AddNewLabelsOnly(this.PrePackLabelColl, packProducts);
            }
            CountPrint();
        }

        /// <summary>
        /// Adds only rows whose Id is not already present, each inserted at index 0. A batch [A, B,
        /// C] therefore ends up as C, B, A at the top. A repeated Id inside the batch is skipped
        /// after its first copy. A null or empty batch does nothing.
        /// </summary>
        private void AddNewLabelsOnly(ObservableCollection<ProductInfo> targetCollection, List<ProductInfo> newList)
        {
            // 空值检查
            if (newList == null || !newList.Any())
                return;

            // 遍历新集合，按规则添加
            foreach (var newItem in newList)
            {
                // 检查是否存在相同Id的元素
                bool isDuplicate = targetCollection.Any(x => x.Id == newItem.Id);

                if (!isDuplicate)
                {
                    // 开头插入（效果最明显）
                    targetCollection.Insert(0, newItem);
                }
            }
        }
        /// <summary>
        /// Recounts the active list in the same way as the flag setters. The first time it finds
        /// rows, it raises ShowPopup, and nothing in this class resets the shown-once flag, so the
        /// tip appears once per view-model lifetime.
        /// </summary>
        private void CountPrint()
        {
            if (this.IsCheckPrePackLabel)
            {
                Count = this.PrePackLabelColl!.Count;
                PrintCount = this.PrePackLabelColl.Sum(t => t.Quantity).Value;
            }
            else
            {
                Count = this.PriceOrSignLabelColl!.Count;
                PrintCount = this.PriceOrSignLabelColl.Sum(t => t.Quantity).Value;
            }
            
            if (Count > 0 && !_isBatchQuantityTipShown)
            {
                ShowPopup = true;
                _isBatchQuantityTipShown = true; // 标记为已展示
            }
        }

        private bool _isBatchQuantityTipShown = false;
        private bool showPopup;

        /// <summary>
        /// Bound to the batch-quantity tip. CountPrint sets it to true the first time rows appear.
        /// </summary>
        public bool ShowPopup
        {
            get => showPopup;
            set
            {
                if (showPopup == value)
                {
                    return;
                }

                showPopup = value;
                OnPropertyChanged(nameof(ShowPopup));
            }
        }
        #endregion

        /// <summary>
        /// Cancels the current search token unless it was already cancelled; an
        /// ObjectDisposedException from Cancel is ignored.
        /// </summary>
        private void CancelRunningTasks()
        {
            if (_cts != null && !_cts.IsCancellationRequested)
            {
                try
                {
                    _cts.Cancel();
                }
                catch (ObjectDisposedException)
                {
                    // 已释放则忽略
                }
            }
        }
    }
}
