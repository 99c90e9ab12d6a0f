/*
 * Manages the barcode scale list page: it loads the store's configured scales, shows them with a
 * trailing add-button placeholder, and keeps connected and disconnected totals in step with the
 * list. Add, edit and delete go through Prism dialogs and BarcodeScaleService, and each change
 * re-queries or refreshes the list and then recomputes the totals. Sending products first moves
 * any products still held by BarcodeScaleService into IProductService, then navigates to a send,
 * selection or progress view. A connection check tests each scale in turn and writes the results
 * back in one batch. Leaving the page publishes both totals and clears BarcodeScaleManager's
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Cashier.Common.Global;
using HardwareDevice.BarcodeScale;
using HardwareDevice.Common.Utils;
using HardwareDevice.Enums;
using HardwareDevice.Model;
using Infrastructure.DTO.HardwareDevice;
using Infrastructure.Product;
using Mapster;
using NLog;
using Prism.Commands;
using Prism.Common;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using Scales;
using Scales.Main.Common;
using Scales.Main.Enums;
using Scales.Main.Model;
using Scales.Main.Services;
using Scales.Share.Dtos;
using Scales.Share.Enums;
using Scales.Share.Interface;
using Scales.Share.Share;

namespace Scales.Main.ViewModel.BarCodeScale;

public class BarcodeMainViewModel : ScaleBase, INavigationAware
{
    private readonly IRegionManager _regionManager;
    private readonly IEventAggregator _ea;
    private readonly BarcodeScaleService _barcodeScaleService;
    private readonly IProductService _productService;
    private readonly IDialogService _dialogService;

    public BarcodeMainViewModel(IRegionManager regionManager, IProductService productService, IEventAggregator ea,
        IDialogService dialogService, BarcodeScaleService barcodeScaleService)
    {
        _regionManager = regionManager;
        _productService = productService;
        _barcodeScaleService = barcodeScaleService;
        _dialogService = dialogService;
        _ea = ea;

    }

    /// <summary>
    /// Number of real scales in the list, excluding the add placeholder; RefreshConnectData sets it
    /// and Return publishes it.
    /// </summary>
    private int _count;

    public int Count
    {
        get => _count;
        set
        {
            if(_count==value) return;
            _count = value;
            RaisePropertyChanged("Count");
        }
    }

    /// <summary>
    /// Real scales whose ConnectState is DisConnected; scales marked UnTested are not counted here.
    /// </summary>
    private int _disconnectCount;
    public int DisconnectCount
    {
        get => _disconnectCount;
        set
        {
            if(_disconnectCount==value)
                return;
            _disconnectCount = value;
            RaisePropertyChanged("DisconnectCount");
        }
    }

    /// <summary>
    /// Set true by LoadData for two seconds after loading, then set back to false.
    /// </summary>
    private bool isPopOpen;

    public bool IsPopOpen
    {
        get => isPopOpen;
        set
        {
            if (isPopOpen == value)
                return;
            SetProperty(ref isPopOpen, value);
        }
    }

    /// <summary>
    /// ShowTip on this object gives the delete confirmation, and DeleteScaleMethod relies on its
    /// true result to go ahead.
    /// </summary>
    private ScaleOperate? _scaleOperateTip = new ScaleOperate();

    public ScaleOperate? ScaleOperateTip
    {
        get => _scaleOperateTip;
        set
        {
          if(Equals(_scaleOperateTip,value))
                return;
          _scaleOperateTip = value;
          OnPropertyChanged(nameof(DeleteBarCodeScaleCommand));
          OnPropertyChanged(nameof(ScaleOperateTip));
        }
    }

    /// <summary>
    /// Holds the scales plus one item with IsScale false at the end, which stands for the add
    /// button; InsertDataToBarcodeList depends on that item being last.
    /// </summary>
    private ObservableCollection<BarcodeScaleItem?> _barcodeScaleList=new ObservableCollection<BarcodeScaleItem?>();

    public ObservableCollection<BarcodeScaleItem?> BarcodeScaleList
    {
        get => _barcodeScaleList;
        set
        {
            if (Equals(_barcodeScaleList, value))
                return;
            _barcodeScaleList = value;
            OnPropertyChanged(nameof(AddBarCodeScaleCommand));
            OnPropertyChanged(nameof(EditBarCodeScaleCommand));
            OnPropertyChanged(nameof(DeleteBarCodeScaleCommand));
            OnPropertyChanged(nameof(BarcodeScaleList));
        }
    }

    private ObservableCollection<ScaleSelectProductModel> _balanceProducts = new ObservableCollection<ScaleSelectProductModel>();

    public ObservableCollection<ScaleSelectProductModel> BalanceProducts
    {
        get => _balanceProducts;
        set
        {
            if (Equals(_balanceProducts, value))
                return;
            _balanceProducts = value;
            OnPropertyChanged(nameof(BalanceProducts));
        }
    }

    private ObservableCollection<BalanceBrand> _balanceBrands = new ObservableCollection<BalanceBrand>();

    public ObservableCollection<BalanceBrand> BalanceBrands
    {
        get => _balanceBrands;
        set
        {
            if (Equals(_balanceBrands, value))
                return;
            _balanceBrands = value;
            OnPropertyChanged(nameof(BalanceBrands));
        }
    }

    public DelegateCommand AddBarCodeScaleCommand=>new DelegateCommand(AddBarCodeScale);

    public DelegateCommand<BarcodeScaleItem?> EditBarCodeScaleCommand=>new DelegateCommand<BarcodeScaleItem?>(GotoEditBarCodeScale);

    /// <summary>
    /// The _isSending flag drops repeat clicks while a send is in progress, and finally clears it
    /// even when SendProductsToScale throws, so the command stays usable.
    /// </summary>
    public DelegateCommand<BarcodeScaleItem?> SendProductsToScaleCommand => new DelegateCommand<BarcodeScaleItem?>(
        /// <summary>
        /// 下发数据判断是否存在商品，如果存在，则下发数据，否则调整到选择商品界面
        /// </summary>
        async obj =>
        {
            if (_isSending)
                return;
            _isSending = true;
            try
            {
                await SendProductsToScale(obj);
            }
            catch (Exception ex)
            {
                _logger.Error($"条码秤下发商品异常：{ex}");
            }
            finally
            {
                _isSending = false;
            }
        });

    public DelegateCommand<BarcodeScaleItem?> DeleteBarCodeScaleCommand =>
        new DelegateCommand<BarcodeScaleItem?>(DeleteScaleMethod);

    public DelegateCommand ConfigRuleCmd => new DelegateCommand((PerformConfigRuleCmd));
    /// <summary>
    /// Exceptions are logged here because an async lambda in a command has no caller to pass them
    /// to.
    /// </summary>
    public DelegateCommand CheckConnectionStateCommand =>
        new DelegateCommand(async () =>
        {
            try
            {
                await CheckConnectionState();
            }
            catch (Exception ex)
            {
                _logger.Error($"条码秤连接检测异常：{ex}");
            }
        });

    /// <summary>
    /// QueryBarCodeBalanceInfo must run before RefreshConnectData, since the totals are counted
    /// from the list it rebuilds. The brand list is built from the descriptions of
    /// BarCodeScaleModel's enum values.
    /// </summary>
    public async Task LoadData()
    {
       QueryBarCodeBalanceInfo();
       var infos = EnumUtil.GetValueDescriptions(typeof(BarCodeScaleModel))
            .Select(o => new BalanceBrand {balanceId = o.Key.ToInt(), balanceBrandName = o.Value});
             BalanceBrands = new ObservableCollection<BalanceBrand>(infos);
      RefreshConnectData();
      IsPopOpen = true;
      await Task.Delay(2000);
      IsPopOpen = false;
    }

    /// <summary>
    /// Products still held by BarcodeScaleService are moved into IProductService first, and are
    /// removed from the old store only after BatchAddScaleProducts reports success. If the move
    /// fails, the send stops and the old products stay in place. The product check then chooses the
    /// next view: the send view when the scale has products, otherwise the product selection view.
    /// </summary>
    private async Task SendProductsToScale(BarcodeScaleItem? scaleItem)
    {
        var param = new NavigationParameters();
        param.Add("BarCodeScaleModel", scaleItem);

        if (_barcodeScaleService.IsExistScaleProduct(scaleItem.BalanceId))
        {
            // 历史版本迁移：将旧库上的商品迁移到新库，迁移成功后再清理旧库
            var oldScaleProducts = _barcodeScaleService.GetAllScaleBarProducts(scaleItem.BalanceId);
            var migrateDtos = oldScaleProducts?.Adapt<List<ScaleBarProductItemDTO>>();
            if (!await _productService.BatchAddScaleProducts(migrateDtos))
            {
                _logger.Error($"条码秤[{scaleItem.BalanceId}]历史商品迁移失败，已中止下发");
                ScaleToast.Show("历史商品迁移失败，请重试");
                return;
            }
            _barcodeScaleService.RemoveAllScaleProducts(scaleItem.BalanceId);
        }

        if (_productService.IsExistScaleProduct(scaleItem.BalanceId))
        {
            param.Add("ReqSourceType", ReqSourceType.Main);
            // ReqSourceType.Main tells SendProductView that the request came from this page.
            _regionManager.RequestNavigate("BarCodeLayerRegion", "SendProductView", param);
        }
        else
            _regionManager.RequestNavigate("BarCodeLayerRegion", "BarCodeSelectView",param);
    }

    /// <summary>
    /// A Yes result saves the edited item returned by the dialog. A No result deletes the scale
    /// that was opened, without asking for confirmation again.
    /// </summary>
    private void GotoEditBarCodeScale(BarcodeScaleItem? item)
    {
        var parameters = new DialogParameters
        {
            { "EditItem", item },
            { "ScaleList",BarcodeScaleList.ToList() }
        };
        var drResult = ButtonResult.None;
        _dialogService.ShowDialog("BarCodeEditView", parameters, dr =>
        {
            drResult = dr.Result;
            if (dr.Result == ButtonResult.Yes)
            {
                if (dr.Parameters != null && dr.Parameters.ContainsKey("EditItem"))
                {
                    var editItem = dr.Parameters.GetValue<BarcodeScaleItem>("EditItem");
                    ApplyDialogConnectState(dr.Parameters, editItem);
                    EditBarcodeScale(editItem);
                }
            }

            if (dr.Result == ButtonResult.No)
            {
                DeleteBarcodeScale(item);
            }
        });
    }

    /// <summary>
    /// 编辑保存（不触发连接状态判定）
    /// </summary>
    private void EditBarcodeScale(BarcodeScaleItem scaleItem)
    {
        var list = ConvertBarcodeScaleItemToDto(scaleItem);
        if (_barcodeScaleService.UpdateBarcodeScale(list))
        {
            QueryBarCodeBalanceInfo();
            RefreshConnectData();
            return;
        }

        // 保存失败：按数据库恢复状态
        QueryBarCodeBalanceInfo();
        RefreshConnectData();
        ScaleToast.Show(LocalizationHelper.GetString("Common_SaveFail"));
    }

    /// <summary>
    /// 点击添加条码秤
    /// </summary>
    private void AddBarCodeScale()
    {
        var parameters = new DialogParameters
        {
            { "ScaleList", BarcodeScaleList.ToList() }
        };
        var drResult = ButtonResult.None;
        _dialogService.ShowDialog("AddBarcodeScaleView", parameters, dr =>
        {
           drResult = dr.Result;
           if (dr.Result == ButtonResult.Yes)
           {
               var data = new BarcodeScaleItem();
               if (dr.Parameters != null && dr.Parameters.ContainsKey("AddItem"))
               {
                   data = dr.Parameters.GetValue<BarcodeScaleItem>("AddItem");
               }
               ApplyDialogConnectState(dr.Parameters, data);
               AddBarcodeMethod(data);
           }
        });
    }
    
    /// <summary>
    /// The list and totals change only after SaveBarcodeScale succeeds. A failed save leaves the
    /// list as it was and shows no message.
    /// </summary>
    private void AddBarcodeMethod(BarcodeScaleItem scaleItem)
    {
        var barCodeBalance = ConvertBarcodeScaleItemToDto(scaleItem);
        var saveState = _barcodeScaleService.SaveBarcodeScale(barCodeBalance);
        if (saveState)
        {
            InsertDataToBarcodeList(scaleItem);
            RefreshConnectData();
        }
    }

    /// <summary>
    /// Inserts at index Count-1 so the new scale goes before the add placeholder. For example, two
    /// scales plus the placeholder (Count 3) puts the new scale at index 2. An empty list just gets
    /// the item added.
    /// </summary>
    public void InsertDataToBarcodeList(BarcodeScaleItem scaleItem)
    {
        if(BarcodeScaleList.Count==0)
        {
            BarcodeScaleList.Add(scaleItem);
            return;
        }

        BarcodeScaleList.Insert(BarcodeScaleList.Count-1,scaleItem);
    }

    /// <summary>
    /// 查询条码秤配置
    /// </summary>
    private void QueryBarCodeBalanceInfo()
    {
        var tenantId = Global.UserInfo.user_info.tenantId;
        var storeId = Global.UserInfo.user_info.storeId;
        var list = _barcodeScaleService.GetAllBarcodeScale(tenantId, storeId);
        var items = new ObservableCollection<BarcodeScaleItem?>();
        foreach (var item in list)
        {
            var balance = ConvertBarcodeScaleDtoToItem(item);
           items.Add(balance);
        }
        // 添加尾部添加按钮
        if (!items.Any(f => f.IsScale == false))
        {
            var barcodeItem = new BarcodeScaleItem()
            {
                IsScale = false,
            };
            items.Add(barcodeItem);
        }
        BarcodeScaleList = items;
    }

    /// <summary>
    /// 刷新已连接条码秤和断开连接的条码秤数量
    /// </summary>
    private void RefreshConnectData()
    {
        Count = _barcodeScaleList.Count(p => p.IsScale);
        DisconnectCount = _barcodeScaleList.Count(p => p.IsScale && p.ConnectState == ScaleConnectState.DisConnected);
    }

    /// <summary>
    /// 删除秤
    /// </summary>
    private void DeleteScaleMethod(BarcodeScaleItem? scaleItem)
    {
        if (ScaleOperateTip.ShowTip(LocalizationHelper.GetString("Scale_ConfirmDeleteBarScale"), "",
            LocalizationHelper.GetString("Common_Cancel"), LocalizationHelper.GetString("Scale_ConfirmDelete")))
        {
            if (DeleteBarcodeScale(scaleItem))
            {
                ScaleToast.Show(LocalizationHelper.GetString("Scale_DeleteSuccess"));
            }
            else
            {
                ScaleToast.Show(LocalizationHelper.GetString("Scale_DeleteFail"));
            }
        }
    }

    /// <summary>
    /// 执行删除条码秤
    /// </summary>
    /// <returns>是否</returns>
    private bool DeleteBarcodeScale(BarcodeScaleItem? scaleItem)
    {
        var state = _barcodeScaleService.DeleteScaleProducts(scaleItem.BalanceId);
        if (state)
        {
            _barcodeScaleList.Remove(scaleItem);
            RefreshConnectData();
        }

        return state;
    }

    /// <summary>
    /// The published tuple is (Count, DisconnectCount), so other views can update their scale
    /// summary text.
    /// </summary>
    protected override void Return()
    {
        var value = new Tuple<int, int>(Count, DisconnectCount);
        _ea.GetEvent<UpdateBarcodeScaleTxtEvent>().Publish(value);
        NavigationTools.RemoveView("MainSecondRegion", "BarcodeMainView", _regionManager);
        BarcodeScaleManager.Instance.ClearBarcodeScaleDictionary();
    }

    #region 数据转换
    /// <summary>
    /// 转换添加条码秤通讯实体
    /// </summary>
    private BarcodeScaleDto ConvertBarcodeScaleItemToDto(BarcodeScaleItem? scaleItem)
    {
        var tenantId = Global.UserInfo.user_info.tenantId;
        var storeId = Global.UserInfo.user_info.storeId;
        var result = new BarcodeScaleDto
        {
            ipAddress = scaleItem.IpAddress,
            balanceId = scaleItem.BalanceId,
            scaleModelId = (int)scaleItem.ScaleModel,
            scaleModel = scaleItem.ScaleModel.GetDescription(),
            storeId = storeId,
            tenantId = tenantId,
            name =scaleItem.Name,
            port = scaleItem.Port.ToString(),
            isConnected = scaleItem.IsConnected ? 1 : 0
        };
        return result;
    }

    /// <summary>
    /// 转换条码秤集合
    /// </summary>
    private BarcodeScaleItem ConvertBarcodeScaleDtoToItem(BarcodeScaleDto item)
    {
        // A port that does not parse leaves postInt at 0, so the item shows port 0.
        int.TryParse(item.port.ToString(), out int postInt);
        // Any isConnected value that does not equal the integer of ScaleConnectState.Connected
        // maps to DisConnected, so there is no UnTested state after loading.
        var balance = new BarcodeScaleItem
        {
            BalanceId = item.balanceId,
            ScaleModel = (BarCodeScaleModel)item.scaleModelId,
            IpAddress = item.ipAddress,
            Name = item.name,
            Port = postInt,
            ConnectState = item.isConnected == (int)ScaleConnectState.Connected
                ? ScaleConnectState.Connected
                : ScaleConnectState.DisConnected
        };
        return balance;
    }
    #endregion
    
    /// <summary>
    /// 测试条码秤连接信息
    /// </summary>
    private async Task CheckConnectionState()
    {
        try
        {
            Cashier.Common.Toast.LoadingWindowHelper.ShowLoading(LocalizationHelper.GetString("Scale_TestLoading"));
            List<BarcodeScaleDto> scaleDtos = new List<BarcodeScaleDto>();
            foreach (var item in BarcodeScaleList)
            {
                if (item.IsScale)
                {
                    if (await TryTestScaleAsync(item))
                    {
                        scaleDtos.Add(ConvertBarcodeScaleItemToDto(item));
                    }
                }
            }

            RefreshConnectData();
            // If no scale finished testing, there is nothing to save, and the same done message is
            // shown.
            if (scaleDtos.Count == 0)
            {
                ScaleToast.Show(LocalizationHelper.GetString("Scale_TestConnectDone"));
                return;
            }

            if (!await _barcodeScaleService.BatchUpdateBarcodeScaleAsync(scaleDtos))
            {
                _logger.Warn("条码秤检测结果落库失败，界面已按本次实测刷新");
                ScaleToast.Show(LocalizationHelper.GetString("Common_SaveFail"));
                return;
            }

            ScaleToast.Show(LocalizationHelper.GetString("Scale_TestConnectDone"));
        }
        finally
        {
            Cashier.Common.Toast.LoadingWindowHelper.CloseLoading();
        }
    }

    /// <summary>
    /// 测试单条码秤连接信息
    /// </summary>
    /// <param name="barCodeBalance">条码秤</param>
    /// <returns>测试完成返回true</returns>
    private async Task<bool> TryTestScaleAsync(BarcodeScaleItem barCodeBalance)
    {
        if (barCodeBalance == null)
        {
            return false;
        }

        if (string.IsNullOrWhiteSpace(barCodeBalance.IpAddress))
        {
            barCodeBalance.ConnectState = ScaleConnectState.UnTested;
            return false;
        }

        var testResult = await BarcodeScaleManager.Instance.TestConnect(barCodeBalance);
        if (testResult.Success)
        {
            barCodeBalance.ConnectState = ScaleConnectState.Connected;
            return true;
        }

        // This message string means the manager is still running an earlier test, so the scale is
        // left UnTested rather than marked DisConnected.
        if (testResult.ErrorMessage == "请等待执行完成")
        {
            _logger.Warn("条码秤[" + barCodeBalance.Name + "]本次未检测：" + testResult.ErrorMessage);
            barCodeBalance.ConnectState = ScaleConnectState.UnTested;
            return false;
        }

        barCodeBalance.ConnectState = ScaleConnectState.DisConnected;
        return true;
    }

    /// <summary>
    /// 应用弹窗参数中的连接状态
    /// </summary>
    private static void ApplyDialogConnectState(IDialogParameters? parameters, BarcodeScaleItem? item)
    {
        if (item == null || parameters == null)
            return;

        if (parameters.ContainsKey("ConnectState"))
        {
            item.ConnectState = parameters.GetValue<ScaleConnectState>("ConnectState");
        }
    }

    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    #region 规则配置
    private void PerformConfigRuleCmd()
    { 
        _regionManager.RequestNavigate("BarCodeLayerRegion", "BarCodeScaleRuleView");
    }
    #endregion

    private bool _isSending;
    private bool _isAllSending;
    public bool IsNavigationTarget(NavigationContext navigationContext) => false;
    public void OnNavigatedFrom(NavigationContext navigationContext){}


    /// <summary>
    /// A navigation that carries "IsPreLoad" skips loading entirely. async void is used because
    /// Prism's INavigationAware callback returns void.
    /// </summary>
    public async void OnNavigatedTo(NavigationContext navigationContext)
    {
        if (navigationContext.Parameters.ContainsKey("IsPreLoad"))
        {
            return;
        }
     
     await LoadData();
        RefreshConnectData();
    }
        

    /// <summary>
    /// Guarded by its own flag, separate from the single-scale send, so the two sends do not block
    /// each other.
    /// </summary>
    public DelegateCommand SendAllDataToBalanceCommand => new DelegateCommand(async () =>
    {
        if (_isAllSending)
            return;
        _isAllSending = true;
        try
        {
            await SendAllDataToBalance();
        }
        catch (Exception ex)
        {
            _logger.Error($"条码秤下发商品异常：{ex}");
        }
        finally
        {
            _isAllSending = false;
        }
    });

    /// <summary>
    /// Only items with BalanceId above zero are sent. If none are left, it returns without
    /// navigating.
    /// </summary>
    private async Task SendAllDataToBalance()
    {
        List<BarcodeSendList> barcodeSendLists = new List<BarcodeSendList>();
            var filterList = BarcodeScaleList.Where(b => b.BalanceId > 0);
            if (filterList != null && filterList.Any() == false)
            {
                return;
            }

            foreach (var barcodeScaleItem in filterList)
            {
                if (_barcodeScaleService.IsExistScaleProduct(barcodeScaleItem.BalanceId))
                {
                    // 历史版本迁移：将旧库商品迁移到新库，迁移成功后再清理旧库
                    var oldScaleProducts = _barcodeScaleService.GetAllScaleBarProducts(barcodeScaleItem.BalanceId);
                    var migrateDtos = oldScaleProducts?.Adapt<List<ScaleBarProductItemDTO>>();
                    // A failed move skips only this scale and leaves its old products in place;
                    // the other scales are still collected and sent.
                    if (!await _productService.BatchAddScaleProducts(migrateDtos))
                    {
                        _logger.Error($"条码秤[{barcodeScaleItem.BalanceId}]历史商品迁移失败，已跳过该秤");
                        continue;
                    }
                    _barcodeScaleService.RemoveAllScaleProducts(barcodeScaleItem.BalanceId);
                }
                var barcodeSendList = new BarcodeSendList();
                // Products are always read from IProductService, so a scale whose products were
                // just moved sends the moved set.
                barcodeSendList.Products = _productService.GetAllScaleBarProducts(barcodeScaleItem.BalanceId)
                    ?.Adapt<List<ScaleBarProductItem>>();
                barcodeSendList.ScaleItem = barcodeScaleItem;
                barcodeSendLists.Add(barcodeSendList);
            }

            var param = new NavigationParameters();
            param.Add("BarcodeSendList", barcodeSendLists);
            // The process view receives one entry per scale, each pairing the scale with its
            // product list, which may be null.
            _regionManager.RequestNavigate("BarCodeHostRegion", "ScaleProcessView", param);
    }

}
