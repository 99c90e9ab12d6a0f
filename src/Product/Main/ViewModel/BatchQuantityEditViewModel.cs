/*
 * View model for a small dialog that collects one integer quantity for a caller. The caller passes
 * an Action<int> under the navigation parameter "Action", which OnNavigatedTo stores in Close.
 * Confirming invokes that callback with Quantity and then closes the MaskHost region, while
 * cancelling only closes it. Because IsNavigationTarget returns false, Prism builds a new instance
 * for every navigation, so Quantity starts at 1 each time.
 */
using System;
using System.Windows.Input;
using Prism.Commands;
using Prism.Regions;
using Product.Core.Interfaces;
using Prism.Ioc;
using Product.Model;

namespace Product.Main.ViewModel;

/// <summary>
/// 批量设置数量
/// </summary>
public class BatchQuantityEditViewModel : ProductBaseViewModel, INavigationAware
{
    private readonly INavRegionManager _navRegionManager;

    public BatchQuantityEditViewModel(INavRegionManager navRegionManager)
    {
        _navRegionManager = navRegionManager;
        ConfirmWindowCommand = new DelegateCommand(ConfirmWindowMethod);
        CloseCommand = new DelegateCommand(CloseMethod);
    }

    #region 属性
    /// <summary>
    /// Default quantity shown when the dialog opens.
    /// </summary>
    private int _quantityString = 1;
    public int Quantity
    {
        get => _quantityString;
        set
        {
            if (_quantityString == value)
                return;
            _quantityString = value;
            OnPropertyChanged(nameof(Quantity));
        }
    }

    /// <summary>
    /// Callback supplied by the navigating caller; it stays null if no "Action" parameter was
    /// passed.
    /// </summary>
    private Action<int> _close;
    private Action<int> Close
    {
        get => _close;
        set
        {
            if (Equals(_close, value))
                return;
            _close = value;
            OnPropertyChanged(nameof(Close));
        }
    }

    private ICommand confirmWindowCommand;
    public ICommand ConfirmWindowCommand
    {
        get => confirmWindowCommand;
        set
        {
            if (Equals(confirmWindowCommand, value))
                return;
            confirmWindowCommand = value;
            OnPropertyChanged(nameof(ConfirmWindowCommand));
        }
    }

    private ICommand closeCommand;
    public ICommand CloseCommand
    {
        get => closeCommand;
        set
        {
            if (Equals(closeCommand, value))
                return;
            closeCommand = value;
            OnPropertyChanged(nameof(CloseCommand));
        }
    }
    #endregion

    /// <summary>
    /// Shared by cancel and confirm, so both paths remove the same view from the MaskHost region.
    /// </summary>
    private void CloseMethod()
    {
        _navRegionManager.CloseNavMaskHostRegion("MaskHost", "BatchQuantityEditView", true);
    }

    private void ConfirmWindowMethod()
    {
        // The null-conditional call lets confirm still close the dialog when no callback was
        // supplied.
        Close?.Invoke(Quantity);
        CloseMethod();
    }

    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        // Returning false makes Prism create a fresh view model instead of reusing this one.
        return false;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {

    }

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        Close = navigationContext.Parameters.GetValue<Action<int>>("Action");
    }
}
