/*
 * Shows a list of types to choose from plus an optional free-text "other" entry, and reports the
 * choice through a static callback. OnNavigatedTo reads a TypeSelectedPara: items that
 * BusinessHelper.OrtherType flags become the Orther entry, the rest are unchecked and listed, and
 * the reason text, placeholder and callback come from the parameters. Confirm sends either the
 * other entry with its reason or the first checked item with an empty reason, then closes
 * whichever region the closeRegion flag picked.
 */
using System;
using Prism.Commands;
using Prism.Mvvm;
using Product.Core.Interfaces;
using Product.Model;
using Product.Model.Stock;
using Product.Stock.Business;
using System.Collections.ObjectModel;
using Cashier.Common.Toast;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Prism.Regions;

namespace Product.Stock.ViewModels.Common
{
    public class TypeSelectedViewModel : BindableBase, INavigationAware
    {
        /// <summary>
        /// Set from the "closeRegion" navigation parameter; false closes the view in "MaskHost",
        /// true in "PayResultRegion".
        /// </summary>
        private  bool _closeRegion;
        private readonly INavRegionManager _navRegionManager;
        private readonly IRegionManager _regionManager;

        /// <summary>
        /// Static and shared by all instances; OnNavigatedTo replaces it only when a non-null
        /// "callBack" parameter is passed, otherwise the earlier handler stays in force.
        /// </summary>
        public static Action<ComboxItemModel, string> CallBack { get; set; }

        private string _typeTitle;
        public string TypeTitle
        {
            get => _typeTitle;
            set
            {
                if (string.Equals(_typeTitle, value, StringComparison.Ordinal))
                    return;
                _typeTitle = value;
                RaisePropertyChanged();
            }
        }

        private ObservableCollection<ComboxItemModel> _typeItems;
        public ObservableCollection<ComboxItemModel> TypeItems
        {
            get => _typeItems;
            set
            {
                if (Equals(_typeItems, value))
                    return;
                _typeItems = value;
                RaisePropertyChanged();
            }
        }

        private string _ortherReason;
        public string OrtherReason
        {
            get => _ortherReason;
            set
            {
                if (string.Equals(_ortherReason, value, StringComparison.Ordinal))
                    return;
                _ortherReason = value;
                RaisePropertyChanged();
            }
        }

        private ComboxItemModel _orther;
        public ComboxItemModel Orther
        {
            get => _orther;
            set
            {
                if (Equals(_orther, value))
                    return;
                _orther = value;
                RaisePropertyChanged();
            }
        }

        private string _placeholder;
        public string Placeholder
        {
            get => _placeholder;
            set
            {
                if (string.Equals(_placeholder, value, StringComparison.Ordinal))
                    return;
                _placeholder = value;
                RaisePropertyChanged();
            }
        }

        private bool _ortherSelected;
        public bool OrtherSelected
        {
            get => _ortherSelected;
            set
            {
                if (_ortherSelected == value) return;
                _ortherSelected = value;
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

        private ICommand _confirmCommand;
        public ICommand ConfirmCommand
        {
            get => _confirmCommand;
            private set
            {
                if (Equals(_confirmCommand, value))
                    return;
                _confirmCommand = value;
                RaisePropertyChanged();
            }
        }

        public IRegionManager TRegionManager { get => _regionManager; }

        /// <summary>
        /// Commands are not created here; they stay null until OnNavigatedTo calls InitCommand.
        /// </summary>
        public TypeSelectedViewModel(INavRegionManager navRegionManager,
            IRegionManager regionManager)
        {
            _navRegionManager = navRegionManager;
            _regionManager = regionManager;
        }

        /// <summary>
        /// Called on every navigation, so each visit gets fresh command objects and the setters
        /// raise PropertyChanged for the view to rebind.
        /// </summary>
        private void InitCommand()
        {
            ConfirmCommand = new DelegateCommand(ConfirmMethod);
            CloseCmd = new DelegateCommand(CloseMethod);
        }

        private void ConfirmMethod()
        {
            // With the other entry selected, a blank or whitespace-only reason blocks confirmation
            // with a toast and leaves the view open.
            if (OrtherSelected && string.IsNullOrWhiteSpace(OrtherReason))
            {
                Toast.ShowTwo("请输入类型名称", MessageBoxImage.None);
                return;
            }
            if (OrtherSelected)
            {
                CallBack?.Invoke(Orther, OrtherReason);
            }
            else
            {
                // Only the first checked item is reported; if none is checked no callback runs,
                // but the view still closes below.
                var item = TypeItems.Where(x => x.IsCheck).FirstOrDefault();
                if (item != null)
                {
                    // A listed type is reported with an empty string as its reason.
                    CallBack?.Invoke(item, "");
                }
            }
            CloseMethod();
        }

        private void CloseMethod()
        {
            if (_closeRegion == false)
            {
                _navRegionManager.CloseNavMaskHostRegion("MaskHost", "TypeSelectedView", true);
            }
            else
            {
                _navRegionManager.CloseNavMaskHostRegion("PayResultRegion", "TypeSelectedView", true);
            }
        }

        /// <summary>
        /// Returning true reuses one instance across navigations, which is why OnNavigatedTo
        /// rebuilds all state.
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
            // The list and the other entry are reset before the parameters are read, so a missing
            // "para" leaves an empty list and a null Orther.
            TypeItems = new ObservableCollection<ComboxItemModel>();
            Orther = null;
            var para = navigationContext.Parameters.GetValue<TypeSelectedPara>("para");
            if (para != null)
            {
                TypeTitle = para.Title;
                if (para.Items.IsNotNullAndEmpty())
                {
                    foreach (var item in para.Items)
                    {
                        // If several items are flagged as other, the last one wins; flagged items
                        // never appear in TypeItems.
                        if (BusinessHelper.OrtherType(item.Id))
                        {
                            Orther = item;
                        }
                        else
                        {
                            // Checks left on the same item objects from an earlier use are cleared
                            // so nothing starts preselected.
                            item.IsCheck = false;
                            TypeItems.Add(item);
                        }
                    }

                }
                OrtherReason = para.Reason;
                Placeholder = para.Placeholder;
                // Whenever a parameter object is present the other entry starts selected, so
                // confirming needs a reason until OrtherSelected is set false.
                OrtherSelected = true;
            }

            _closeRegion = navigationContext.Parameters.GetValue<bool>("closeRegion");
            var callback = navigationContext.Parameters.GetValue<Action<ComboxItemModel, string>>("callBack");
            if (callback != null)
            {
                CallBack = callback;
            }
            InitCommand();
        }
    }
}
