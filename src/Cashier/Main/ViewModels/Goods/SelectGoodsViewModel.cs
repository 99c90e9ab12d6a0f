/*
 * Drives the product-selection panel of the cashier screen. It loads product categories into
 * PosCategoryItems, queries the product service page by page for the chosen category or keyword,
 * and appends the results to PosProductItems. Grid columns, rows and tile size come from the
 * loaded view's size and the product show settings. A clicked tile is published to the shopping
 * cart as an add event. An AI mode turns recognized spec ids into tiles: a first pass replaces the
 * list and a later stable-weight pass appends new ones. Paging state (_pageIndex, _totalPages,
 * _keyword, _currentCategory) is shared by every query path and must be set before
 * ShowProductsByKeywordOrCategoryAuto runs.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Extens;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Util;
using Cashier.Core.Enums;
using Cashier.Core.Event;
using Cashier.Data.DAL;
using Cashier.Infrastructure;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Helper;
using Cashier.Infrastructure.Invocation;
using Cashier.Infrastructure.Model;
using Cashier.Interfaces;
using Cashier.Interfaces.AIR;
using Cashier.Interfaces.Product;
using Cashier.Main.Business;
using Cashier.Main.Business.HotKey;
using Cashier.Main.Business.Menu;
using Cashier.Main.Extens;
using Cashier.Main.Models;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.NavigationBar;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Views;
using Cashier.Model.CategoryModel;
using Cashier.Model.Common.Converter;
using Cashier.Model.Context;
using Cashier.Model.DbEntity;
using Cashier.Model.Enums;
using Cashier.Model.Product;
using Cashier.Model.Sys.Ai;
using Cashier.Service.Sys;
using Cashier.Service.Sys.Setting;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using HardwareDevice.EleScale;
using HardwareDevice.Enums;
using Infrastructure.DTO.Category;
using Infrastructure.DTO.Paramter;
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using Infrastructure.Product;
using Mapster;
using Newtonsoft.Json;
using NLog;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Scales.Share.Interface;
using Shared.Language;
using Shared.Language.Helper;
using Shared.Language.Strings;
using TKeyboard.Share;

namespace Cashier.Main.ViewModels.Goods;

/// <summary>
///     选择商品ViewModel
/// </summary>
public partial class SelectGoodsViewModel : INavigationAware, INotifyPropertyChanged
{
    private const double DefaultScaleValue = 0.1;
    /// <summary>
    /// Spec ids from the latest first-pass recognition. OnAiStable compares a later pass against
    /// them to skip an identical result. They are cleared after such a match and when the weight
    /// drops to nothing. The field is volatile because async continuations and event handlers write
    /// it.
    /// </summary>
    private volatile List<long> _lastIds;
    private bool _aiPromptVis;
    private bool _aiMarginTop;
    private string _aiBackgroundImage;
    private readonly IEventAggregator _eventAggregator;
    private readonly ProductSettingService _productSettingService;
    private readonly IProductCategoryService _productCategoryService;
    private readonly IProductService _productService;
    private readonly NavManager _navManager;
    private readonly ShoppingCartService _shoppingCartService;
    private bool _showUnStdGoods;
    private GridLength _selectedGoodsWidth;
    private bool _isExpand;
    private bool _hasWeigh;
    private ProductEnumType _productEnumType;

    private ObservableCollection<PosProductItemsModel> _posProductItems;
    private ObservableCollection<ProductCategory> _posCategoryItems;
    private ObservableCollection<ProductCategory> _secondPosCategoryItems;
    private Visibility _secondCategoryVisibility;
    private ProductShowInfo _productShowInfo;
    private FontWeight _fontStyle;
    public bool HideSecondCategory;
    private ProductCategory _currentCategory;
    private EnumShowMode _EnumShowMode;
    private ScrollViewer _scrollViewerOwn;
    private List<string> showCategorysIds;
    private ItemsControl GoodsItems;
    public bool IsCheckWeightUnit;
    private string _keyword;
    private HashSet<long> _validSubCategoryIds;
    private bool _showPopupEx;
    private bool _ReHasWeighShowPopupEx;
    private DelegateCommand<object> _selectedCategoryCommand;
    private DelegateCommand<string> _pageIndexSelectCommand;
    private DelegateCommand<object> _addProductCommand;
    private DelegateCommand _closeCmd;
    private DelegateCommand _zeroCmd;
    private DelegateCommand _dorpTareCmd;
    private DelegateCommand _showUnStdCmd;
    private DelegateCommand _ClickAiCmd;
    private DelegateCommand<ItemsControl> _goodsItemsLoadedCmd;
    private DelegateCommand<ItemsControl> _goodsItemsLoadedCmd2;
    private DelegateCommand _LoadMoreDataCommand;
    public bool IsChangeVersion;
    /// <summary>
    /// Used as a localization key through LocalizationHelper.GetString when the scale reports no
    /// weight.
    /// </summary>
    private const string ZeroWeight = "暂未放置商品噢";
    /// <summary>
    /// Localization key for the prompt shown when recognition yields nothing to display.
    /// </summary>
    private const string NoResult = "未识别到商品去搜索正确商品";
    private readonly IAIRecognitionService _aiRecogn;
    private readonly IContainerProvider _containerProvider;
    private PosSettingService _posSettingService;
    /// <summary>
    /// Shared empty default for specIds in OnAiStable. It is only read, so one instance serves
    /// every call.
    /// </summary>
    private static readonly List<long> _emptyLongList = new List<long>(0);
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
    /// <summary>
    /// Static and initialized to a count of one, so AiQueryProductsAsync calls run one at a time
    /// across every instance of this view model. A first pass and a stable pass therefore cannot
    /// interleave their list updates.
    /// </summary>
    private static readonly SemaphoreSlim _sem = new SemaphoreSlim(1, 1);

    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public bool AiPromptVis
    {
        get => _aiPromptVis;
        set
        {
            if (_aiPromptVis == value)
            {
                return;
            }

            _aiPromptVis = value;
            OnPropertyChanged(nameof(AiPromptVis));
        }
    }

    public bool AiMarginTop
    {
        get => _aiMarginTop;
        set
        {
            if (_aiMarginTop == value)
            {
                return;
            }

            _aiMarginTop = value;
            OnPropertyChanged(nameof(AiMarginTop));
        }
    }

    public string AiPromptMsg
    {
        get => _aiPromptMsg;
        set
        {
            if (string.Equals(_aiPromptMsg, value, StringComparison.Ordinal))
            {
                return;
            }

            _aiPromptMsg = value;
            OnPropertyChanged(nameof(AiPromptMsg));
        }
    }

    public string AiBackgroundImage
    {
        get => _aiBackgroundImage;
        set
        {
            if (string.Equals(_aiBackgroundImage, value, StringComparison.Ordinal))
            {
                return;
            }

            _aiBackgroundImage = value;
            OnPropertyChanged(nameof(AiBackgroundImage));
        }
    }

    /// <summary>
    /// Handler for AiStableEvent: a second recognition pass once the scale settles. It is async
    /// void, so every failure is caught and logged here rather than left to escape to the
    /// dispatcher. It does nothing when AI may not run in the current view, or when the recognition
    /// service's GetAiStatus is true.
    /// </summary>
    private async void OnAiStable()
    {
        try
        {
            if (!IsExcuteAi())
            {
                return;
            }

            if (_aiRecogn.GetAiStatus)
            {
                return;
            }

            var (imageId, ids) = await RecognizeReturnSepcIdsAsync("稳定");
            // If this pass returns the same ids in the same order as the first pass, nothing new
            // can be shown. _lastIds is nulled so that the next stable event is processed even if
            // it repeats the result.
            if (_lastIds != null && _lastIds.Any() &&
                _lastIds.SequenceEqual(ids))
            {
                _logger.Info("二次识别结果和上次一致，不处理");
                _lastIds = null;
                return;
            }

            // Only ids not already shown as tiles are queried. Example: tiles for specs 11 and 12
            // with recognized ids [12, 13, 14] gives specIds [13, 14]. With no tiles, all ids are
            // kept.
            var specIds = _emptyLongList;

            if (!PosProductItems.Any())
            {
                specIds = ids;
            }
            else
            {
                var requestedSpecIds = PosProductItems.ToList().Select(i => i.SpecId.ToLong()).ToList();
                specIds = ids.Except(requestedSpecIds).ToList();
            }

            // The captured image is set only when none is showing, so a second pass keeps the
            // first pass's picture.
            if (string.IsNullOrWhiteSpace(AiBackgroundImage))
            {
                await HandlerAiImage(imageId);
            }

            await AiQueryProductsAsync(false, specIds);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Ai稳定识别处理异常:" + e.Message);
        }
    }

    /// <summary>
    /// 识别当前画面：返回识别图片和识别出的规格ID（按识别顺序），并记下请求ID供学习使用
    /// </summary>
    private async Task<(string imageId, List<long> ids)> RecognizeReturnSepcIdsAsync(string stage)
    {
        // Reads the recognition JSON. requestId is stored in _reqId for the learning call made in
        // AddProduct, with an empty string when absent. Each data entry's code is parsed to a long
        // and kept in order, and codes that do not parse are dropped. With no result at all, it
        // returns a null image and an empty list.
        var ids = new List<long>();
        var result = await _aiRecogn.RecognizeAsync(_aiRecogn.GetAiStatus);
        if (result == null)
        {
            _logger.Info($"AI识别({stage})无结果");
            return (null, ids);
        }
        _reqId = result.Value<string>("requestId") ?? "";
        if (result["data"] is Newtonsoft.Json.Linq.JArray data)
        {
            foreach (var item in data)
            {
                if (long.TryParse(item.Value<string>("code"), out var id))
                {
                    ids.Add(id);
                }
            }
        }
        return (result.Value<string>("img"), ids);
    }

    /// <summary>
    /// Sets the image in two dispatcher steps: first null, then the new id. Because the setter
    /// ignores equal values, clearing first makes the binding refresh even when the new id matches
    /// the old one. A forced generation-0 collection is queued on the thread pool between the two
    /// steps. The prompt is hidden only when an image id exists.
    /// </summary>
    private async Task HandlerAiImage(string imageId)
    {
        await Application.Current.Dispatcher.BeginInvoke(new Action(() => { AiBackgroundImage = null; }));
        ThreadPool.QueueUserWorkItem(_ =>
        {
            GC.Collect(0, GCCollectionMode.Forced);
        });
        await Application.Current.Dispatcher.BeginInvoke(new Action(() =>
        {
            if (!string.IsNullOrWhiteSpace(imageId))
            {
                ShowAiMsg(false, "");
            }

            AiBackgroundImage = imageId;
        }));
    }

    /// <summary>
    /// Returns to AI mode after a product was added from a category while a recognition request was
    /// pending. Categories are unchecked, the second level is hidden, and the list is reduced to
    /// just the tile that was added.
    /// </summary>
    private void ReturnAi(PosProductItemsModel item)
    {
        AreaType = ProductEnumType.AI;

        foreach (var i in PosCategoryItems)
        {
            i.IsChecked = false;
        }

        SecondCategoryVisibility = Visibility.Collapsed;
        _currentCategory = null;
        ShowAiMsg(false, "");
        ClearProduct("返回ai模式");
        AiBackgroundImage = null;
        PosProductItems.Add(item);
    }

    /// <summary>
    /// Handler for the AI button. It enters AI mode with an empty list and then checks the cart's
    /// net weight. At zero or below it shows the place-goods prompt. With a stable reading it
    /// recognizes immediately as an Auto run. Any other status shows no prompt and starts no
    /// recognition here.
    /// </summary>
    private void ClickAi()
    {
        AreaType = ProductEnumType.AI;

        foreach (var i in PosCategoryItems)
        {
            i.IsChecked = false;
        }

        SecondCategoryVisibility = Visibility.Collapsed;
        _currentCategory = null;
        ClearProduct("进入ai模式");
        AiBackgroundImage = null;
        var shoppingCartViewModel = _containerProvider.Resolve<ShoppingCartViewModel>();
        if (shoppingCartViewModel.NetWeight <= 0)
        {
            ShowAiMsg(true, LocalizationHelper.GetString(ZeroWeight));
            return;
        }

        ShowAiMsg(false, "");
        if (shoppingCartViewModel.weightStatus == WeightStatusNew.Stable)
        {
            OnExcuteAi(AiOperationType.Auto);
        }
    }

    /// <summary>
    /// Showing a prompt also clears the background image, so the prompt is never drawn over a stale
    /// capture. Hiding it leaves the image alone.
    /// </summary>
    private void ShowAiMsg(bool res, string msg = "")
    {
        if (res && !string.IsNullOrWhiteSpace(AiBackgroundImage))
        {
            AiBackgroundImage = null;
        }

        AiPromptVis = res;
        AiPromptMsg = msg;
    }

    /// <summary>
    /// isFirst separates the first pass, which clears and refills the list, from the stable pass,
    /// which only appends. With no spec ids, the first pass returns silently. The stable pass shows
    /// the no-result prompt only when no tiles exist, so earlier tiles stay without a warning.
    /// Dispatcher calls are used because this runs after awaits that may leave the UI thread.
    /// </summary>
    private async Task AiQueryProductsAsync(bool isFirst, List<long> specIds)
    {
        await _sem.WaitAsync();
        try
        {
            if (!specIds.Any())
            {
                if (isFirst)
                {
                    return;
                }

                if (!PosProductItems.Any())
                {
                    await Application.Current.Dispatcher.InvokeAsync(new Action(() =>
                    {
                        _logger.Info("二次识别规格id为空");
                        ShowAiMsg(true, LocalizationHelper.GetString(NoResult));
                    }));
                }

                return;
            }

            var products = await SelectProductsAsync(specIds);
            if (products != null && products.Any())
            {
                // Restores recognition order, since the lookup returns rows in its own order.
                // Example: specIds [30, 10, 20] with products found in order 10, 20, 30 are sorted
                // to 30, 10, 20.
                products = products.OrderBy(x => specIds.IndexOf(x.specId)).ToList();
            }

            if (!isFirst)
            {
                if (products == null || products.Count == 0)
                {
                    if (!PosProductItems.Any())
                    {
                        await Application.Current.Dispatcher.InvokeAsync(new Action(() =>
                        {
                            _logger.Info("二次识别和第一次都无结果");
                            ShowAiMsg(true, LocalizationHelper.GetString(NoResult));
                        }));
                        return;
                    }
                }
            }

            ShowAiMsg(false, "");

            _logger.Info($"AI识别查询到商品数量：{products.Count}");
            await AiShowProductsInUIAsync(isFirst, products);
        }
        finally
        {
            _sem.Release();
        }
    }

    /// <summary>
    /// Converts DTOs to tiles before touching the UI, then does all list work in one dispatcher
    /// call. Tiles whose SpecId is already present are skipped, so repeated passes never duplicate
    /// a product. Errors are logged inside the dispatcher action so the awaiting caller continues.
    /// </summary>
    private async Task AiShowProductsInUIAsync(bool isFirst, List<PosProductModelDto> list)
    {
        var productItems = ConvertToProductItems(list);

        await Application.Current.Dispatcher.InvokeAsync(new Action(() =>
        {
            try
            {
                if (isFirst)
                {
                    ClearProduct("首次AI识别");
                }

                var specInPos = new HashSet<long>(PosProductItems.ToList().Select(i => i.SpecId.ToLong()));

                var newProducts = productItems.Where(x => !specInPos.Contains(x.SpecId.ToLong())).ToList();
                PosProductItems.AddRange(newProducts);

                _shoppingCartService.UpdateShowOrderCount();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "ShowProductsInUIAsync更新UI出错");
            }
        }));
    }

    /// <summary>
    /// Runs a first recognition pass, either from ExcuteAiEvent or after ClickAi. Only Auto runs
    /// check IsExcuteAi; other operation types always proceed. The ids are kept in _lastIds for the
    /// later stable-pass comparison. When tiles result, the area switches to AI and every category
    /// is unchecked, so a category click afterwards reloads normally.
    /// </summary>
    private async void OnExcuteAi(AiOperationType type)
    {
        if (type == AiOperationType.Auto && !IsExcuteAi())
        {
            return;
        }

        try
        {
            var (imageId, ids) = await RecognizeReturnSepcIdsAsync("首次");
            _lastIds = ids;
            await HandlerAiImage(imageId);
            await AiQueryProductsAsync(true, ids);
            if (PosProductItems?.Any() == true)
            {
                AreaType = ProductEnumType.AI;
                foreach (var i in PosCategoryItems)
                {
                    i.IsChecked = false;
                }

                _currentCategory = null;
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "Ai识别处理异常:" + e.Message);
        }
    }

    /// <summary>
    /// True while the view named FreshWeight_MorePay is active and visible in a region.
    /// </summary>
    private bool IsMoreOpen()
    {
        var rm = _containerProvider.Resolve<IRegionManager>();
        return rm.HasActiveVisibleView("FreshWeight_MorePay");
    }

    /// <summary>
    /// True while a view named MaskHost is active and visible, which is how this code detects the
    /// pay overlay.
    /// </summary>
    private bool IsPayOpen()
    {
        var rm = _containerProvider.Resolve<IRegionManager>();
        return rm.HasActiveVisibleView("MaskHost");
    }

    /// <summary>
    /// AI runs only when no menu is current or the current menu is Commodity. With isCheckView
    /// false, the overlay checks are skipped, as OnAiNoWeight does. If the region lookups throw,
    /// the error is logged and the method still returns true.
    /// </summary>
    private bool IsExcuteAi(bool isCheckView = true)
    {
        var manager = _containerProvider.Resolve<MenuManager>();
        if (manager is { CurrentMenu: { } } && manager.CurrentMenu.Type != Common.Model.MenuType.Commodity)
        {
            return false;
        }

        try
        {
            if (!isCheckView)
            {
                return true;
            }

            if (IsMoreOpen())
            {
                return false;
            }

            if (IsPayOpen())
            {
                return false;
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "判断区域是否存在出错");
        }

        return true;
    }

    /// <summary>
    /// 是否在展示非标品
    /// </summary>
    public bool ShowUnStdGoods
    {
        get => _showUnStdGoods;
        set
        {
            if (_showUnStdGoods == value)
            {
                return;
            }

            _showUnStdGoods = value;
            // ModifySelectGoodsWidthCmd is rebuilt on every get, so raising its name makes
            // bindings fetch a fresh command object. The same extra notification appears in
            // several setters below.
            OnPropertyChanged(nameof(ModifySelectGoodsWidthCmd));
            OnPropertyChanged(nameof(ShowUnStdGoods));
        }
    }

    /// <summary>
    /// 选择商品区域的宽度
    /// </summary>
    public GridLength SelectedGoodsWidth
    {
        get => _selectedGoodsWidth;
        set
        {
            if (_selectedGoodsWidth == value)
            {
                return;
            }

            _selectedGoodsWidth = value;
            OnPropertyChanged(nameof(SelectedGoodsWidth));
        }
    }

    /// <summary>
    /// 是否显示扩大选品区域图标
    /// </summary>
    public bool IsExpand
    {
        get => _isExpand;
        set
        {
            if (_isExpand == value)
            {
                return;
            }

            _isExpand = value;
            OnPropertyChanged(nameof(ModifySelectGoodsWidthCmd));
            OnPropertyChanged(nameof(IsExpand));
        }
    }

    /// <summary>
    ///  是否有弱电子秤
    /// </summary>
    public bool HasWeigh
    {
        get => _hasWeigh;
        set
        {
            if (_hasWeigh == value)
            {
                return;
            }

            _hasWeigh = value;
            OnPropertyChanged(nameof(HasWeigh));
        }
    }

    /// <summary>
    /// Resolved from the container on each access rather than cached, so it reflects whatever
    /// instance the container returns then.
    /// </summary>
    public MainTopBarViewModel TopBarVM => _containerProvider.Resolve<MainTopBarViewModel>();

    public ShoppingCartViewModel ShoppingCartViewModel => _containerProvider.Resolve<ShoppingCartViewModel>();

    public MainTopBarViewModel GetTopBarVM()
    {
        return TopBarVM;
    }

    /// <summary>
    /// 选品区域类型
    /// </summary>
    public ProductEnumType AreaType
    {
        get => _productEnumType;
        set
        {
            if (_productEnumType == value)
            {
                return;
            }

            _productEnumType = value;
            OnPropertyChanged(nameof(AreaType));
            // Every real change of area also tells the top bar whether AI mode is on, which keeps
            // its indicator in step with every caller that sets AreaType.
            GetTopBarVM().SetIsAiMode(value == ProductEnumType.AI);
        }
    }

    /// <summary>
    /// 商品列表
    /// </summary>
    public ObservableCollection<PosProductItemsModel> PosProductItems
    {
        get => _posProductItems;
        set
        {
            if (Equals(_posProductItems, value))
            {
                return;
            }

            _posProductItems = value;
            OnPropertyChanged(nameof(ModifySelectGoodsWidthCmd));
            OnPropertyChanged(nameof(PosProductItems));
        }
    }

    /// <summary>
    /// 商品一级分类列表
    /// </summary>
    public ObservableCollection<ProductCategory> PosCategoryItems
    {
        get => _posCategoryItems;
        set
        {
            if (Equals(_posCategoryItems, value))
            {
                return;
            }

            _posCategoryItems = value;

            OnPropertyChanged(nameof(PosCategoryItems));
        }
    }

    /// <summary>
    /// 商品二级分类列表
    /// </summary>
    public ObservableCollection<ProductCategory> SecondPosCategoryItems
    {
        get => _secondPosCategoryItems;
        set
        {
            if (Equals(_secondPosCategoryItems, value))
            {
                return;
            }

            _secondPosCategoryItems = value;

            OnPropertyChanged(nameof(SecondPosCategoryItems));
        }
    }

    /// <summary>
    /// 显示或隐藏 二级分类列表组件
    /// </summary>
    public Visibility SecondCategoryVisibility
    {
        get => _secondCategoryVisibility;
        set
        {
            if (_secondCategoryVisibility == value)
            {
                return;
            }

            _secondCategoryVisibility = value;

            OnPropertyChanged(nameof(SecondCategoryVisibility));
        }
    }

    /// <summary>
    /// 选品区域多种配置
    /// </summary>
    public ProductShowInfo productShowInfo
    {
        get => _productShowInfo;
        set
        {
            if (Equals(_productShowInfo, value))
            {
                return;
            }

            _productShowInfo = value;
            OnPropertyChanged(nameof(ModifySelectGoodsWidthCmd));
            OnPropertyChanged(nameof(productShowInfo));
        }
    }

    public FontWeight FontWeight
    {
        get => _fontStyle;
        set
        {
            if (_fontStyle == value)
            {
                return;
            }

            _fontStyle = value;

            OnPropertyChanged(nameof(FontWeight));
        }
    }

    /// <summary>
    /// 商品面板列数
    /// </summary>
    public int Columns
    {
        get => _columns;
        set
        {
            if (_columns == value)
            {
                return;
            }

            _columns = value;
            // Raising _pageSize tells listeners the derived page size changed together with the
            // column count. Rows does the same.
            OnPropertyChanged(nameof(_pageSize));
            OnPropertyChanged(nameof(ModifySelectGoodsWidthCmd));
            OnPropertyChanged(nameof(Columns));
        }
    }

    /// <summary>
    /// 商品面板行数
    /// </summary>
    public int Rows
    {
        get => _rows;
        set
        {
            if (_rows == value)
            {
                return;
            }

            _rows = value;
            OnPropertyChanged(nameof(_pageSize));
            OnPropertyChanged(nameof(ModifySelectGoodsWidthCmd));
            OnPropertyChanged(nameof(Rows));
        }
    }

    public int ItemHeight
    {
        get => _itemHeight;
        set
        {
            if (_itemHeight == value)
            {
                return;
            }

            _itemHeight = value;
            OnPropertyChanged(nameof(ModifySelectGoodsWidthCmd));
            OnPropertyChanged(nameof(ItemHeight));
        }
    }

    public int ItemWidth
    {
        get => _itemWidth;
        set
        {
            if (_itemWidth == value)
            {
                return;
            }

            _itemWidth = value;
            OnPropertyChanged(nameof(ModifySelectGoodsWidthCmd));
            OnPropertyChanged(nameof(ItemWidth));
        }
    }

    public Size ItemSize
    {
        get => _itemSize;
        set
        {
            if (Size.Equals(_itemSize, value))
            {
                return;
            }

            _itemSize = value;

            OnPropertyChanged(nameof(ItemSize));
        }
    }

    public int DefaultMultipleRow
    {
        get => _defaultMultipleRow;
        set
        {
            if (_defaultMultipleRow == value)
            {
                return;
            }

            _defaultMultipleRow = value;

            OnPropertyChanged(nameof(DefaultMultipleRow));
        }
    }

    /// <summary>
    /// Page size is one extra row beyond the visible grid. Example: 3 columns and 5 rows give 3 * 5
    /// + 3 = 18 items per query.
    /// </summary>
    private int _pageSize => Columns * Rows + Columns;

    /// <summary>
    /// 选品区域分类类型
    /// </summary>
    public EnumShowMode EnumShowMode
    {
        get => _EnumShowMode;
        set
        {
            if (_EnumShowMode == value)
            {
                return;
            }

            _EnumShowMode = value;
            OnPropertyChanged(nameof(ModifySelectGoodsWidthCmd));

            OnPropertyChanged(nameof(EnumShowMode));
        }
    }

    public bool HasNextPage
    {
        get => _hasNextPage;
        set
        {
            if (_hasNextPage == value)
            {
                return;
            }

            _hasNextPage = value;

            OnPropertyChanged(nameof(HasNextPage));
        }
    }

    public bool HasPreviousPage
    {
        get => _hasPreviousPage;
        set
        {
            if (_hasPreviousPage == value)
            {
                return;
            }

            _hasPreviousPage = value;

            OnPropertyChanged(nameof(HasPreviousPage));
        }
    }

    public ScrollViewer ScrollViewerOwn
    {
        get => _scrollViewerOwn;
        set
        {
            if (Equals(_scrollViewerOwn, value))
            {
                return;
            }

            _scrollViewerOwn = value;

            OnPropertyChanged(nameof(ModifySelectGoodsWidthCmd));
            OnPropertyChanged(nameof(PreviousPageCmd));
            OnPropertyChanged(nameof(NextPageCmd));
            OnPropertyChanged(nameof(ScrollViewerOwn));
        }
    }

    public string ZeroShortcut
    {
        get => _ZeroShortcut;
        set
        {
            if (string.Equals(_ZeroShortcut, value, StringComparison.Ordinal))
            {
                return;
            }

            _ZeroShortcut = value;
            OnPropertyChanged(nameof(ZeroShortcut));
        }
    }

    public string DropTareShortcut
    {
        get => _DropTareShortcut;
        set
        {
            if (string.Equals(_DropTareShortcut, value, StringComparison.Ordinal))
            {
                return;
            }

            _DropTareShortcut = value;
            OnPropertyChanged(nameof(DropTareShortcut));
        }
    }

    public bool ShowPopupEx
    {
        get => _showPopupEx;
        set
        {
            if (_showPopupEx == value)
            {
                return;
            }

            _showPopupEx = value;

            OnPropertyChanged(nameof(ShowPopupEx));
        }
    }

    public bool ReHasWeighShowPopupEx
    {
        get => _ReHasWeighShowPopupEx;
        set
        {
            if (_ReHasWeighShowPopupEx == value)
            {
                return;
            }

            _ReHasWeighShowPopupEx = value;

            OnPropertyChanged(nameof(ReHasWeighShowPopupEx));
        }
    }

    /// <summary>
    /// 点击商品分类按钮命令
    /// </summary>
    public DelegateCommand<object> SelectedCategoryCommand
    {
        get => _selectedCategoryCommand;
        private set
        {
            if (Equals(_selectedCategoryCommand, value))
            {
                return;
            }

            _selectedCategoryCommand = value;

            OnPropertyChanged(nameof(SelectedCategoryCommand));
        }
    }

    /// <summary>
    /// 点击页面按钮命令
    /// </summary>
    public DelegateCommand<string> PageIndexSelectCommand
    {
        get => _pageIndexSelectCommand;
        private set
        {
            if (Equals(_pageIndexSelectCommand, value))
            {
                return;
            }

            _pageIndexSelectCommand = value;

            OnPropertyChanged(nameof(PageIndexSelectCommand));
        }
    }

    /// <summary>
    /// 点击商品命令
    /// </summary>
    public DelegateCommand<object> AddProductCommand
    {
        get => _addProductCommand;
        private set
        {
            if (Equals(_addProductCommand, value))
            {
                return;
            }

            _addProductCommand = value;

            OnPropertyChanged(nameof(AddProductCommand));
        }
    }

    /// <summary>
    /// 关闭商品模块命令
    /// </summary>
    public DelegateCommand CloseCmd
    {
        get => _closeCmd;
        private set
        {
            if (Equals(_closeCmd, value))
            {
                return;
            }

            _closeCmd = value;

            OnPropertyChanged(nameof(CloseCmd));
        }
    }

    public DelegateCommand ZeroCmd
    {
        get => _zeroCmd;
        private set
        {
            if (Equals(_zeroCmd, value))
            {
                return;
            }

            _zeroCmd = value;

            OnPropertyChanged(nameof(ZeroCmd));
        }
    }

    public DelegateCommand DorpTareCmd
    {
        get => _dorpTareCmd;
        private set
        {
            if (Equals(_dorpTareCmd, value))
            {
                return;
            }

            _dorpTareCmd = value;

            OnPropertyChanged(nameof(DorpTareCmd));
        }
    }

    public DelegateCommand ShowUnStdCmd
    {
        get => _showUnStdCmd;
        private set
        {
            if (Equals(_showUnStdCmd, value))
            {
                return;
            }

            _showUnStdCmd = value;

            OnPropertyChanged(nameof(ShowUnStdCmd));
        }
    }

    public DelegateCommand ClickAiCmd
    {
        get => _ClickAiCmd;
        private set
        {
            if (Equals(_ClickAiCmd, value))
            {
                return;
            }

            _ClickAiCmd = value;

            OnPropertyChanged(nameof(ClickAiCmd));
        }
    }

    /// <summary>
    ///  控制添加商品模块命令
    /// </summary>
    public DelegateCommand<ItemsControl> GoodsItemsLoadedCmd
    {
        get => _goodsItemsLoadedCmd;
        private set
        {
            if (Equals(_goodsItemsLoadedCmd, value))
            {
                return;
            }

            _goodsItemsLoadedCmd = value;

            OnPropertyChanged(nameof(GoodsItemsLoadedCmd));
        }
    }

    public DelegateCommand<ItemsControl> GoodsItemsLoadedCmd2
    {
        get => _goodsItemsLoadedCmd2;
        private set
        {
            if (Equals(_goodsItemsLoadedCmd2, value))
            {
                return;
            }

            _goodsItemsLoadedCmd2 = value;

            OnPropertyChanged(nameof(GoodsItemsLoadedCmd2));
        }
    }

    /// <summary>
    /// 控制扩大选品区域命令
    /// </summary>
    public DelegateCommand ModifySelectGoodsWidthCmd =>
        new DelegateCommand(ModifySelectGoodsWidthCmdMethod);

    /// <summary>
    /// 向下滚动加载命令
    /// </summary>
    public ICommand LoadMoreDataCommand =>
        _LoadMoreDataCommand ?? (_LoadMoreDataCommand = new DelegateCommand(OnLoadMoreData));

    /// <summary>
    /// 搜索命令
    /// </summary>
    public DelegateCommand<object> SearchCommand => new DelegateCommand<object>(SearchMethod);

    public DelegateCommand PreviousPageCmd => new DelegateCommand(PreviousPage);
    public DelegateCommand NextPageCmd => new DelegateCommand(NextPage);


    /// <summary>
    /// Scroll-to-end handler. It advances the page and runs the query on a thread-pool thread with
    /// ChangePage true, so the current tiles stay and the next page is appended. It does nothing
    /// once HasNextPage is false.
    /// </summary>
    public async void OnLoadMoreData()
    {
        if (HasNextPage)
        {
            _pageIndex++;
            await Task.Run(() =>
            {
                return ShowProductsByKeywordOrCategoryAuto(true);
            });
        }
    }

    private void PreviousPage()
    {
        // Scrolls back by a fixed 450 units. ScrollViewerOwn must already be assigned, or this
        // throws; the next method has the same precondition.
        var toOffset = ScrollViewerOwn.VerticalOffset - 450;

        ScrollViewerOwn.ScrollToVerticalOffset(toOffset);
    }

    private void NextPage()
    {
        var toOffset = ScrollViewerOwn.VerticalOffset + 450;

        ScrollViewerOwn.ScrollToVerticalOffset(toOffset);
    }

    private void SearchMethod(object obj)
    {
        // The command parameter is cast to bool and republished to search listeners. A null or
        // non-bool parameter throws at the cast.
        _eventAggregator.GetEvent<MainSearchEvent>().Publish((bool)obj);
    }

    /// <summary>
    /// Toggles the wide layout, empties the list, and then recomputes width and reloads.
    /// </summary>
    private void ModifySelectGoodsWidthCmdMethod()
    {
        IsExpand = !IsExpand;
        ClearProduct("点击展开");
        SetExpand();
    }

    private void SetExpand()
    {
        SetGoodWidth();

        _logger.Info("[首页数据显示]点击" + (IsExpand ? "展开" : "关闭") + ",准备显示首页数据");
        // Runs at Loaded priority, after WPF has laid out the new width, so ConfigProductShowInfo
        // measures the resized control when it computes columns and rows.
        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
        {
            ConfigProductShowInfo(Pos.Instance.Data.ProductShowInfo);
            ShowCurrentCategoryProductsFirstPage();
        }), DispatcherPriority.Loaded);
    }

    /// <summary>
    /// Request id of the last recognition, consumed once by AddProduct for the learning call. It is
    /// cleared after use and when AI is switched off.
    /// </summary>
    private volatile string _reqId = "";
    private string _aiPromptMsg = "未识别到商品，去搜索正确商品";
    private int _columns = 3;
    private int _rows = 5;
    private int _itemHeight = 154;
    private int _itemWidth = 130;
    private Size _itemSize = new Size(130, 154);
    private int _defaultMultipleRow = 1;
    /// <summary>
    /// One-based index of the last page loaded; SetFirstPage resets it to 1.
    /// </summary>
    private int _pageIndex = 1;
    private int _totalPages = 1;
    private bool _hasNextPage;
    private bool _hasPreviousPage = true;
    public bool IsShowProductSpec = true;
    private string _barcode = "";
    private SearchAccuracy _searchAccuracy = SearchAccuracy.Fuzzy;
    public bool FirstShowWeighShowPopupEx = true;

    /// <summary>
    /// Resolves nothing lazily except the services the properties reach through the container.
    /// Commands are created first, then the show settings are applied and events are subscribed, so
    /// handlers find the commands and layout values already in place.
    /// </summary>
    public SelectGoodsViewModel(IContainerProvider provider,
        IEventAggregator eventAggregator,
        ProductSettingService productSettingService,
        IProductService productService,
        ShoppingCartService shoppingCartService, NavManager navManager, IProductCategoryService productCategoryService
        , IAIRecognitionService aiRecognitionService
    )
    {
        _containerProvider = provider;

        _navManager = navManager;
        _shoppingCartService = shoppingCartService;
        _productService = productService;
        _eventAggregator = eventAggregator;
        _productSettingService = productSettingService;
        _productCategoryService = productCategoryService;
        _aiRecogn = aiRecognitionService;

        CloseCmd = new DelegateCommand(CloseCmdMethod);

        SelectedCategoryCommand = new DelegateCommand<object>(ShowProductsByCategory);

        PageIndexSelectCommand = new DelegateCommand<string>(async direction =>
        {
            await PageIndexSelectAsync(direction);
        });
        AddProductCommand = new DelegateCommand<object>(AddProduct);

        GoodsItemsLoadedCmd = new DelegateCommand<ItemsControl>(GoodsItemsLoadedMethod);
        GoodsItemsLoadedCmd2 = new DelegateCommand<ItemsControl>(GoodsItemsLoadedMethod);
        ClickAiCmd = new DelegateCommand(ClickAi);

        ShowUnStdCmd = new DelegateCommand(ShowUnStdMethod);

        PosProductItems = new ObservableCollection<PosProductItemsModel>();

        ZeroCmd = new DelegateCommand(ZeroCmdMethod);
        DorpTareCmd = new DelegateCommand(DorpTareCmdMethod);

        HideSecondCategory = _productSettingService.IsSecondCategoryHide();

        ConfigProductShowInfo(Pos.Instance.Data.ProductShowInfo);

        _eventAggregator.GetEvent<ProductShowConfigChangedEvent>().Subscribe(ConfigProductShowInfo);

        // A WeightType of "1" in the sale configuration means a scale is attached, and
        // OnSaleConfigChanged uses the same test.
        HasWeigh = GlobalObject.SaleConfig.WeightType == "1"; // 是否有弱电子秤
        _eventAggregator.GetEvent<ScaleIsShowEvent>().Subscribe(OnScaleChangeEvent);
        _eventAggregator.GetEvent<SaleConfigChangedEvent>().Subscribe(OnSaleConfigChanged);
        _eventAggregator.GetEvent<HomeHotHeyLoadEvent>().Subscribe(OnHotKeyLoad);
        _eventAggregator.GetEvent<HomeHotHeyUnLoadEvent>().Subscribe(OnHotKeyUnLoad);
        _eventAggregator.GetEvent<RefreshProductEvent>().Subscribe(ProductReShow);
        _eventAggregator.GetEvent<ExcuteAiEvent>().Subscribe(OnExcuteAi);
        _eventAggregator.GetEvent<AiSNoWeightEvent>().Subscribe(OnAiNoWeight);
        _eventAggregator.GetEvent<AiStableEvent>().Subscribe(OnAiStable);
        _eventAggregator.GetEvent<AiIsCheckedEvent>().Subscribe(OnAiIsChecked);
        _eventAggregator.GetEvent<UpdateProductSoldOutStatusEvent>().Subscribe(UpdateProductSoldOutStatus);
        _eventAggregator.GetEvent<RefreshSingleProcudeEvent>().Subscribe(SingleProductReShow);

        // Plain assignment, so this instance replaces any keyboard-status callback set earlier.
        KeyBoardSettings.Instance.KeyboardStatusChanged = KeyboardStatusChanged;
        OnHotKeyLoad();

        // FirstShowWeighShowPopupEx is initialized to true, so the constructor always takes this
        // branch. It shows ShowPopupEx when a scale exists and ReHasWeighShowPopupEx otherwise,
        // then clears the flag.
        if (FirstShowWeighShowPopupEx)
        {
            if (HasWeigh)
            {
                ShowPopupEx = true;
            }
            else
            {
                ReHasWeighShowPopupEx = true;
            }

            FirstShowWeighShowPopupEx = false;
        }
        else
        {
            if (HasWeigh)
            {
                ShowPopupEx = false;
            }
            else
            {
                ReHasWeighShowPopupEx = false;
            }
        }
    }

    /// <summary>
    /// Marks matching visible tiles as sold out. Tile SpecId is a string, so each id is compared
    /// through ToString. Ids with no tile on screen are ignored, and a null or empty list does
    /// nothing.
    /// </summary>
    private void UpdateProductSoldOutStatus(List<long> list)
    {
        if (list == null || !list.Any())
        {
            return;
        }

        foreach (var item in list)
        {
            var product =
                PosProductItems.FirstOrDefault(o => o.SpecId == item.ToString());
            if (product != null)
            {
                product.isSellOut = true;
            }
        }
    }


    /// <summary>
    /// Moves the AI prompt while the on-screen keyboard is up, but only when AI may run in the
    /// current view.
    /// </summary>
    private void KeyboardStatusChanged(bool isKeyboardVisible)
    {
        if (!IsExcuteAi())
        {
            return;
        }

        AiMarginTop = isKeyboardVisible;
    }

    private PosSettingService GetPosSettingService()
    {
        // Resolved on first use and then reused.
        return _posSettingService ??= _containerProvider.Resolve<PosSettingService>();
    }

    /// <summary>
    /// Full refresh on the UI thread: categories are reloaded, then the panel opens in AI mode if
    /// the AI category button is visible, or on the first standard category otherwise. The first
    /// page is then loaded again. In AI mode _currentCategory is null, so that last load returns at
    /// once and leaves the AI list as it is.
    /// </summary>
    private void ProductReShow(string opName)
    {
        _logger.Info(opName + "刷新商品列表");
        UIThreadHelper.BeginInvoke(() =>
        {
            LoadCategorys();
            if (PosCategoryItems.ToList().Any(o => o.ProductEnumType == ProductEnumType.AI && o.IsAiButtonVisible))
            {
                ClickAi();
            }
            else
            {
                ShowFirstCategoryFirstPage();
            }

            ConfigProductShowInfo(Pos.Instance.Data.ProductShowInfo);
            ShowCurrentCategoryProductsFirstPage();
        });
    }

    /// <summary>
    /// Updates only the price of a tile that matches both product id and spec id. Nothing else is
    /// reloaded.
    /// </summary>
    private void SingleProductReShow(ProductData product)
    {
        var item =
            PosProductItems?.Find(p => p.ProductId == product.ProductId && p.SpecId == product.SpecId.ToString());
        if (item != null)
        {
            item.SalePrice = product.SalePrice;
        }
    }

    /// <summary>
    /// Logs the reason with every clear, which makes the frequent list resets traceable.
    /// </summary>
    private void ClearProduct(string msg)
    {
        _logger.Info("[" + msg + "]商品清除");
        PosProductItems?.Clear();
    }

    /// <summary>
    /// Looks up recognized specs in a single query of page size 10 that includes non-salable
    /// products, so at most 10 rows come back. Rows are keyed by specId, keeping the first per
    /// spec, and returned in specIds order, deduplicated, with unknown specs dropped. Example:
    /// specIds [5, 3, 5, 9] with rows for 3 and 5 gives [5, 3].
    /// </summary>
    private async Task<List<PosProductModelDto>> SelectProductsAsync(List<long> specIds)
    {
        var param = new ProductSearchParamDto
        {
            OnlySalableStatus = false,
            SpecIds = specIds?.Distinct().ToList() ?? new List<long>(),
            Sort = 0
        };

        var products = _productService.SearchProductsPaging(10, 1, param,
            Pos.Instance.ProductConfig.SortType, EnumShowMode, Pos.Instance.Data.ProductShowInfo.IsShowProductSpec);
        var productDict = products.GroupBy(p => p.specId).ToDictionary(g => g.Key, g => g.First());

        return specIds.Distinct()
            .Where(specId => productDict.ContainsKey(specId))
            .Select(specId => productDict[specId])
            .ToList();
    }

    /// <summary>
    /// Reacts to the AI setting being toggled. First throws if no AI category entry exists, which
    /// LoadCategorys always inserts at index 0. Turning AI on enters AI mode with an empty list and
    /// the place-goods prompt. Turning it off only drops the pending request id, so no learning
    /// call follows.
    /// </summary>
    private void OnAiIsChecked(bool isAiChecked)
    {
        if (PosCategoryItems == null || !PosCategoryItems.Any())
        {
            return;
        }

        var find = PosCategoryItems.First(o => o.ProductEnumType == ProductEnumType.AI);
        if (find == null)
        {
            return;
        }

        find.IsAiButtonVisible = isAiChecked;
        if (isAiChecked)
        {
            AreaType = ProductEnumType.AI;

            foreach (var i in PosCategoryItems)
            {
                i.IsChecked = false;
            }

            _currentCategory = null;
            ClearProduct("切换ai模式");
            AiBackgroundImage = null;
            ShowAiMsg(true, LocalizationHelper.GetString(ZeroWeight));
        }
        else
        {
            _reqId = "";
        }
    }

    /// <summary>
    /// The scale reports no weight. The view check is skipped, so this reset runs even under
    /// overlays. _lastIds is dropped so the next recognition is treated as fresh. The UI update
    /// runs synchronously through Invoke, and the background is set to an empty string, not null,
    /// while the keyboard is closed.
    /// </summary>
    private void OnAiNoWeight()
    {
        if (!IsExcuteAi(false))
        {
            return;
        }

        _lastIds = null;
        Application.Current.Dispatcher.Invoke(new Action(() =>
        {
            ShowAiMsg(true, LocalizationHelper.GetString(ZeroWeight));
            ClearProduct("无重量");
            AiBackgroundImage = string.Empty;
            KeyBoardSettings.Instance.CloseKeyboard?.Invoke();
        }));
    }

    private string _DropTareShortcut;

    private string _ZeroShortcut;

    private void OnHotKeyUnLoad()
    {
        UnRegisterHotHey();
    }

    /// <summary>
    /// When hotkeys are enabled, reads every stored hotkey row and binds the zero and tare keys of
    /// the main screen to the same methods as ZeroCmd and DorpTareCmd.
    /// </summary>
    private void RegisterHotHey()
    {
        if (!HotKeyManager.IsEnableHotKey())
        {
            return;
        }

        var repository = new EntityBaseDAL<pos_hotkey_new>();
        var quitAll = repository.GetAll();

        //注册零位
        HotKeyManager.BindMainHotKey(quitAll, MivedorHotKeyType.M_ClearZero, new DelegateCommand(() =>
        {
            ZeroCmdMethod();
        }), null);

        //注册去皮
        HotKeyManager.BindMainHotKey(quitAll, MivedorHotKeyType.M_Peel, new DelegateCommand(() =>
        {
            DorpTareCmdMethod();
        }), null);
    }

    private void ShowCommUseHotKey()
    {
        // The labels are filled from the stored hotkeys only when the user setting allows shortcut
        // display; otherwise they are blanked.
        var isShwo = _containerProvider.Resolve<UserService>().IsShowShortcutKey();
        if (isShwo)
        {
            var repository = new EntityBaseDAL<pos_hotkey_new>();
            var quitAll = repository.GetAll();
            DropTareShortcut = HotKeyManager.GetHotKeyStr(quitAll, MivedorHotKeyType.M_Peel);
            ZeroShortcut = HotKeyManager.GetHotKeyStr(quitAll, MivedorHotKeyType.M_ClearZero);
        }
        else
        {
            DropTareShortcut = string.Empty;
            ZeroShortcut = string.Empty;
        }
    }

    /// <summary>
    /// Unregisters before registering, so each load starts with no bindings for these two keys,
    /// then refreshes the shortcut labels.
    /// </summary>
    private void OnHotKeyLoad()
    {
        UnRegisterHotHey();
        RegisterHotHey();
        ShowCommUseHotKey();
    }

    private void UnRegisterHotHey()
    {
        HotKeyManager.UnRegisterMainHotHey(new()
        {
            MivedorHotKeyType.M_ClearZero,
            MivedorHotKeyType.M_Peel
        });
    }

    /// <summary>
    /// 秤状态改变事件
    /// </summary>
    /// <param name="IsOpen"></param>
    private void OnScaleChangeEvent(bool IsOpen)
    {
        HasWeigh = IsOpen;
    }

    private void OnSaleConfigChanged(SaleConfig config)
    {
        // The Pro business version turns off the non-standard goods view whenever the sale
        // configuration changes.
        HasWeigh = config.WeightType == "1";
        if (config.BusinessVersion == BusinessVersion.Pro)
        {
            ShowUnStdGoods = false;
        }
    }

    private void ZeroCmdMethod()
    {
        ScaleManager.Instance.SetZero();
    }

    private void DorpTareCmdMethod()
    {
        ScaleManager.Instance.Tare();
    }

    /// <summary>
    /// 关闭商品模块方法
    /// </summary>
    private void CloseCmdMethod()
    {
        // Announces the close before closing the mask region named SuperMarket_SelectGoods.
        _eventAggregator.GetEvent<SelectedGoodsMessageEvent>().Publish(new MessageBase(MessageOpType.Close));
        _navManager.CloseMask("SuperMarket_SelectGoods");
    }


    /// <summary>
    /// 配置选品区域
    /// </summary>
    /// <param name="productShowInfo"></param>
    public void ConfigProductShowInfo(ProductShowInfo productShowInfo)
    {
        if (productShowInfo == null)
        {
            return;
        }

        this.productShowInfo = productShowInfo;

        FontWeight = productShowInfo.fontWeightMode.FontSize == "Bold" ? FontWeights.Bold : FontWeights.Normal;

        IsCheckWeightUnit = productShowInfo.IsCheckWeightUnit;

        IsShowProductSpec = productShowInfo.IsShowProductSpec;

        var itemSpace = 4;
        var itemDockMinWidth = 0;
        if (!(GoodsItems is ListBox))
        {
            Style ParamStyle = null;
            switch (productShowInfo.GoodsShowType)
            {
                case "0":
                    ParamStyle = (Style)Application.Current.FindResource("PosProductItems");
                    ItemHeight = 106;
                    itemDockMinWidth = 140;

                    break;
                case "2":
                    ParamStyle = (Style)Application.Current.FindResource("PosProductItemsImgModelTransverse");
                    ItemHeight = 80;
                    itemDockMinWidth = 220;
                    break;
                default:
                    ParamStyle = (Style)Application.Current.FindResource("PosProductItemsImgModel");
                    ItemHeight = GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Pro ? 172 : 188;
                    itemDockMinWidth = 130;
                    break;
            }

            if (GoodsItems != null)
            {
                Columns = (int)Math.Floor((GoodsItems.ActualWidth - itemSpace) / (itemDockMinWidth + itemSpace));
                // A control narrower than one item yields zero columns. ItemWidth then keeps its
                // previous value instead of dividing by zero.
                if (Columns > 0)
                {
                    ItemWidth = (int)Math.Floor(
                        (GoodsItems.ActualWidth - itemSpace * (Columns - 1)) / Columns);
                }

                // Ceiling rounds a partly visible row up. Example: a height of 600 with 106-high
                // items gives 6 rows.
                Rows = (int)Math.Ceiling(GoodsItems.ActualHeight / ItemHeight);
                GoodsItems.Style = ParamStyle;
            }
        }
        else
        {
            DataTemplate ParamStyle = null;
            switch (productShowInfo.GoodsShowType)
            {
                case "0":
                    ParamStyle = (DataTemplate)Application.Current.FindResource("OnlyTextDataTemplate");
                    ItemHeight = 106;
                    itemDockMinWidth = 140;

                    break;
                case "2":
                    ParamStyle = (DataTemplate)Application.Current.FindResource("LeftPicDataTemplate");
                    ItemHeight = 80;
                    itemDockMinWidth = 220;
                    break;
                default:
                    ParamStyle = (DataTemplate)Application.Current.FindResource("TopPicDataTemplate");
                    ItemHeight = GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Pro ? 172 : 188;
                    itemDockMinWidth = 135;
                    break;
            }

            if (ScrollViewerOwn != null)
            {
                Columns = (int)Math.Floor((ScrollViewerOwn.ActualWidth - itemSpace)
                                          / (itemDockMinWidth + itemSpace));
                if (Columns > 0)
                {
                    ItemWidth = (int)Math.Floor(
                        (ScrollViewerOwn.ActualWidth - itemSpace * (Columns - 1)) / Columns);
                }

                Rows = (int)Math.Ceiling(ScrollViewerOwn.ActualHeight / ItemHeight);
                ItemSize = new Size(ItemWidth, ItemHeight);
            }

            if (GoodsItems != null)
            {
                GoodsItems.ItemTemplate = ParamStyle;
            }
        }
    }

    /// <summary>
    /// 显示默认分类的第一页商品
    /// </summary>
    private void ShowCurrentCategoryProductsFirstPage()
    {
        SetFirstPage();
        SetCategorySearchOption();
        ShowProductsByKeywordOrCategoryAuto(false);
    }

    private void SetFirstPage()
    {
        _pageIndex = 1;

        // Scrolling is dispatched to the UI thread because this is also reached from thread-pool
        // paging calls. It is skipped while no scroll viewer is assigned.
        InvocationHelper.DispatchInUiThread(() => { ScrollViewerOwn?.ScrollToTop(); });
    }

    /// <summary>
    /// Marks the panel as normal category mode and selects the first standard category before
    /// loading its first page. ChooseFirstCategory throws when no categories exist.
    /// </summary>
    private void ShowFirstCategoryFirstPage()
    {
        AreaType = ProductEnumType.Default;

        ChooseFirstCategory(PosCategoryItems);

        ConfigProductShowInfo(Pos.Instance.Data.ProductShowInfo);

        ShowCurrentCategoryProductsFirstPage();
    }

    private void SetCategorySearchOption()
    {
        _keyword = null;
        _searchAccuracy = SearchAccuracy.Fuzzy;
    }

    /// <summary>
    /// 重新加载当前分类的第一页商品
    /// </summary>
    [Obsolete("弃用，改为消息通知RefreshProductEvent加载商品")]
    public void ReloadCurrentCategoryProductsFirstPage()
    {
        _logger.Debug("[首页数据显示]重新加载当前分类第一页商品");

        ConfigProductShowInfo(Pos.Instance.Data.ProductShowInfo);

        ShowCurrentCategoryProductsFirstPage();
    }

    private void ShowUnStdMethod()
    {
        // Saves the current show settings and then runs a full refresh, so categories and products
        // follow the changed setting.
        _productSettingService.SaveProductShowInfo(productShowInfo);
        ProductReShow("显示非标");
    }

    /// <summary>
    /// Set after the first load so later Loaded events of the control do not reload products.
    /// </summary>
    private bool _isLoadData = false;

    /// <summary>
    /// Both loaded commands route here. The control is stored first because ConfigProductShowInfo
    /// measures it. Products are fully reloaded only on the first load or when IsChangeVersion is
    /// set, and the finally block resets both flags even if the reload throws.
    /// </summary>
    private void GoodsItemsLoadedMethod(ItemsControl item)
    {
        GoodsItems = item;
        ConfigProductShowInfo(Pos.Instance.Data.ProductShowInfo);
        if (!_isLoadData || IsChangeVersion)
        {
            _logger.Info($"load加载商品_isLoadData={_isLoadData},IsChangeVersion={IsChangeVersion}");
            try
            {
                ProductReShow(nameof(GoodsItemsLoadedMethod));
            }
            finally
            {
                IsChangeVersion = false;
                _isLoadData = true;
            }
        }
    }

    /// <summary>
    /// 根据商品分类显示对应的商品
    /// </summary>
    /// <param name="categoryObj"></param>
    private void ShowProductsByCategory(object categoryObj)
    {
        if (!(categoryObj is ProductCategory category))
        {
            return;
        }

        if (category.Id == _currentCategory?.Id)
        {
            return;
        }

        AreaType = ProductEnumType.Default;

        ChooseCategory(category);

        _logger.Info("[首页数据显示]点击分类[" + category.PcName + "]，准备显示第一页数据");

        ConfigProductShowInfo(Pos.Instance.Data.ProductShowInfo);

        ShowCurrentCategoryProductsFirstPage();
    }

    /// <summary>
    /// 选中指定分类
    /// </summary>
    /// <param name="categoryItem">一级或二级分类</param>
    private void ChooseCategory(ProductCategory categoryItem)
    {
        if (categoryItem.PcLevel == 1)
        {
            DeselectOtherCategories(PosCategoryItems, categoryItem.Id);
            if (!HideSecondCategory && ShowSubCategories(categoryItem.Id))
            {
                SecondCategoryVisibility = Visibility.Visible;
            }
            else
            {
                SecondCategoryVisibility = Visibility.Collapsed;
            }
        }
        else if (categoryItem.PcLevel == 2)
        {
            DeselectOtherCategories(SecondPosCategoryItems, categoryItem.Id);
        }

        if (categoryItem.PcType == 1)
        {
            DeselectOtherCategories(PosCategoryItems, categoryItem.Id);
            SecondCategoryVisibility = Visibility.Collapsed;
        }

        categoryItem.IsChecked = true;
        _currentCategory = categoryItem;
    }

    /// <summary>
    /// 显示指定父分类下的二级分类列表
    /// </summary>
    /// <param name="parentId">父分类id</param>
    /// <returns>如果有二级分类（并成功显示），返回 true；否则返回 false</returns>
    private bool ShowSubCategories(string parentId)
    {
        var secondLevelCategories = Pos.Instance.Data.AllCategoriesCopy.
            FindAll(o => o.PcLevel == 2 && o.ParentId.ToString() == parentId).ToList().Adapt<List<ProductCategory>>();
        if (_validSubCategoryIds.IsNotNullAndEmpty())
        {
            secondLevelCategories = secondLevelCategories.FindAll(o => _validSubCategoryIds.Contains(o.Id.ToLong()));
        }

        SecondPosCategoryItems = new ObservableCollection<ProductCategory>(secondLevelCategories);

        foreach (var item in SecondPosCategoryItems)
        {
            item.IsChecked = false;
        }

        if (SecondPosCategoryItems.Count > 0)
        {
            SecondPosCategoryItems.Insert(0, new ProductCategory
            {
                PcLevel = 2,
                IsChecked = true,
                ParentId = parentId.ToLong(),
                CategoryPath = parentId + ",",
                Id = "0",
                PcName = "全部"
            });
        }

        return SecondPosCategoryItems.Count > 0;
    }

    /// <summary>
    /// 取消其它分类的选中状态
    /// </summary>
    /// <param name="categories"></param>
    private void DeselectOtherCategories(IEnumerable<ProductCategory> categories, string selectedCategoryId)
    {
        foreach (var category in categories)
        {
            if (category.Id != selectedCategoryId)
            {
                category.IsChecked = false;
            }
        }
    }

    /// <summary>
    /// 在第一级分类中选中第一个标准品分类
    /// </summary>
    /// <param name="categoryItems"></param>
    private void ChooseFirstCategory(ObservableCollection<ProductCategory> categoryItems)
    {
        if (categoryItems.IsNullOrEmpty())
        {
            throw new ServiceException("缺少商品类别");
        }

        var first = categoryItems.First(o => o.ProductEnumType == ProductEnumType.Default);
        ChooseCategory(first);
    }

    /// <summary>
    /// Without show settings or product config it returns an empty list, so no tiles appear rather
    /// than tiles built from partial settings.
    /// </summary>
    private List<PosProductItemsModel> ConvertToProductItems(List<PosProductModelDto> list)
    {
        if (productShowInfo != null && Pos.Instance.ProductConfig != null)
        {
            return EntityConverter.ToPosProductItemsModels(list,
                Pos.Instance.ProductConfig.NewProductDays,
                EnumShowMode,
                productShowInfo.IsCheckWeightUnit,
                productShowInfo?.weightUnit?.UniName,
                Pos.Instance.Data.ProductShowInfo.IsShowProductSpec,
                productShowInfo.IsCheckShowWeightUnit,
                productShowInfo?.showWeightUnit?.UniName);
        }
        else
        {
            return new List<PosProductItemsModel>();
        }
    }

    /// <summary>
    /// Builds the mode-specific filter, and only the first matching mode applies. The non-standard
    /// goods flag restricts results only in the Standard business version while in Pay mode. Dmwc
    /// also lets non-salable status through but requires purchasable and stock.
    /// </summary>
    private ProductSearchParamDto GetBasicSearchParam()
    {
        var param = new ProductSearchParamDto();
        if (EnumShowMode == EnumShowMode.TemporaryPay)
        {//临时收银是称重商品
            param.WeightOrCount = true;
        }
        else if (_showUnStdGoods && GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Standard && EnumShowMode == EnumShowMode.Pay)
        {
            param.WeightOrCount = true;
        }
        else if (EnumShowMode == EnumShowMode.ExpireDateRefresh)
        {
            param.StockFlag = true;
        }
        else if (EnumShowMode == EnumShowMode.Dmwc)
        {
            param.OnlyPurchasable = true;
            param.OnlySalableStatus = false;
            param.StockFlag = true;
        }

        return param;
    }


    /// <summary>
    /// 根据关键字搜索商品，并显示第一页
    /// </summary>
    /// <param name="keyword"></param>
    /// <param name="searchAccuracy"></param>
    public List<PosProductModelDto> ShowProductsFirstPage(string keyword, bool isWeight = false,
        SearchAccuracy searchAccuracy = SearchAccuracy.Fuzzy)
    {
        SetFirstPage();

        _keyword = keyword;
        _searchAccuracy = searchAccuracy;

        return ShowProductsByKeywordOrCategoryAuto();
    }

    /// <summary>
    /// 根据  _keyword 和 _currentCategory 选择展示商品，并显示
    /// </summary>
    /// <param name="ChangePage">是否开始第一页面显示列表</param>
    private List<PosProductModelDto> ShowProductsByKeywordOrCategoryAuto(bool ChangePage = false)
    {
        if (_currentCategory == null)
        {
            return new List<PosProductModelDto>();
        }

        var stopwatch = new PeriodStopwatch("加载商品");
        stopwatch.Start();

        List<PosProductModelDto> posProducts = null;
        //  仅关键字过滤
        var keyword = _keyword;

        var param = GetBasicSearchParam();
        if (!string.IsNullOrEmpty(keyword))
        {
            param.Keyword = keyword;
            param.KeywordAccuracy = _searchAccuracy;
        }
        else
        {
            // Id "0" is the synthetic "all" entry. At level 2 it searches the parent category; at
            // level 1 it sends an empty category id, at level 1 with type 0.
            if (_currentCategory.Id == "0")
            {
                if (_currentCategory.PcLevel == 2)
                {
                    param.CategoryId = _currentCategory.ParentId.ToString();
                }
                else
                {
                    param.CategoryId = "";
                }

                param.PcType = 0;
                param.PcLevel = 1;
            }
            else
            {
                param.CategoryId = _currentCategory.Id;
                param.PcType = _currentCategory.PcType;
                param.PcLevel = _currentCategory.PcLevel;
            }
        }

        // The total is counted only on page 1, and _totalPages is reused by later pages of the
        // same search, so a new search must always start at page 1.
        if (_pageIndex == 1)
        {
            var count = _productService.GetSearchCount(param);
            _totalPages = PagingHelper.ComputePageCount(count, _pageSize);
            _logger.Debug($"当前条件下商品总数：{count}，搜索条件：{JsonConvert.SerializeObject(param)}");
        }

        if (Pos.Instance.Data.ProductShowInfo != null)
        {
            if (Pos.Instance.ProductConfig != null)
            {
                var sortType = Pos.Instance.ProductConfig.SortType;
                if (_currentCategory.PcLevel == 2 && _currentCategory.PcName == "ALL")
                {
                    param.SecondAll = true;
                }

                // The query runs only when both show settings and product config exist. Otherwise
                // posProducts stays null, and only a warning is logged.
                param.Sort = Pos.Instance.Data.ProductShowInfo.ProductSettingSortType;
                posProducts = _productService.SearchProductsPaging(_pageSize, _pageIndex,
                    param,
                    sortType, EnumShowMode, Pos.Instance.Data.ProductShowInfo.IsShowProductSpec);
            }
            else
            {
                _logger.Warn("ProductConfig为null，不执行商品查询");
            }
        }
        else
        {
            _logger.Warn("ProductShowInfo为null，不执行商品查询");
        }

        stopwatch.AddPeriodAndSetNextStart("从DB读取数据");

        if (!ChangePage)
        {
            InvocationHelper.DispatchInUiThread(() =>
            {
                ClearProduct("ChangePage == false");
            });
        }

        ShowProductsInUIAsync(posProducts);
        stopwatch.AddPeriodAndSetNextStart("显示到UI");

        _logger.Debug($"[{EnumShowMode.GetDescription()}]场景加载第{_pageIndex}页（{_pageSize}/页）商品完成");

        stopwatch.StopAndLog();

        return posProducts;
    }

    /// <summary>
    /// 将商品列表一次性集合显示到UI
    /// </summary>
    /// <param name="list">商品列表</param>
    private void ShowProductsInUIAsync(List<PosProductModelDto> list)
    {
        HasNextPage = _pageIndex != _totalPages;
        HasPreviousPage = _pageIndex != 1;

        var productItems = ConvertToProductItems(list);
        if (EnumShowMode == EnumShowMode.Pay && GlobalObject.SaleConfig.isShowSoldOut)
        {
            productItems = productItems.Where(p => !p.isSellOut).ToList();
        }

        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
        {
            var productItemsModels = new ObservableCollection<PosProductItemsModel>();
            foreach (var productItem in productItems)
            {
                productItemsModels.Add(productItem);
            }

            PosProductItems.AddRange(productItemsModels);
            _logger.Warn("添加商品逻辑执行完成");
            _shoppingCartService.Init();
            _shoppingCartService.UpdateShowOrderCount();
        }));
    }

    public void ClearKeyword()
    {
        // Unlike SetCategorySearchOption, this sets an empty string, which the query code also
        // treats as no keyword.
        _keyword = "";
    }

    /// <summary>
    /// Barcode or keyword lookup. It first searches exactly at any status, with the ExactFirst
    /// mode; if nothing counts as a single hit and fuzzyOnExactNotFound is set, it retries fuzzy
    /// and salable only. Confirm mode keeps results off the panel and, in Pay mode, drops the
    /// weight filter. The out value reports one exact hit, several specs of one exact product, or
    /// anything else.
    /// </summary>
    public List<PosProductModelDto> ShowProductsFirstPageExactFirst(string keyword, out ProductSearchResultType searchResultType, bool isConfirmMode, bool fuzzyOnExactNotFound)
    {
        _keyword = keyword;
        var notShowInUi = false;
        if (isConfirmMode)
        {
            notShowInUi = true;
        }

        Stopwatch sw = null;
        if (_logger.IsDebugEnabled)
        {
            sw = new Stopwatch();
            sw.Start();
        }

        SetFirstPage();
        var param = GetBasicSearchParam();

        param.Keyword = keyword;
        param.KeywordAccuracy = SearchAccuracy.Exact;
        if (isConfirmMode)
        {
            if (EnumShowMode == EnumShowMode.Pay)
            {
                param.WeightOrCount = null;
            }
        }

        param.OnlySalableStatus = false;
        // While the search panel is visible, results are one page. _totalPages is raised only when
        // a fuzzy retry fills a whole page.
        if (ShoppingCartViewModel.SearchVisibility == Visibility.Visible)
        {
            _totalPages = 1;
        }

        var list = _productService.SearchProductsPaging(_pageSize, _pageIndex,
            param,
            Pos.Instance.ProductConfig.SortType, EnumShowMode.ExactFirst, Pos.Instance.Data.ProductShowInfo.IsShowProductSpec);
        var products = FindSalebleProducts(list);

        // Computed on the exact result before any fuzzy retry. Example: two rows of product 7
        // yield nominal true even if neither is salable.
        var nominal = IsNominalOneProduct(list) || products.Count > 0;
        if (fuzzyOnExactNotFound && !nominal)
        {
            param.KeywordAccuracy = SearchAccuracy.Fuzzy;
            param.OnlySalableStatus = true;
            list = _productService.SearchProductsPaging(_pageSize, _pageIndex,
                param, Pos.Instance.ProductConfig.SortType, EnumShowMode, Pos.Instance.Data.ProductShowInfo.IsShowProductSpec);
            products = FindSalebleProducts(list);
            if (list.Count >= _pageSize)
            {
                var count = _productService.GetSearchCount(param);
                if (ShoppingCartViewModel.SearchVisibility == Visibility.Visible)
                {
                    _totalPages = PagingHelper.ComputePageCount(count, _pageSize);
                }
            }
        }

        if (IsNominalOneProduct(list)
            || (param.KeywordAccuracy == SearchAccuracy.Exact && nominal))
        {
            // Prefers a salable row and falls back to the first row. Two or more salable rows mean
            // several specs matched exactly. Example: salable specs 41 and 42 of product 7 give
            // MultiSpecificationsExact with spec 41.
            var product = products.Any() ? products.First() : list.First();
            searchResultType = ProductSearchResultType.OnlyOneExact;
            if (products.Count == 1)
            {
                searchResultType = ProductSearchResultType.OnlyOneExact;
                product = products.First();
            }
            else if (products.Count > 1)
            {
                searchResultType = ProductSearchResultType.MultiSpecificationsExact;
                product = products.Any() ? products.First() : list.First();
            }

            string errorMsg = null;
            var pstatusEnum = EnumUtil.Parse(product.Pstatus, ProductStatus.None);
            var productDescription = $"商品({product.barCode} {product.name})";
            if (pstatusEnum is ProductStatus.Eliminated)
            {
                errorMsg = productDescription + "已淘汰,请确认!";
            }
            else if (pstatusEnum is ProductStatus.SaleDisabled)
            {
                errorMsg = productDescription + "已停售,请确认!";
            }
            else if (pstatusEnum is ProductStatus.Suspended)
            {
                errorMsg = productDescription + "未上架或已下架,请确认!";
            }

            // A discontinued, disabled or unlisted hit is shown in a message box in confirm mode,
            // with results kept. Outside confirm mode the results are emptied instead, so nothing
            // is added.
            if (errorMsg.IsNotNullAndEmpty())
            {
                if (isConfirmMode)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        var res = errorMsg ?? "";
                        CyMessageBox.Show(Strings.Common_OperateTip, res);
                    });
                }
                else
                {
                    products = new List<PosProductModelDto>();
                }
            }
        }
        else
        {
            searchResultType = ProductSearchResultType.OtherResult;
        }

        if (!notShowInUi)
        {
            // The clear is queued before ShowProductsInUIAsync posts its append, so the panel
            // shows only this search.
            InvocationHelper.DispatchInUiThread(() =>
            {
                _logger.Warn("[showInUi]即将执行商品清除逻辑");
                PosProductItems.Clear();
            });
            ShowProductsInUIAsync(products);
        }

        if (_logger.IsDebugEnabled)
        {
            sw.Stop();
            _logger.Debug($"搜索商品完成，关键字：[{keyword}], 结果：{searchResultType.GetDescription()}，找到商品数：{products.Count}，耗时：{sw.ElapsedMilliseconds}ms。");
        }

        return products;
    }

    /// <summary>
    /// 是否命中一个标准化(唯一性)商品
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    private bool IsNominalOneProduct(List<PosProductModelDto> list)
    {
        if (list.Count == 1 || FindSalebleProducts(list).Count == 1)
        {
            return true;
        }

        var nominalOneGrouping = list.GroupBy(o => o.id);
        var isOneProduct = list.Count > 1 && nominalOneGrouping.Count() == 1;
        return isOneProduct;
    }

    /// <summary>
    /// 从商品列表中筛选出可售的商品
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    private List<PosProductModelDto> FindSalebleProducts(List<PosProductModelDto> list)
    {
        return list.FindAll(o => o.Pstatus == ((int)ProductStatus.Normal).ToString()
                                 || o.Pstatus == ((int)ProductStatus.StatusInit).ToString());
    }

    /// <summary>
    /// Without the quick-entry setting, a missing barcode only shows a message. With it, a barcode
    /// of 5 to 13 characters is stored and passed to the product-add flow; other lengths or blanks
    /// also get the message.
    /// </summary>
    public void ShowKeywordEmptyResult(string barcode)
    {
        if (!ShareData.ProductShowInfo.IsFastRecord)
        {
            ShowNotFoundMessage(barcode);
            return;
        }

        _barcode = barcode;
        if (string.IsNullOrWhiteSpace(barcode) || barcode.Length < 5 || barcode.Length > 13)
        {
            ShowNotFoundMessage(barcode);
            return;
        }

        _containerProvider.Resolve<IProduct>().AddProduct(_barcode);
    }

    /// <summary>
    /// URL checks run first, so a scanned link gets a hint about the wrong code type instead of the
    /// generic not-found text.
    /// </summary>
    private void ShowNotFoundMessage(string barcode)
    {
        string msg;
        if (StringUtils.IsUrlLeading(barcode))
        {
            msg = "系统检测到您可能误扫了二维码，请扫商品条形码";
        }
        else if (StringUtils.IsWechatUrl(barcode))
        {
            msg = "系统检测到您可能误扫了顾客的微信收款码，请扫付款码";
        }
        else
        {
            msg = "未找到商品(" + barcode + "),您可前往小程序或后台进行添加";
        }

        Toast.Show(msg);
    }

    /// <summary>
    /// Callback for an authorization result. It adds the product for the barcode stored by
    /// ShowKeywordEmptyResult, and only when authorization succeeded.
    /// </summary>
    private void Authorityproduct_addResult(bool ok)
    {
        if (!ok)
        {
            return;
        }

        _containerProvider.Resolve<IProduct>().AddProduct(_barcode);
    }

    /// <summary>
    /// Tile click handler. It is async void, so all failures, including the awaited operation
    /// checks, are caught and logged, and then no product is added. The product is reloaded by
    /// spec, or built from the tile when missing. Prices and source fields are then copied from the
    /// tile, so the cart receives the values the tile showed.
    /// </summary>
    private async void AddProduct(object obj)
    {
        if (obj == null)
        {
            return;
        }

        try
        {
            var ost = _containerProvider.Resolve<PayHomeViewModel>();
            _containerProvider.Resolve<IOperationCheck>().OperationCheck(ost);
            await _containerProvider.Resolve<IOperationCheck>().PayVoucherCouponCheck();
            await _containerProvider.Resolve<IOperationCheck>().ActivetionCheck(OperationCheckRange.All);

            var item = obj as PosProductItemsModel;
            var product = _productService.GetProductBySpec(item.SpecId.ToLong(), Pos.Instance.Data.ProductShowInfo.IsShowProductSpec);
            if (product == null)
            {
                product = new PosProductModelDto
                {
                    specId = item.SpecId.ToLong(),
                    id = item.ProductId,
                    name = item.ShowName, // 添加的是原生名
                    barCode = item.BarCode,
                    categoryId = item.CategoryId
                };
            }

            product.purPrice = item.PurchasePrice;
            product.costPrice = item.CostPrice; //成本价
            product.postPrice = item.PostPrice;
            product.salePrice = item.SalePrice;
            product.vipPrice = item.VipPrice;
            product.IsFromAiSearch = item.IsFromAiSearch;
            product.AiMatchId = item.AiMatchId;
            product.AddSource = item.AddSource;
            product.localAddress = item.StorageAddress;
            // Master fields are copied only for spec type 1 or package type 1 rows, which carry a
            // master product.
            if (product.specType == 1 || product.packageType == 1)
            {
                product.MasterId = item.MasterId;
                product.MasterSpecId = item.MasterSpecId;
                product.MasterOverSellFlag = item.MasterOverSellFlag;
                product.MasterInvQuantity = item.MasterInvQuantity;
                product.MasterPuName = item.MasterPuName;
            }

            if (!CheckProduct(product))
            {
                Toast.Show("电子秤取重数据异常");
                return;
            }

            //添加商品到购物车
            _eventAggregator.GetEvent<ShoppingCartAddProductEvent>().Publish(new MessageBase(
                MessageOpType.AddProduct, new object[] { product }));

            // A pending recognition request means this add follows an AI pass. The learning call
            // runs in the background with a local copy of the id, and the field is cleared so only
            // the first add is learned. When the add came from a category, the panel returns to AI
            // mode showing that tile.
            if (!string.IsNullOrWhiteSpace(_reqId))
            {
                var rid = _reqId;
                Task.Run(async () =>
                {
                    var res = await _aiRecogn.LearnNewAsync(rid, product.name, product.specId)
                        .ConfigureAwait(false);
                    _logger.Info($"{rid}学习结果={res}");
                });

                _reqId = "";

                if (AreaType == ProductEnumType.Default)
                {
                    ReturnAi(item);
                }
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "添加商品异常");
        }
    }

    /// <summary>
    /// Blocks an add only when the item is a weight item, the scale is connected and weighing
    /// continuously, and the net weight minus the weight already taken is zero or below. Example:
    /// net 1.2 with 1.2 accumulated leaves 0 and blocks the add. Missing weight data allows it.
    /// </summary>
    private bool CheckProduct(PosProductModelDto item)
    {
        if (!item.IsWeight())
        {
            return true; //只有弱秤模式下并且标准品才会限制
        }

        if (!ScaleManager.Instance.IsConnect)
        {
            return true; //没有连接电子秤，电子秤不检测下去
        }

        if (!ScaleManager.Instance.IsContinuousWeight)
        {
            return true; //只有连续取重的弱秤考虑下去
        }

        var scaleWeightData = ScaleManager.Instance.ScaleWeightData;
        if (scaleWeightData != null &&
            scaleWeightData.NetWeight - ScaleManager.Instance.CurAccumulatedWeight <= 0)
        {
            return false; //弱秤限制商品的加购，依据扣除前面商品的累积取重来看
        }

        return true;
    }

    /// <summary>
    /// 加载多规格商品并等待选择其中一件
    /// </summary>
    /// <param name="list"></param>
    public void LoadMoreSpecProduct(List<PosProductModelDto> list)
    {
        var moreSpecProductView = _containerProvider.Resolve<MoreSpecProductView>();
        moreSpecProductView.SelectMoreSpecProductResultAction = SelectMoreSpecProductResult;
        moreSpecProductView.products = list;
        moreSpecProductView.PostPrice = 0;
        Cashier.UIPro.Prompt.Toast.ShowDialogTopmostMask(moreSpecProductView);
    }

    /// <summary>
    /// 选择多规格商品的结果
    /// </summary>
    /// <param name="ok">false：取消选择</param>
    /// <param name="product">格定商品</param>
    private void SelectMoreSpecProductResult(bool ok, PosProductModelDto product)
    {
        if (ok)
        {
            //添加商品到购物车
            _eventAggregator.GetEvent<ShoppingCartAddProductEvent>().Publish(new MessageBase(
                MessageOpType.AddProduct,
                new object[] { product }));
        }

        _eventAggregator.GetEvent<UnLoadSubContentEvent>().Publish();
    }

    /// <summary>
    /// 加载分类
    /// </summary>
    public void LoadCategorys()
    {
        try
        {
            var posProductCategories = _productCategoryService.GetAllSortedCategoryItems();
            var allCategories = posProductCategories.Adapt<List<ProductCategory>>();
            Pos.Instance.Data.AllCategorys = posProductCategories;
            var firstLevel = allCategories.Where(o => o.PcType == 1 || o.Id == "0").ToList();
            var aiProducts = allCategories.Where(o => o.PcType == 0 && o.PcLevel == 1 && o.Id != "0").ToList();
            var categoryShows = _productSettingService.GetCategoryShow();
            if (categoryShows.IsNotNullAndEmpty())
            {
                aiProducts = aiProducts.FindAll(o => categoryShows.Exists(set => set.Id == o.Id));
            }

            var posSettingViewModel = GetPosSettingService();
            var sales = posSettingViewModel.GetSaleConfig(_containerProvider.Resolve<IScaleConfigService>());
            var configViewModel = sales.ShowAiSetting;
            firstLevel.Insert(0, new ProductCategory
            {
                ProductEnumType = ProductEnumType.AI,
                IsAiButtonVisible = configViewModel
            });
            firstLevel.AddRange(aiProducts);
            PosCategoryItems =
                new ObservableCollection<ProductCategory>(firstLevel);
        }
        catch (Exception ex)
        {
            ExceptionHandler.Handle(ex, "加载商品分类出错");
        }
    }

    /// <summary>
    /// 页面跳转
    /// </summary>
    /// <param name="direction">0：上，1：下</param>
    private async Task PageIndexSelectAsync(string direction)
    {
        var sign = direction.ToInt();
        var ableFlip = false;
        if (sign == 0)
        {
            if (_pageIndex > 1)
            {
                _pageIndex--;
                ableFlip = true;
            }
        }
        else
        {
            if (_pageIndex < _totalPages)
            {
                _pageIndex++;
                ableFlip = true;
            }
        }

        if (!ableFlip)
        {
            return;
        }

        await Task.Run(() => { ShowProductsByKeywordOrCategoryAuto(true); });
    }

    /// <summary>
    /// 导航时调用，view加载完才触发
    /// </summary>
    /// <param name="navigationContext"></param>
    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        if (navigationContext.Parameters.ContainsKey(nameof(Consts.IsPreLoad)))
        {
            //预加载触发不重复加载商品
            return;
        }

        if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Standard)
        {
            SetGoodWidth();
        }
    }


    /// <summary>
    /// The wide layout is 950 units and the normal one 472.5. Each case tells listeners which
    /// control to offer next, close or pull.
    /// </summary>
    private void SetGoodWidth()
    {
        if (IsExpand)
        {
            SelectedGoodsWidth = new GridLength(950);
            _eventAggregator.GetEvent<SelectedGoodsMessageEvent>().Publish(new MessageBase(MessageOpType.ShowClose));
        }
        else
        {
            SelectedGoodsWidth = new GridLength(472.5);
            _eventAggregator.GetEvent<SelectedGoodsMessageEvent>().Publish(new MessageBase(MessageOpType.ShowPull));
        }
    }

    /// <summary>
    /// Every navigation reuses this instance, which keeps the current category and paging state.
    /// </summary>
    public bool IsNavigationTarget(NavigationContext navigationContext) => true;

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
    }
}
