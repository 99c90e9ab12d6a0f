/*
 * Loads and saves the store's inventory configuration through ISystemSetting, keeping
 * Global.InventoryCache in step. Each navigation to the view queries the server when online, and
 * falls back to the cached configuration if the query fails. A successful load also refreshes
 * Global.ProductSetting and the cache. Saving compares InventoryConfig with the cache and calls
 * the server only when they differ, updating the cache after a successful save.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Cashier.Common;
using Cashier.Common.Base;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Model.Inventory;
using Cashier.Common.Model.Setting;
using Cashier.Common.Share;
using Cashier.Common.Toast;
using Mapster;
using Prism.Commands;
using Prism.Regions;
using Prism.Services.Dialogs;
using Product.Core.Interfaces;
using Product.Infrastructure.Utils;
using Product.Model;
using Product.Model.Response;

namespace Product.Stock.ViewModels;

public class InventorySettingViewModel : ProductBaseViewModel, INavigationAware
{
    #region IsNavigationTarget/OnNavigatedFrom

    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        // True lets Prism reuse this instance, and OnNavigatedTo reloads InventoryConfig on each
        // navigation.
        return true;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
    }

    #endregion

    private readonly ISystemSetting _inventorySetting;
    private readonly IDialogService _dialogService;

    public InventorySettingViewModel(ISystemSetting inventorySetting, IDialogService dialogService)
    {
        _inventorySetting = inventorySetting;
        _dialogService = dialogService;
    }

    private InventoryConfigDto? _inventoryConfig;

    public InventoryConfigDto? InventoryConfig
    {
        get => _inventoryConfig;
        set
        {
            if (Equals(_inventoryConfig, value)) return;
            _inventoryConfig = value;
            OnPropertyChanged(nameof(InventoryConfig));
        }
    }


    public async void OnNavigatedTo(NavigationContext navigationContext)
    {
        // Offline, the method returns before the loading window appears, leaving InventoryConfig
        // as it was.
        if (!OnlineValidUtil.RequireOnline()) return;

        LoadingWindowHelper.ShowLoading("");
        BasePermissionModel response;
        try
        {
            response = await _inventorySetting.QueryInventoryConfigAsync();
        }
        finally
        {
            // Closing in finally keeps the loading window from staying open if the query throws.
            LoadingWindowHelper.CloseLoading();
        }

        if (!response.Success)
        {
            // On failure with no cache, only the message is shown and InventoryConfig stays
            // unchanged; with a cache, Mapster copies it into a new InventoryConfigDto.
            if (Global.InventoryCache == null)
                Toast.ShowTwo(response.Message);
            else
                InventoryConfig = Global.InventoryCache.Adapt<InventoryConfigDto>();
        }
        else
        {
            InventoryConfig = response.ActualData.InventoryAuthorityResp;
            Global.ProductSetting = response.ActualData.ProductPermission;
            // Updating the cache after a load makes Save treat an unedited configuration as
            // unchanged.
            _inventorySetting.UpdateInventoryCache(InventoryConfig);
        }
    }

    private DelegateCommandAsync? _saveCommand;

    public DelegateCommandAsync SaveCommand
    {
        // The command is created on first read and the same instance is returned afterwards.
        get { return _saveCommand ??= new DelegateCommandAsync(Save); }
    }

    private async Task Save()
    {
        // Users without the inventory-authority permission get no message, and nothing is saved.
        if (PermissionsManager.Instance.IsCurrentUserHasResource(
                Cashier.Common.Enums.Permissions.ResourceAuthKey.InventoryAuthority))
        {
            //保存数据
            if (ObjectCompare.CompareWithMapping(InventoryConfig, Global.InventoryCache) == true)
            {
                // When the edited configuration matches the cache, no request is sent and success
                // is reported directly.
                Toast.ShowTwo("保存成功");
            }
            else
            {
                // A null response shows "Error"; a failed one shows the server message, or a
                // fallback text when the message is blank.
                var response = await _inventorySetting.InventoryConfigAsync(InventoryConfig!);
                if (response == null)
                {
                    Toast.ShowTwo("Error");
                }
                else if (!response.Success)
                {
                    Toast.ShowTwo(string.IsNullOrWhiteSpace(response.Message)
                        ? "保存失败"
                        : response.Message);
                }
                else
                {
                    // The cache takes the saved values, so a second save without edits sends no
                    // request.
                    _inventorySetting.UpdateInventoryCache(InventoryConfig!);

                    Toast.ShowTwo("保存成功");
                }
            }
        }
    }

    public ICommand Explain => new DelegateCommand(PerformExplain);

    private void PerformExplain()
    {
        // Opens the named dialog with no parameters and no result callback.
        _dialogService.ShowDialog("AveragePurchasePriceTipView", null, null);
    }
}
