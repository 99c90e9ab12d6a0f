/*
 * Lists products suggested for restocking, loaded in pages of 60 from IProductStockService into
 * DataModel.RelenishList. Each navigation to the view, when online, resets paging and loads page 1
 * through RefreshListMethod. NextPage appends later pages, guarded by the shared _isInit and
 * _isQuary flags. Row commands either ignore a product until the next reminder, removing it from
 * the list on success, or open the single-product stock warning view through INavRegionManager.
 * When Global.InventoryCache has inventory warnings switched off, no list is requested and the
 * message panel is shown instead.
 */
using Cashier.Common;
using Cashier.Common.Base;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Global;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using Infrastructure.Interfaces;
using Mapster;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Product.Controls.Controls;
using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Infrastructure.Utils;
using Product.Model;
using Product.Model.Request;
using Product.Stock.Model;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Intrinsics.X86;
using System.Windows;
using System.Windows.Input;

namespace Product.Stock.ViewModels;

public class ReplenishManagementViewModel : ProductBaseViewModel, INavigationAware
{
    private readonly IContainerProvider _containerProvider;
    private readonly IRegionManager _regionManager;
    private readonly IEventAggregator _eventAggregator;
    private readonly INavRegionManager _navRegionManager;
    private readonly IProductStockService _productStockService;
    private readonly ILsLogger _logger;

    public ReplenishManagementViewModel(
        IContainerProvider containerProvider,
        IRegionManager regionManager,
        IEventAggregator eventAggregator,
        INavRegionManager navRegionManager,
        IProductStockService productStockService,
        ILsLogger logger
    )
    {
        _containerProvider = containerProvider;
        _regionManager = regionManager;
        _eventAggregator = eventAggregator;
        _navRegionManager = navRegionManager;
        _productStockService = productStockService;
        _logger = logger;
        DataModel = new ReplenishManagementModel();
    }

    private ReplenishManagementModel? _dataModel;

    public ReplenishManagementModel DataModel
    {
        // The null-forgiving read relies on the constructor assigning a model before any use.
        get => _dataModel!;
        set
        {
            if (Equals(_dataModel, value)) return;
            _dataModel = value;
            // The command properties build a new command on each read, so bindings are told to
            // re-read them together with DataModel.
            OnPropertyChanged(nameof(RemoveDataCommand));
            OnPropertyChanged(nameof(RefreshListCommand));
            OnPropertyChanged(nameof(DataModel));
        }
    }

    /// <summary>
    /// 移除全部
    /// </summary>
    public DelegateCommand RemoveDataCommand => new(RemoveData);

    /// <summary>
    /// 忽略，下次提醒
    /// </summary>
    public DelegateCommand<object> NextReminderCommand => new(NextReminder);

    /// <summary>
    ///  设置库存预警
    /// </summary>
    public DelegateCommand<object> SettingInvertoryWarnCommand => new(SettingInvertoryWarn);

    /// <summary>
    /// 刷新列表
    /// </summary>
    public ICommand RefreshListCommand => new DelegateCommand(RefreshListMethod);

    /// <summary>
    /// True from the start of a reset until the first request has been started, so NextPage cannot
    /// advance the page during it.
    /// </summary>
    private bool _isInit;
    private int _pageSize = 60;
    private int _pageNum = 1;
    /// <summary>
    /// Stays true from the start of a request until it completes or fails, so NextPage cannot fetch
    /// a page twice.
    /// </summary>
    private bool _isQuary = false; //是否查询中



    /// <summary>
    /// 列表数据重载
    /// </summary>
    private void RefreshListMethod()
    {
        // Init clears the list and counter before the query. _isInit is cleared once
        // QueryReplenishList reaches its first await and returns, while _isQuary keeps blocking
        // NextPage until the response.
        Init();
        QueryReplenishList();
        _isInit = false;
    }

    private void Init()
    {
        // The message panel stays shown while the list is empty and is hidden again once a page
        // with records arrives.
        DataModel.IsShowMessage = true;
        _isInit = true;
        _pageNum = 1;
        DataModel.RelenishList.Clear();
    }

    public async void QueryReplenishList()
    {
        // Only an explicit false skips the request; with no cached configuration the comparison is
        // false and the list is still queried.
        if (Global.InventoryCache?.InventoryWarning == false)
        {
            DataModel.IsShowMessage = true; //配置提醒
            return;
        }

        _isQuary = true;
        try
        {
            LoadingWindowHelper.ShowLoading("加载中...");
            var req = new InvReplenishListReq
            {
                PageSize = _pageSize,
                PageNum = _pageNum
            };
            var result = await _productStockService.GetReplenishList(req);

            LoadingWindowHelper.CloseLoading();
            if (result != null && result.Success)
            {
                if (result.records != null && result.records.Any())
                {
                    // Page 1 replaces the list rather than appending to it, and GCUtil.BigDataGC
                    // runs after the old rows are dropped.
                    if (_pageNum <= 1)
                    {
                        DataModel.RelenishList.Clear();
                        GCUtil.BigDataGC();
                    }

                    foreach (var item in result.records)
                    {
                        ReplenishInfo info = new ReplenishInfo();
                        info.ProductId = item.ProductId;
                        info.ProductSpecId = item.ProductSpecId;
                        info.ProductName = item.ProductName;
                        info.ProductBarCode = item.ProductBarCode;
                        info.CoverImageAddress = item.CoverImageAddress;
                        info.GoodsBitmapImage = ResourceUtil.BuildOssmapImageUrl(item.CoverImageAddress, true);
                        info.UnitName = item.UnitName;
                        info.CurrentInventory = item.CurrentInventory;
                        info.CustomSafetyQuantity = item.CustomSafetyQuantity;
                        info.SuggestionInventory = item.SuggestionInventory;
                        info.ExpectedDays = item.ExpectedDays;
                        info.MonthlySales = item.MonthlySales;
                        DataModel.RelenishList.Add(info);
                    }

                    DataModel.IsShowMessage = false;
                }
                else
                {
                    // An empty first page shows the message panel. An empty later page steps the
                    // counter back: if page 3 comes back empty, the counter returns to 2 and the
                    // next NextPage asks for page 3 again.
                    if (_pageNum <= 1)
                    {
                        DataModel.IsShowMessage = true;
                    }
                    else
                    {
                        _pageNum -= 1;
                    }
                }

                // ListCount follows the number of rows held, and RemoveData shows it in its
                // dialog.
                DataModel.ListCount = DataModel.RelenishList.Count;
                return;
            }

            // A null or failed result leaves the list and count unchanged and shows
            // result?.Message.
            Toast.ShowTwo(result?.Message);
        }
        catch (Exception ex)
        {
            // The error is logged in full, and only the message is shown.
            LoadingWindowHelper.CloseLoading();
            _logger.Error($"待补货加载数据失败,{ex}");
            Toast.ShowTwo(ex.Message);
        }
        finally
        {
            // Runs after success, failure and exceptions, so NextPage is not left blocked.
            _isQuary = false;
        }
    }

    /// <summary>
    /// 加载下一页
    /// </summary>
    public void NextPage()
    {
        // Advances only when no reset or request is pending; the counter is raised before the
        // query, so the request carries the new page number.
        if (!_isInit && !_isQuary)
        {
            _pageNum += 1;
            QueryReplenishList();
        }
    }

    /// <summary>
    /// 全部移除
    /// </summary>
    public void RemoveData()
    {
        // Shows a confirmation dialog built from localized texts, with the current ListCount as
        // the number of products.
        new ShowMessageDialog
        {
            CustomTitle = Strings.MessageDialog1,
            TipText1 = Strings.共计,
            TipText2 = DataModel.ListCount.ToString(),
            TipText3 = Strings.种待补货商品移除全部提醒记录后7天后再次判断库存并触发提醒,
            TipTxt3TextVisVisibility = Visibility.Visible,
            ConfirmText = Strings.Common_Confirm
        }.ShowDialog();
    }

    /// <summary>
    /// 忽略，下次提醒
    /// </summary>
    /// <param name="parameter"></param>
    public async void NextReminder(object parameter)
    {
        // Without the ignore permission, the method returns without a message.
        if (!PermissionsManager.Instance.IsCurrentUserHasResource(
                ResourceAuthKey.replenishIgnore))
        {
            return;
        }

        if (parameter == null) return;
        // The row bound to the command supplies the product and spec ids for the ignore request.
        ReplenishInfo info = (parameter as ReplenishInfo)!;

        InvReplenishIgnoreReq req = new()
        {
            ProductId = info.ProductId,
            ProductSpecId = info.ProductSpecId
        };
        var result = await _productStockService.Setignore(req);
        if (result != null && result.Success)
        {
            // On success only this row is removed locally; the list is not reloaded from the
            // server.
            DataModel.RelenishList.Remove(info);
            Toast.ShowTwo("设置成功");
        }
        else
        {
            Toast.ShowTwo(result?.Message);
        }
    }

    /// <summary>
    /// 设置库存预警
    /// </summary>
    public void SettingInvertoryWarn(object parameter)
    {
        // Checks run in this order: null argument, then permission, then whether inventory
        // warnings are off. Each failed check returns, and only the last one shows a message.
        if (parameter == null) return;

        if (!PermissionsManager.Instance.IsCurrentUserHasResource(
                ResourceAuthKey.replenishSetting))
        {
            return;
        }

        if (Global.InventoryCache?.InventoryWarning == false)
        {
            Toast.ShowTwo("库存预警未开启请先去库存设置开启");
            return;
        }

        // The clicked row is passed to StockSellByDateWarningView in the "MaskHost" region as a
        // JSON string under "jsondata", with "singlewarn" set to "true".
        string jsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(parameter);
        NavigationParameters param = new NavigationParameters();
        param.Add("jsondata", jsonStr);
        param.Add("singlewarn", "true");
        _navRegionManager.NavProductRegion("MaskHost",
            "预警",
            "StockSellByDateWarningView", string.Empty, string.Empty, param);
    }

    #region IsNavigationTarget/OnNavigatedFrom

    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        // True lets Prism reuse this instance, and OnNavigatedTo reloads the list on each arrival.
        return true;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
    }

    #endregion

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        // Offline, nothing is reset and the previous rows stay; online, every arrival reloads from
        // page 1.
        if (!OnlineValidUtil.RequireOnline()) return;
        RefreshListMethod();
    }
}
