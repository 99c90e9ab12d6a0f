/*
 * Lets the user pick a supplier from a searchable list shown in a mask host region. Navigating in
 * resets the search text, preselects the supplier passed under "Supplier", and runs a search that
 * reloads Items from IProductStockList, marking the entry whose Id matches that selection.
 * Choosing an entry hands it to the static CallBack and closes the region. Adding a supplier opens
 * a dialog and, on OK, searches again so the new entry can appear.
 */
using System;
using System.Threading.Tasks;
using Product.Core.Interfaces;
using Product.Model;
using Product.Core.Interfaces.Stock;
using System.Collections.ObjectModel;
using System.Windows;
using Prism.Mvvm;
using Prism.Commands;
using System.Windows.Input;
using Product.Model.Request;
using Product.Infrastructure.Utils;
using Prism.Regions;
using Prism.Services.Dialogs;

namespace Product.Stock.ViewModels.Common
{
    public class SupplierSelectedViewModel : BindableBase, INavigationAware
    {
        private readonly IRegionManager _regionManager;
        private readonly INavRegionManager _navRegionManager;
        private readonly IProductStockList _productStockList;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Static, so it is shared by every instance; whichever handler was assigned last receives
        /// the chosen supplier.
        /// </summary>
        public static Action<ComboxItemModel> CallBack { get; set; }

        private string _searchTxt;
        public string SearchTxt
        {
            get => _searchTxt;
            set
            {
                if (string.Equals(_searchTxt, value, StringComparison.Ordinal))
                    return;
                _searchTxt = value;
                RaisePropertyChanged();
            }
        }

        private Visibility _noResultVisibility;
        public Visibility NoResultVisibility
        {
            get => _noResultVisibility;
            set
            {
                if (_noResultVisibility == value) return;
                _noResultVisibility = value;
                RaisePropertyChanged();
            }
        }

        private ObservableCollection<ComboxItemModel> _items;
        public ObservableCollection<ComboxItemModel> Items
        {
            get => _items;
            set
            {
                if (Equals(_items, value))
                    return;
                _items = value;
                RaisePropertyChanged();
            }
        }

        private ComboxItemModel _selectedItem;
        public ComboxItemModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (Equals(_selectedItem, value))
                    return;
                _selectedItem = value;
                RaisePropertyChanged();
            }
        }

        private ICommand _closeCmd;
        public ICommand CloseCmd
        {
            get => _closeCmd;
            private set
            {
                if (Equals(_closeCmd, value))
                    return;
                _closeCmd = value;
                RaisePropertyChanged();
            }
        }

        private ICommand _addCommand;
        public ICommand AddCommand
        {
            get => _addCommand;
            private set
            {
                if (Equals(_addCommand, value))
                    return;
                _addCommand = value;
                RaisePropertyChanged();
            }
        }

        private ICommand _searchCommand;
        public ICommand SearchCommand
        {
            get => _searchCommand;
            private set
            {
                if (Equals(_searchCommand, value))
                    return;
                _searchCommand = value;
                RaisePropertyChanged();
            }
        }

        private ICommand _selectedCommand;
        public ICommand SelectedCommand
        {
            get => _selectedCommand;
            private set
            {
                if (Equals(_selectedCommand, value))
                    return;
                _selectedCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Exposes the injected region manager to the view.
        /// </summary>
        public IRegionManager TRegionManager { get => _regionManager; }

        public SupplierSelectedViewModel(INavRegionManager navRegionManager,
            IProductStockList productStockList,
            IDialogService dialogService,
            IRegionManager regionManager)
        {
            _regionManager = regionManager;
            _navRegionManager = navRegionManager;
            _productStockList = productStockList;
            InitCommand();
            _dialogService = dialogService;
        }

        /// <summary>
        /// SearchCommand wraps the async search so it can run both from a binding and from
        /// OnNavigatedTo.
        /// </summary>
        private void InitCommand()
        {
            AddCommand = new DelegateCommand(AddMethod);
            CloseCmd = new DelegateCommand(CloseMethod);
            SearchCommand = new Cashier.Common.Base.DelegateCommandAsync(SearchMethodAsync);
            SelectedCommand = new DelegateCommand<ComboxItemModel>(SelectedMethod);
        }

        /// <summary>
        /// A null argument is ignored and the region stays open; otherwise the callback runs before
        /// the region closes.
        /// </summary>
        private void SelectedMethod(ComboxItemModel model)
        {
            if (model == null) return;
            CallBack?.Invoke(model);
            CloseMethod();
        }

        private async Task SearchMethodAsync()
        {
            Cashier.Common.Toast.LoadingWindowHelper.ShowLoading("");
            // The collection is replaced rather than cleared, so old results vanish before the
            // await and the list stays empty if the result is null, unsuccessful or has no
            // suppliers.
            Items = new ObservableCollection<ComboxItemModel>();
            // SearchTxt is passed through as is, including when it is empty.
            var result = await _productStockList.GetSupplierList(SearchTxt);
            Cashier.Common.Toast.LoadingWindowHelper.CloseLoading();
            if (result != null && result.Success && result.SupplierList.Count > 0)
            {
                foreach (var item in result.SupplierList)
                {
                    // Id is the supplier id as text, or null when SupplierId is null; for example
                    // SupplierId 12 gives "12", which matches a preselected item with Id "12" and
                    // sets IsCheck.
                    var cbItem = new ComboxItemModel()
                    {
                        Id = item.SupplierId?.ToString(),
                        Name = item.SupplierName
                    };
                    if (SelectedItem != null && SelectedItem.Id == cbItem.Id)
                    {
                        cbItem.IsCheck = true;
                    }
                    // Each add goes through the UI dispatcher, so the bound collection is changed
                    // on the UI thread whichever thread the continuation runs on.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        this.Items.Add(cbItem);
                    }));
                }
            }
        }

        /// <summary>
        /// The supplier-add permission is checked first and the online requirement second; if
        /// either fails no dialog is shown.
        /// </summary>
        private void AddMethod()
        {
            if (!Cashier.Common.PermissionsManager.Instance.IsCurrentUserHasResource(Cashier.Common.Enums.Permissions.ResourceAuthKey.supplierAdd, true))
                return;
            if (!OnlineValidUtil.RequireOnline())
                return;
            _dialogService.ShowDialog("AddSupplierView",null, result => OnCallback(result));
        }

        /// <summary>
        /// Only an OK result refreshes the list; the search is started without being awaited, so
        /// this returns while results are still loading.
        /// </summary>
        void OnCallback(IDialogResult result)
        {
            if (result.Result != ButtonResult.OK) return;
            SearchMethodAsync();
        }

        /// <summary>
        /// Closes this view inside the "MaskHost" region through the navigation region manager.
        /// </summary>
        private void CloseMethod()
        {
            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "SupplierSelectedView", true);
        }

        /// <summary>
        /// Returning true makes Prism reuse this instance for every navigation to the view, which
        /// is why OnNavigatedTo resets its state.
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
            // Search text and selection are cleared first so a previous visit does not carry over.
            SearchTxt = string.Empty;
            SelectedItem = null;
            var item = navigationContext.Parameters.GetValue<ComboxItemModel>("Supplier");
            if (item != null)
            {
                SelectedItem = item;
            }
            // Runs the search with the now-empty text, so the list opens with whatever an empty
            // query returns.
            SearchCommand?.Execute(null);
        }
    }
}
